using System.Security.Cryptography;
using System.Text;
using Welletec.Plm.AppServer.Authentication;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class AuthenticationTests
{
   private static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

   [Fact]
   public void PasswordHashFormatsValidateTheirPasswords()
   {
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

      var created = PasswordHash.CreateFromPassword("Secret1");
      var stored = PasswordHash.CreateFromHash(created.ComputeHash());
      Assert.True(stored.ValidatePassword("Secret1"));
      Assert.False(stored.ValidatePassword("secret1"));

      // SQL Server 2005 format: version 0, 4 bytes of salt, SHA-1 of the UTF-16 password and the salt.
      var salt = new byte[] { 1, 2, 3, 4 };
      var sql2005 = Concat(BitConverter.GetBytes(0), salt, SHA1.HashData(Concat(Encoding.Unicode.GetBytes("pwd"), salt)));
      Assert.True(PasswordHash.CreateFromHash(sql2005).ValidatePassword("pwd"));
      Assert.Equal(sql2005, PasswordHash.CreateFromHash(sql2005).ComputeHash());

      // Oracle 11g format: version 2, SHA-1 of the Windows-1251 password and 10 bytes of salt, then the salt.
      var oraSalt = Enumerable.Range(1, 10).Select(i => (byte)i).ToArray();
      var oracle = Concat(BitConverter.GetBytes(2),
         SHA1.HashData(Concat(Encoding.GetEncoding(1251).GetBytes("Пароль"), oraSalt)), oraSalt);
      Assert.True(PasswordHash.CreateFromHash(oracle).ValidatePassword("Пароль"));

      // An SSO hash that wraps an older format (version 3, the old hash, 22 bytes of salt) checks by the old format.
      var wrapped = Concat(BitConverter.GetBytes(3), sql2005, new byte[PasswordHashOSA.SALT_LENGTH]);
      Assert.True(PasswordHash.CreateFromHash(wrapped).ValidatePassword("pwd"));
      Assert.False(PasswordHash.CreateFromHash(wrapped).ValidatePassword("other"));

      Assert.False(PasswordHash.CheckHashVersion(BitConverter.GetBytes(7)));
      Assert.Throws<InvalidDataException>(() => PasswordHash.CreateFromHash(BitConverter.GetBytes(7)));
   }

   [Fact]
   public void TicketRoundTripsAndATamperedTicketIsRefused()
   {
      var ticket = new AuthenticationTicket { DbName = "plm", Username = "ivanov", Password = "p", IsOsUser = true };

      var encrypted = AuthenticationTicketManager.GetEncryptedAuthenticationTicket(ticket);
      var back = AuthenticationTicketManager.DecryptAuthenticationTicket(encrypted)!;

      Assert.Equal(("plm", "ivanov", "p", true), (back.DbName, back.Username, back.Password, back.IsOsUser));
      encrypted[20] ^= 1;
      Assert.Throws<CryptographicException>(() => AuthenticationTicketManager.DecryptAuthenticationTicket(encrypted));
   }
}
