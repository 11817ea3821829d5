using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace Welletec.Plm.Tests.DigitalSignature;

/// <summary> A self-signed test certificate with its key, and detached CMS signatures made with it. </summary>
internal static class TestSigner
{
   private static readonly Lazy<X509Certificate2> Certificate = new(() =>
   {
      using var key = RSA.Create(2048);
      var request = new CertificateRequest("CN=Test Signer", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
      return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
   });

   public static byte[] Pfx(string password) => Certificate.Value.Export(X509ContentType.Pfx, password);

   /// <summary> The signer named as the server's signatures name theirs (UserName=, Pattern=). </summary>
   public static byte[] Sign(byte[] content, string userName, string role)
   {
      var signer = new CmsSigner(Certificate.Value);
      signer.SignedAttributes.Add(new Pkcs9DocumentDescription("UserName=" + userName));
      signer.SignedAttributes.Add(new Pkcs9DocumentDescription("Pattern=" + role));
      signer.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.UtcNow));
      var cms = new SignedCms(new ContentInfo(content), true);
      cms.ComputeSignature(signer);
      return cms.Encode();
   }
}
