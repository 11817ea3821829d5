/*
 * Supplies the .NET SignedCms, CmsSigner and X509Certificate2 implementation of the generic
 * strong-sign base class, mirroring the CryptoPro variant call for call. Signatures are detached
 * CMS, verified against the content they were created with. Signer certificates are summarised
 * into SignInfo, and chain checks and DER export run only when StrongSignOptions requests them. A
 * certificate can be used only if its signature algorithm OID has the fixed prefix tested in
 * SupportedCertificateSignatureAlgorithm.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace Welletec.Plm.AppServer.MainSystem.StrongSignServices
{
    public sealed class RsaStrongSignService : BaseStrongSignService<SignedCms, System.Security.Cryptography.Pkcs.SignerInfo, X509Certificate2, CmsSigner>
    {
        /// <summary>
        /// The true flag marks the CMS as detached: the signed content is never encoded, so
        /// verification needs this ContentInfo to be the original data.
        /// </summary>
        protected override SignedCms CreateSignedCms(ContentInfo contentInfo)
        {
            return new SignedCms(contentInfo, true);
        }

        protected override void Decode(SignedCms signedCms, byte[] sign)
        {
            signedCms.Decode(sign);
        }

        protected override void CheckSignStrong(SignedCms signedCms)
        {
            // With verifySignatureOnly set to true, SignedCms checks the signature math but not
            // certificate validity or trust. A bad signature throws a CryptographicException.
            signedCms.CheckSignature(true);
        }

        protected override List<SignInfo> ExtractSigners(SignedCms signedCms)
        {
            return signedCms.SignerInfos.Cast<System.Security.Cryptography.Pkcs.SignerInfo>().Select(ExtractSigner).ToList();
        }

        protected override List<AsnEncodedData> GetSignedAttributes(System.Security.Cryptography.Pkcs.SignerInfo signerInfo)
        {
            // Every value of every signed attribute ends up in one flat list; an attribute
            // carrying two values contributes two entries.
            return signerInfo.SignedAttributes.Cast<CryptographicAttributeObject>().SelectMany(x => x.Values.Cast<AsnEncodedData>()).ToList();
        }

        protected override SignInfo CreateSignInfo(System.Security.Cryptography.Pkcs.SignerInfo signerInfo, StrongSignOptions options)
        {
            var result = new SignInfo();
            var cert = signerInfo.Certificate;
            if (cert is null)
            {
                return result;
            }

            // The second argument being true selects the issuer's simple name, not the subject's.
            result.IssuerName = cert.GetNameInfo(X509NameType.SimpleName, true);
            result.SerialNumber = cert.SerialNumber;
            result.ValidTo = cert.NotAfter;
            if (options.ExportCert)
            {
                // X509ContentType.Cert exports only the DER certificate, never a private key.
                result.Certificate = cert.Export(X509ContentType.Cert);
            }
            if (options.CheckChainStatus)
            {
                result.ChainStatus = (int)CheckCertificate(cert, options.RevocationMode, options.RevocationFlag, options.VerificationFlags);
            }

            return result;
        }

        /// <summary>
        /// Returns NoError when the chain builds, otherwise the OR of all chain status flags.
        /// Example: Revoked (4) plus RevocationStatusUnknown (64) returns 68, which CreateSignInfo
        /// stores as an int.
        /// </summary>
        private static X509ChainStatusFlags CheckCertificate(X509Certificate2 cert, X509RevocationMode revocationMode, X509RevocationFlag revocationFlag, X509VerificationFlags verificationFlags)
        {
            using var chain = new X509Chain();
            //Максимально стандартный способ проверки сертификата
            chain.ChainPolicy.RevocationMode = revocationMode;
            chain.ChainPolicy.RevocationFlag = revocationFlag;
            chain.ChainPolicy.VerificationFlags = verificationFlags;
            if (!chain.Build(cert))
            {
                return chain.ChainStatus.Select(x => x.Status).Aggregate((a, b) => a | b);
            }

            return X509ChainStatusFlags.NoError;
        }
        protected override bool CertificateHasPrivateKey(X509Certificate2 certificate)
        {
            return certificate.HasPrivateKey;
        }

        protected override (DateTime NotBefore, DateTime NotAfter) GetCertificateValidityPeriod(X509Certificate2 certificate)
        {
            return (certificate.NotBefore, certificate.NotAfter);
        }

        protected override CSharpFunctionalExtensions.Result SupportedCertificateSignatureAlgorithm(X509Certificate2 certificate)
        {
            // The OID is matched by text prefix, and the final dot stops a longer arc from
            // matching: a value beginning 1.2.840.113549.1.10 fails because "0" differs from ".".
            if (certificate.SignatureAlgorithm.Value.StartsWith("1.2.840.113549.1.1."))
            {
                return CSharpFunctionalExtensions.Result.Success();
            }

            return CSharpFunctionalExtensions.Result.Failure(
                $"Алгоритм подписи \"{certificate.SignatureAlgorithm.FriendlyName}\" с Oid \"{certificate.SignatureAlgorithm.Value}\" " +
                $"не поддерживается");
        }

        protected override CmsSigner CreateSignerCms(X509Certificate2 certificate)
        {
            return new CmsSigner(certificate);
        }

        /// <summary>
        /// Attributes must be added before ComputeSignature, since only attributes already present
        /// are signed.
        /// </summary>
        protected override void AddSignedAttribute(CmsSigner signer, Pkcs9SigningTime signingTimeAttribute)
        {
            signer.SignedAttributes.Add(signingTimeAttribute);
        }

        protected override void AddSignedAttribute(CmsSigner signer, Pkcs9DocumentDescription documentationDescriptionAttribute)
        {
            signer.SignedAttributes.Add(documentationDescriptionAttribute);
        }

        protected override void ComputeSignature(SignedCms signedCms, CmsSigner signer)
        {
            signedCms.ComputeSignature(signer);
        }

        /// <summary>
        /// Because the CMS is detached, the returned bytes carry the signer data but not the signed
        /// content.
        /// </summary>
        protected override byte[] Encode(SignedCms signedCms)
        {
            return signedCms.Encode();
        }
    }
}
