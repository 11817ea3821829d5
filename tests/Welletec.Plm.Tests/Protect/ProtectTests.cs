/*
 * Exercises the token cipher with a round trip and a too-short key, and the server license against
 * the licence library.
 */
using Welletec.Plm.Common.Protect;
using Xunit;

namespace Welletec.Plm.Tests.Protect;

public class ProtectTests
{
   [Fact]
   public void TokenIsEncryptedAndDecryptedBack()
   {
      const string token = "user=42;exp=2027;Иванов";

      var crypted = ApplicationTokenCryptoAlgorithm.Encrypt("client-key", token);

      Assert.NotEqual(token, crypted);
      Assert.Equal(token, ApplicationTokenCryptoAlgorithm.Decrypt("client-key", crypted));
   }

   [Fact]
   public void KeyTooShortIsRefused()
   {
      // A three-character key is expected to throw an index error.
      Assert.Throws<IndexOutOfRangeException>(() => ApplicationTokenCryptoAlgorithm.Encrypt("abc", "token"));
   }

   [Fact]
   public void ServerLicenseIsRefusedByTheLicenceLibrary()
   {
      using var license = new ServerLicense(1);

      license.Acquire();
      // Status is set after Acquire returns, so the test polls it for up to ten seconds before
      // asserting.
      SpinWait.SpinUntil(() => license.Status != null, TimeSpan.FromSeconds(10));

      Assert.False(license.IsLicenseAcquired);
      Assert.Contains("refused", license.Status);
   }
}
