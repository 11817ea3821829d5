/*
 * Holds the shared PostgreSQL connection settings, read from PLM_TEST_PG or a local default, and
 * OpenDb, which other test classes use to get an open DbSession on a named database. Its own tests
 * need no tables. One packs a query result with MethodResultSerializer and reads it back into a
 * DTO. One checks version-number parsing, comparison and stepping. One checks AsnDecoder reading
 * an octet string.
 */
using System.Data;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Npgsql;
using Welletec.Plm.AppServer;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.DbAccess;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;
using Xunit;

namespace Welletec.Plm.Tests.AppServerData;

public class AppServerDataTests
{
   /// <summary>
   /// A new builder is made on each access, so a caller that changes the one it got affects no
   /// other caller.
   /// </summary>
   internal static NpgsqlConnectionStringBuilder Pg =>
      new(Environment.GetEnvironmentVariable("PLM_TEST_PG") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres");

   internal static DbSession OpenDb(string database)
   {
      var db = new DbSession(new PostgreSqlConnectionInfo(Pg.Host, Pg.Port, database), Pg.Username, Pg.Password, "tests");
      db.Open();
      return db;
   }

   [Fact]
   public void QueryResult_PackedWithLongAndUnicodeColumns_ReadsBackIntoDto()
   {
      // 21 characters repeated 300 times make a 6,300-character Cyrillic text, which tests both
      // length and non-ASCII handling in the long column.
      var text = string.Concat(Enumerable.Repeat("Переход по маршруту; ", 300));
      using var db = OpenDb("postgres");
      var query = db.CreateQuery<DtoWFV_GetAutoOperationList>("test", "",
         "select 7 as _ID, :pName: as _NAME, :pText: as _VARIABLE, 0 as _SYSTEM, cast(null as text) as _ACTION, " +
         "1 as _ACTIVE, cast(null as uuid) as _SCRIPT_GUID, true as _IS_FINISH",
         new QueryParameters { { "pName", DbType.String, "Ω-операция" }, { "pText", DbType.String, text } });

      var serializer = new MethodResultSerializer();
      // _VARIABLE and _ACTION are packed as long columns and _NAME as Unicode. The null _ACTION
      // and _SCRIPT_GUID must come back as nulls.
      var result = query.ExecuteReader(r => serializer.SerializeReader(r, b => b.SetLong("_VARIABLE", "_ACTION").Set("_NAME", isUnicode: true)));
      var row = Assert.Single(result.ReadToEnumerable<DtoWFV_GetAutoOperationList>());

      Assert.Equal((7, "Ω-операция", text, 1, true), (row._ID, row._NAME, row._VARIABLE, row._ACTIVE, row._IS_FINISH));
      Assert.Null(row._ACTION);
      Assert.Null(row._SCRIPT_GUID);
   }

   [Fact]
   public void VersionNumbers_ParseCompareAndStep()
   {
      // Parts compare as numbers, so 10 is above 9. A trailing zero part does not change equality.
      Assert.True(new VersionNumbers("1.10") > new VersionNumbers("1.9"));
      Assert.Equal(new VersionNumbers("1.2"), new VersionNumbers("1.2.0"));
      // Increment(n) steps the n-th part, counting from 1, and adds missing parts: 1.2 stepped at
      // 3 becomes 1.2.1, and 1.2.3 stepped at 1 becomes 2.2.3 with the later parts kept. Expand(2)
      // keeps only two parts.
      Assert.Equal("1.2.1", new VersionNumbers("1.2").Increment(3).ToString());
      Assert.Equal("2.2.3", new VersionNumbers("1.2.3").Increment(1).ToString());
      Assert.Equal("1.2", new VersionNumbers("1.2.3").Expand(2).ToString());
      // Leading zeros, empty parts, a trailing dot, an all-zero version and letters are all
      // rejected by TryParse. The constructor throws ArgumentException instead.
      foreach (var bad in new[] { "01", "1..2", "1.", "0.0", "a" })
         Assert.False(VersionNumbers.TryParse(bad, out _), bad);
      Assert.Throws<ArgumentException>(() => new VersionNumbers("1.x"));
   }

   [Fact]
   public void AsnDecoder_ReadsOctetStringOfCertificateExtension()
   {
      using var key = RSA.Create(2048);
      var request = new CertificateRequest("CN=test", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
      request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
      using var certificate = request.CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
      var extension = certificate.Extensions.OfType<X509SubjectKeyIdentifierExtension>().Single();

      // The extension's raw data is an encoded octet string that wraps the key id, so reading it
      // yields bytes whose hex equals SubjectKeyIdentifier.
      var keyId = AsnDecoder.ReadOctetString(extension.RawData, AsnEncodingRules.BER);

      Assert.Equal(extension.SubjectKeyIdentifier, Convert.ToHexString(keyId));
      // Both malformed inputs must raise AsnContentException rather than return data.
      Assert.Throws<AsnContentException>(() => AsnDecoder.ReadOctetString(new byte[] { 0x24, 0x02, 0x04, 0x00 }, AsnEncodingRules.BER));
      Assert.Throws<AsnContentException>(() => AsnDecoder.ReadOctetString(new byte[] { 0x04, 0x05, 0x01 }, AsnEncodingRules.BER));
   }
}
