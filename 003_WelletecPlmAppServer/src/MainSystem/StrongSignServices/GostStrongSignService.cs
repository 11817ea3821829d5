/*
 * Supplies the CryptoPro pieces of detached CMS signing and verification to the generic base
 * class. Each override wraps a single CryptoPro call: creating, decoding and checking a
 * CpSignedCms, or building a CpCmsSigner, adding signed attributes, signing and encoding. Signer
 * certificates become SignInfo records, with certificate export and chain building done only when
 * the options ask for them. Only certificates whose signature algorithm OID starts with one fixed
 * prefix are accepted.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using CryptoPro.Security.Cryptography;
using CryptoPro.Security.Cryptography.Pkcs;
using CryptoPro.Security.Cryptography.X509Certificates;

namespace Welletec.Plm.AppServer.MainSystem.StrongSignServices
{
    public sealed class GostStrongSignService : BaseStrongSignService<CpSignedCms, CpSignerInfo, CpX509Certificate2, CpCmsSigner>
    {
        /// <summary>
        /// Passing true makes the CMS detached, so Encode leaves the content out, and Decode and
        /// CheckSignature rely on this same ContentInfo as the data to compare against.
        /// </summary>
        protected override CpSignedCms CreateSignedCms(ContentInfo contentInfo)
        {
            return new CpSignedCms(contentInfo, true);
        }

        protected override void Decode(CpSignedCms signedCms, byte[] sign)
        {
            signedCms.Decode(sign);
        }

        /// <summary>
        /// The true argument checks only the signature values, not certificate trust; the chain is
        /// judged in CreateSignInfo on request. The method returns nothing, so a failed check can
        /// only surface as an exception.
        /// </summary>
        protected override void CheckSignStrong(CpSignedCms signedCms)
        {
            signedCms.CheckSignature(true);
        }


        protected override List<SignInfo> ExtractSigners(CpSignedCms signedCms)
        {
            return signedCms.SignerInfos.Cast<CpSignerInfo>().Select(ExtractSigner).ToList();
        }

        /// <summary>
        /// Flattens the values of every signed attribute into one list, so a signing time and a
        /// document description with one value each give two entries.
        /// </summary>
        protected override List<AsnEncodedData> GetSignedAttributes(CpSignerInfo signerInfo)
        {
            return signerInfo.SignedAttributes.Cast<CpCryptographicAttributeObject>().SelectMany(x => x.Values.Cast<AsnEncodedData>()).ToList();
        }

        protected override SignInfo CreateSignInfo(CpSignerInfo signerInfo, StrongSignOptions options)
        {
            var result = new SignInfo();
            var cert = signerInfo.Certificate;
            // A signer with no embedded certificate gets a SignInfo with default fields instead of
            // an error.
            if (cert is null)
            {
                return result;
            }

            result.IssuerName = cert.GetNameInfo(X509NameType.SimpleName, true);
            result.SerialNumber = cert.SerialNumber;
            result.ValidTo = cert.NotAfter;
            if (options.ExportCert)
            {
                result.Certificate = cert.Export(X509ContentType.Cert);
            }
            if (options.CheckChainStatus)
            {
                // The status flags are stored as an int, and 0 means the chain built without
                // problems.
                result.ChainStatus = (int)CheckCertificate(cert, options.RevocationMode, options.RevocationFlag, options.VerificationFlags);
            }

            return result;
        }

        /// <summary>
        /// Builds a chain under the caller's revocation and verification policy and ORs every
        /// reported status together when the build fails. Example: an expired certificate under an
        /// untrusted root gives NotTimeValid (1) | UntrustedRoot (32) = 33.
        /// </summary>
        private static X509ChainStatusFlags CheckCertificate(CpX509Certificate2 cert, X509RevocationMode revocationMode, X509RevocationFlag revocationFlag, X509VerificationFlags verificationFlags)
        {
            using var chain = new CpX509Chain();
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

        protected override bool CertificateHasPrivateKey(CpX509Certificate2 certificate)
        {
            return certificate.HasPrivateKey;
        }

        protected override (DateTime NotBefore, DateTime NotAfter) GetCertificateValidityPeriod(CpX509Certificate2 certificate)
        {
            return (certificate.NotBefore, certificate.NotAfter);
        }

        /// <summary>
        /// This is a plain string prefix test. The trailing dot keeps sibling arcs out: an OID
        /// beginning 1.2.643.7.1.10 fails, because its "10" does not match "1." at the dot.
        /// </summary>
        protected override CSharpFunctionalExtensions.Result SupportedCertificateSignatureAlgorithm(CpX509Certificate2 certificate)
        {
            if (certificate.SignatureAlgorithm.Value.StartsWith("1.2.643.7.1.1."))
            {
                return CSharpFunctionalExtensions.Result.Success();
            }

            return CSharpFunctionalExtensions.Result.Failure(
                $"Алгоритм подписи \"{certificate.SignatureAlgorithm.FriendlyName}\" с Oid \"{certificate.SignatureAlgorithm.Value}\" " +
                $"не поддерживается");
        }
        protected override CpCmsSigner CreateSignerCms(CpX509Certificate2 certificate)
        {
            return new CpCmsSigner(certificate);
        }


        /// <summary>
        /// Signed attributes are covered by the signature, so they must be added before
        /// ComputeSignature runs.
        /// </summary>
        protected override void AddSignedAttribute(CpCmsSigner signer, Pkcs9SigningTime signingTimeAttribute)
        {
            signer.SignedAttributes.Add(signingTimeAttribute);
        }

        protected override void AddSignedAttribute(CpCmsSigner signer, Pkcs9DocumentDescription documentationDescriptionAttribute)
        {
            signer.SignedAttributes.Add(documentationDescriptionAttribute);
        }

        protected override void ComputeSignature(CpSignedCms signedCms, CpCmsSigner signer)
        {
            signedCms.ComputeSignature(signer);
        }

        protected override byte[] Encode(CpSignedCms signedCms)
        {
            return signedCms.Encode();
        }
    }
}
