/*
 * Adapts the generic strong-signature service to CryptoPro GOST types: it builds detached CMS
 * objects over the given content, decodes and cryptographically checks signature bytes, and
 * summarizes each signer's certificate as a SignInfo. Signers are mapped one by one through the
 * base class's ExtractSigner, and certificate chain building runs only when the options ask for
 * it.
 */
using CryptoPro.Security.Cryptography;
using CryptoPro.Security.Cryptography.Pkcs;
using CryptoPro.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace Welletec.Plm.AppServer.MainSystem.StrongSignServices;

public sealed class GostStrongSignService : BaseStrongSignService<CpSignedCms, CpSignerInfo, CpX509Certificate2>
{
    protected override CpSignedCms CreateSignedCms(ContentInfo contentInfo)
    {
        // The true flag makes the CMS detached, so the signature is checked against contentInfo
        // rather than against content embedded in the signature bytes.
        return new CpSignedCms(contentInfo, true);
    }

    protected override void Decode(CpSignedCms signedCms, byte[] sign)
    {
        signedCms.Decode(sign);
    }

    protected override void CheckSignStrong(CpSignedCms signedCms)
    {
        // Passing true checks only the signature values; the signer certificate chain is not
        // validated here but separately in CheckCertificate when the options request it.
        signedCms.CheckSignature(true);
    }

    protected override List<SignInfo> ExtractSigners(CpSignedCms signedCms)
    {
        return signedCms.SignerInfos.Cast<CpSignerInfo>().Select(ExtractSigner).ToList();
    }

    protected override List<AsnEncodedData> GetSignedAttributes(CpSignerInfo signerInfo)
    {
        return signerInfo.SignedAttributes.Cast<CpCryptographicAttributeObject>()
            .SelectMany(x => x.Values.Cast<AsnEncodedData>()).ToList();
    }
    
    protected override SignInfo CreateSignInfo(CpSignerInfo signerInfo, StrongSignOptions options)
    {
        var signInfo = new SignInfo();
        var certificate = signerInfo.Certificate;
        // A signer without an attached certificate yields a SignInfo whose fields all stay at
        // their defaults, and no chain check is made.
        if (certificate == null)
            return signInfo;

        signInfo.IssuerName = certificate.GetNameInfo(X509NameType.SimpleName, true);
        signInfo.SerialNumber = certificate.SerialNumber;
        signInfo.ValidTo = certificate.NotAfter;
        if (options.ExportCert)
            signInfo.Certificate = certificate.Export(X509ContentType.Cert);

        if (options.CheckChainStatus)
        {
            signInfo.ChainStatus = (int)CheckCertificate(certificate, (X509RevocationMode)options.RevocationMode,
                (X509RevocationFlag)options.RevocationFlag, (X509VerificationFlags)options.VerificationFlags);
        }

        return signInfo;
    }

    private static X509ChainStatusFlags CheckCertificate(CpX509Certificate2 cert, X509RevocationMode revocationMode,
        X509RevocationFlag revocationFlag, X509VerificationFlags verificationFlags)
    {
        using var chain = new CpX509Chain();
        chain.ChainPolicy.RevocationMode = revocationMode;
        chain.ChainPolicy.RevocationFlag = revocationFlag;
        chain.ChainPolicy.VerificationFlags = verificationFlags;
        if (!chain.Build(cert))
        {
            // When Build fails, the status flags of every chain element are ORed into one value;
            // for example NotTimeValid (1) and Revoked (4) give 5.
            return chain.ChainStatus.Select(x => x.Status).Aggregate((a, b) => a | b);
        }

        return X509ChainStatusFlags.NoError;
    }
}
