/*
 * Implements the strong-signature service with the framework's own CMS and X509 types, following
 * the same steps as the GOST variant: detached CMS creation, decoding, signature-only verification
 * and per-signer SignInfo building.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace Welletec.Plm.AppServer.MainSystem.StrongSignServices;

public sealed class RsaStrongSignService : BaseStrongSignService<SignedCms, SignerInfo, X509Certificate2>
{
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
        signedCms.CheckSignature(true);
    }

    protected override List<SignInfo> ExtractSigners(SignedCms signedCms)
    {
        // Each signer is converted by the base class's ExtractSigner, keeping the order of
        // SignerInfos.
        return signedCms.SignerInfos.Cast<SignerInfo>().Select(ExtractSigner).ToList();
    }

    protected override List<AsnEncodedData> GetSignedAttributes(SignerInfo signerInfo)
    {
        // Every value of every signed attribute becomes its own entry, so an attribute holding two
        // values adds two items to the list.
        return signerInfo.SignedAttributes.Cast<CryptographicAttributeObject>()
            .SelectMany(x => x.Values.Cast<AsnEncodedData>()).ToList();
    }

    protected override SignInfo CreateSignInfo(SignerInfo signerInfo, StrongSignOptions options)
    {
        var signInfo = new SignInfo();
        var certificate = signerInfo.Certificate;
        if (certificate == null)
            return signInfo;

        // The true argument selects the issuer's simple name rather than the subject's.
        signInfo.IssuerName = certificate.GetNameInfo(X509NameType.SimpleName, true);
        signInfo.SerialNumber = certificate.SerialNumber;
        signInfo.ValidTo = certificate.NotAfter;
        if (options.ExportCert)
            signInfo.Certificate = certificate.Export(X509ContentType.Cert);

        if (options.CheckChainStatus)
        {
            // Revocation and verification settings arrive as numbers cast to the framework enums;
            // the combined status flags are stored as an int, 0 meaning NoError.
            signInfo.ChainStatus = (int)CheckCertificate(certificate, (X509RevocationMode)options.RevocationMode,
                (X509RevocationFlag)options.RevocationFlag, (X509VerificationFlags)options.VerificationFlags);
        }

        return signInfo;
    }

    private static X509ChainStatusFlags CheckCertificate(X509Certificate2 cert, X509RevocationMode revocationMode,
        X509RevocationFlag revocationFlag, X509VerificationFlags verificationFlags)
    {
        using var chain = new X509Chain();
        chain.ChainPolicy.RevocationMode = revocationMode;
        chain.ChainPolicy.RevocationFlag = revocationFlag;
        chain.ChainPolicy.VerificationFlags = verificationFlags;
        // A successful Build returns NoError (0) without inspecting ChainStatus.
        if (!chain.Build(cert))
        {
            return chain.ChainStatus.Select(x => x.Status).Aggregate((a, b) => a | b);
        }

        return X509ChainStatusFlags.NoError;
    }
}
