/*
 * Signs a fixed body as a detached CMS message and hands the encoded signature and the body to
 * RsaStrongSignService.GetStrongSign, then checks its verdict and the signer details it reads.
 * Sign makes a new RSA key and self-signed certificate on every call, so each test verifies
 * against a signer made just for it. The signed attributes carry the user fields and an optional
 * signing time. The service is judged only through the result it returns.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.MainSystem.StrongSignServices;
using Xunit;

namespace Welletec.Plm.Tests.AppServerConfig;

/// <summary> A detached CMS signature made with a test certificate, checked by the strong-sign service. </summary>
public sealed class StrongSignTests
{
   private static readonly byte[] Content = Encoding.UTF8.GetBytes("document body");

   /// <summary>
   /// The two document-description attributes hold key=value texts that the first test expects back
   /// as UserName and UserFullName. The certificate runs from a day ago to a day ahead, so it is
   /// current whenever the test runs.
   /// </summary>
   private static byte[] Sign(byte[] content, bool withSigningTime = true)
   {
      using var key = RSA.Create(2048);
      var request = new CertificateRequest("CN=Test Signer", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
      using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
      var signer = new CmsSigner(certificate);
      signer.SignedAttributes.Add(new Pkcs9DocumentDescription("UserName=jdoe"));
      signer.SignedAttributes.Add(new Pkcs9DocumentDescription("FullUsrName=John Doe"));
      if (withSigningTime)
         signer.SignedAttributes.Add(new Pkcs9SigningTime(new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc)));
      // The true argument makes the signature detached: the encoded message holds no content, so
      // the body must be passed to the service separately.
      var cms = new SignedCms(new ContentInfo(content), true);
      cms.ComputeSignature(signer);
      return cms.Encode();
   }

   [Fact]
   public void Signature_is_verified_and_its_signer_read()
   {
      // The ExportCert option goes with the NotNull check on the signer's certificate below.
      var result = new RsaStrongSignService().GetStrongSign(Sign(Content), Content, SignVersion.Version2, false,
         new StrongSignOptions(CheckSignOptions.ExportCert, 0, 0, 0));

      Assert.True(result.IsValid);
      var signer = Assert.Single(result.SignersInfo);
      Assert.Equal(("jdoe", "John Doe", "Test Signer"), (signer.UserName, signer.UserFullName, signer.IssuerName));
      // The expected value has no UTC kind while the signed time was UTC; DateTime equality
      // compares ticks only and ignores Kind.
      Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), signer.SignDateTime);
      Assert.NotNull(signer.Certificate);
   }

   [Fact]
   public void Signature_without_a_signing_time_is_verified_and_its_signer_read()
   {
      // With no signing-time attribute and null options the signature still verifies and the user
      // name is still read.
      var result = new RsaStrongSignService().GetStrongSign(Sign(Content, false), Content, SignVersion.Version2, false, null);

      Assert.True(result.IsValid);
      Assert.Equal("jdoe", Assert.Single(result.SignersInfo).UserName);
   }

   [Fact]
   public void Changed_content_fails_and_the_old_format_is_base64_text()
   {
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      var service = new RsaStrongSignService();

      // The same signature checked against a different body must fail and give a non-empty
      // message.
      var changed = service.GetStrongSign(Sign(Content), Encoding.UTF8.GetBytes("other body"), SignVersion.Version2, false, null);
      Assert.False(changed.IsValid);
      Assert.NotEmpty(changed.ValidMessage);

      // Version1 takes the signature as ASCII Base64 text instead of raw encoded bytes.
      var base64 = Encoding.ASCII.GetBytes(Convert.ToBase64String(Sign(Content)));
      Assert.True(service.GetStrongSign(base64, Content, SignVersion.Version1, false, null).IsValid);

      // Three bytes that form no CMS message, passed with the fourth argument true, still give
      // IsValid with an empty signer list.
      var undecoded = service.GetStrongSign([1, 2, 3], Content, SignVersion.Version2, true, null);
      Assert.True(undecoded.IsValid);
      Assert.Empty(undecoded.SignersInfo);
   }
}
