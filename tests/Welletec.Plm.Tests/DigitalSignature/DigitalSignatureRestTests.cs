/*
 * Signs a file over HTTP with an in-memory self-signed certificate, then reads the signature back
 * in two ways. One read lists the signers by file id. The other verifies by document id, file name
 * and directory. The stored path 'docs\' and the query's directoryPath=docs must address the same
 * file. The expected issuer is the subject of the test certificate.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.DigitalSignature;

/// <summary> api/v3/DigitalSignature (MainSystem/DigitalSignatureSystem, CryptoSignSystem) of the program after a login. </summary>
public sealed class DigitalSignatureRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Signer(string Login, string SignRoleName);

   private record Checked(bool IsValid, string UserLogin, string SignRoleName, string IssuerName);

   [Fact]
   public async Task A_file_signed_with_a_certificate_is_listed_and_verified()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "digsign-rest");
      db.Execute("insert into dt_objects.versions (id, type_name, product, version) values (501, 'Деталь', 'Вал', '1');" +
                 "insert into dt_objects.files (id, id_version, name, path, content) values (601, 501, 'val.txt', 'docs\\', '\\x010203')");

      // The PFX bytes and their password go in the body. The role name stored with the signature
      // is returned by both reads below.
      var signed = await client.PostAsJsonAsync("api/v3/DigitalSignature/files/601/strong-sign-by-certificate-body",
         new { certificateBody = TestSigner.Pfx("pw"), certificatePassword = "pw", signRoleName = "Разработал" });
      Assert.True(signed.IsSuccessStatusCode, await signed.Content.ReadAsStringAsync());

      Assert.Equal(new Signer("ivanov", "Разработал"),
         Assert.Single(await client.GetFromJsonAsync<Signer[]>("api/v3/DigitalSignature/files/601/signer-users", Json)));
      var check = await client.GetFromJsonAsync<Checked[]>("api/v3/DigitalSignature/documents/501/files/val.txt/check-signs" +
         "?directoryPath=docs&options=0&revocationMode=0&revocationFlag=0&verificationFlags=0", Json);
      Assert.Equal(new Checked(true, "ivanov", "Разработал", "Test Signer"), Assert.Single(check));
   }
}
