/*
 * Tests api/DataImport: a package of objects is imported in the background, polled until it ends,
 * and its effect is checked with SQL. xUnit builds a new instance for each test, so the
 * constructor runs every time. It empties the object tables, seeds a user, types, a link type,
 * attributes, a group and an org unit with fixed ids, and logs the client in over SOAP. Import
 * starts a package and polls its status. Rows reads the results straight from Postgres. The object
 * tables are emptied first, so each test sees only what its own packages wrote.
 */
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Welletec.Plm.AppServer.Authentication;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Common;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.Import;

/// <summary>
/// api/DataImport asked of the program in a session logged into a database with two types, a link type and an attribute:
/// the package's objects, files and links are written in one transaction, and the import's status tells how it ended.
/// </summary>
public sealed class DataImportTests : IClassFixture<AppServerDatabase>, IDisposable
{
   /// <summary>
   /// A document whose version uID is v2, the uIDVer that the product packages link to.
   /// </summary>
   private const string Drawing = "<Document Name=\"Чертёж корпуса\" Type=\"Drawing\" pID=\"p2\"><Version Number=\"A\" uID=\"v2\"/></Document>";

   private readonly AppServerDatabase _db;
   private readonly AppServerFactory _factory;
   private readonly HttpClient _client;

   public DataImportTests(AppServerDatabase db)
   {
      _db = db;
      // The password hash is written as hex into a bytea literal, so the SOAP login below can use
      // the password "secret".
      var hash = Convert.ToHexString(PasswordHash.CreateFromPassword("secret").ComputeHash());
      db.Execute("truncate dt_objects.link_attr_values, dt_objects.links, dt_objects.files, dt_objects.attr_values, dt_access.version_rights, dt_objects.versions cascade;" +
         "insert into md_types.users (name, status, auth_data) values ('ivanov', 0, '\\x" + hash + "') on conflict do nothing;" +
         "insert into md_types.types (id, name, is_document) values (1, 'Assembly', 0), (2, 'Drawing', 1) on conflict do nothing;" +
         "insert into md_types.link_types (id, name) values (5, 'Consists of') on conflict do nothing;" +
         "insert into md_types.attributes (id, name) values (7, 'Mass'), (8, 'Позиция') on conflict do nothing;" +
         "insert into md_types.groups (id, name) values (3, 'Конструкторы') on conflict do nothing;" +
         "insert into md_types.org_units (id, type, name) values (4, 2, 'Отдел главного конструктора') on conflict do nothing");
      // Registers IniCod for the test database as the ICodFileManager singleton of the hosted
      // program.
      _factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(db.Name)) };
      _client = _factory.CreateClient();
      // Every request from this client, including the SOAP login, carries the same session header,
      // so the later REST calls share the logged-in session.
      _client.DefaultRequestHeaders.Add("web-loodsman-session", "import-1");
      const string soap = "http://www.w3.org/2003/05/soap-envelope", ns = "http://tempuri.org/";
      // A SOAP ConnectToDBEx request opens the session for the seeded user. The constructor cannot
      // await, so it blocks on Result.
      _client.PostAsync("/AppServer.svc", new StringContent(
         $"<s:Envelope xmlns:s=\"{soap}\" xmlns:a=\"http://www.w3.org/2005/08/addressing\"><s:Header><a:Action s:mustUnderstand=\"1\">" +
         $"{ns}IMainSystemConnectionContract/ConnectToDBEx</a:Action></s:Header><s:Body><ConnectToDBEx xmlns=\"{ns}\"><stDBName>{db.Name}" +
         "</stDBName><stUser>ivanov</stUser><stPassword>secret</stPassword></ConnectToDBEx></s:Body></s:Envelope>", Encoding.UTF8,
         "application/soap+xml")).Result.EnsureSuccessStatusCode();
   }

   /// <summary>
   /// Disposes the hosted program after each test, together with the per-test constructor.
   /// </summary>
   public void Dispose() => _factory.Dispose();

   [Fact]
   public async Task Package_ProductWithFileRightsAndLinkToDocument_Written()
   {
      // A product with an attribute, a file, rights for a user, a role and a department, and a
      // link to version v2 of the drawing. The drawing follows in the same package.
      var info = await Import(
         "<Product Name=\"Корпус\" Type=\"Assembly\" pID=\"p1\"><Version Number=\"1\" State=\"Проектирование\" uID=\"v1\">" +
         "<Attribute Name=\"Mass\" Value=\"2,5\"/><File FileName=\"f1.dwg\" Name=\"Корпус.dwg\" Path=\"Чертежи\" CRC=\"12345\"/>" +
         $"<Rights><User Name=\"ivanov\" Rights=\"write\"/><Role Name=\"{Base64("Конструкторы")}\" Rights=\"read\"/>" +
         $"<Department Name=\"{Base64("Отдел главного конструктора")}\" Rights=\"full\"/></Rights><Links LinkName=\"Consists of\"><LinkVersion sID=\"l1\" uIDVer=\"v2\" " +
         "MinQuantity=\"1\" MaxQuantity=\"2\"><Attribute Name=\"Позиция\" Value=\"3\"/></LinkVersion></Links></Version></Product>" +
         Drawing);

      // Status 1 with an empty log, and currentPosition equal to amountOperation (3 of 3), is the
      // state of a successful import.
      Assert.Equal((1, "", 3, 3), (info.GetProperty("status").GetInt32(), info.GetProperty("log").GetString(),
         info.GetProperty("currentPosition").GetInt32(), info.GetProperty("amountOperation").GetInt32()));
      // Rows come back in id order, so the product is written before the drawing. The drawing has
      // no State, so coalesce turns it into an empty string.
      Assert.Equal(["Assembly|Корпус|1|Проектирование", "Drawing|Чертёж корпуса|A|"],
         Rows("select type_name || '|' || product || '|' || version || '|' || coalesce(state, '') from dt_objects.versions order by id"));
      // The link carries link type 5 and the quantities 1 and 2.
      Assert.Equal(["Корпус-Чертёж корпуса|5|1|2"], Rows("select p.product || '-' || c.product || '|' || l.id_link_type || '|' || l.min_quantity || '|' || " +
         "l.max_quantity from dt_objects.links l join dt_objects.versions p on p.id = l.parent_id join dt_objects.versions c on c.id = l.child_id"));
      Assert.Equal(["Корпус.dwg|f1.dwg|Чертежи|12345"], Rows("select name || '|' || file_name || '|' || path || '|' || crc from dt_objects.files"));
      // The attribute value is stored as the text "2,5", without converting it as a number.
      Assert.Equal(["7|2,5"], Rows("select id_attr || '|' || value from dt_objects.attr_values"));
      Assert.Equal(["8|3"], Rows("select id_attr || '|' || value from dt_objects.link_attr_values"));
      // Per the CASE in the query, subject_type 0 is a user and 3 a role, and any other type is a
      // department. The base64 names resolve to the seeded group and org unit. The expected
      // privileges are write=2, read=1 and full=3.
      Assert.Equal(["department Отдел главного конструктора 3", "role Конструкторы 1", "user ivanov 2"], Rows("select case r.subject_type " +
         "when 0 then 'user ' || u.name when 3 then 'role ' || g.name else 'department ' || d.name end || ' ' || r.privileges " +
         "from dt_access.version_rights r left join md_types.users u on u.id = r.id_subject left join md_types.groups g on g.id = r.id_subject " +
         "left join md_types.org_units d on d.id = r.id_subject order by 1"));
   }

   [Fact]
   public async Task Package_LinkQuantitiesWithDecimalComma_Written()
   {
      var info = await Import("<Product Name=\"Корпус\" Type=\"Assembly\"><Version Number=\"1\" uID=\"v1\"><Links LinkName=\"Consists of\">" +
         "<LinkVersion uIDVer=\"v2\" MinQuantity=\"0,5\" MaxQuantity=\"1,5\"/></Links></Version></Product>" + Drawing);

      Assert.Equal(1, info.GetProperty("status").GetInt32());
      // Quantities given with a decimal comma are stored as numbers, so 0,5 and 1,5 come back as
      // 0.5 and 1.5.
      Assert.Equal(["0.5|1.5"], Rows("select min_quantity || '|' || max_quantity from dt_objects.links"));
   }

   /// <summary>
   /// An error in any object ends the import with status 2 and its message in the log, and nothing of the package is
   /// written: an unknown type, a link whose minimum quantity exceeds its maximum, an object version already in the
   /// database. An ended import cannot be cancelled, and a number BeginImport did not give is refused.
   /// </summary>
   [Fact]
   public async Task Package_WithError_FailsAndWritesNothing()
   {
      // The drawing is valid, but the unknown type Shaft fails the whole package, so not even the
      // drawing is written.
      var info = await Import(Drawing + "<Product Name=\"Вал\" Type=\"Shaft\"><Version Number=\"1\" uID=\"v3\"/></Product>");
      Assert.Equal((2, "[60] Тип [Shaft] отсутствует в конфигурации."), (info.GetProperty("status").GetInt32(), info.GetProperty("log").GetString().Trim()));
      Assert.Empty(Rows("select product from dt_objects.versions"));

      info = await Import("<Product Name=\"Корпус\" Type=\"Assembly\"><Version Number=\"1\" uID=\"v1\"><Links LinkName=\"Consists of\">" +
         "<LinkVersion uIDVer=\"v2\" MinQuantity=\"3\" MaxQuantity=\"2\"/></Links></Version></Product>" + Drawing);
      // A minimum quantity of 3 above a maximum of 2 ends the import with code 360.
      Assert.Equal((2, 360), (info.GetProperty("status").GetInt32(), Code(info)));

      // The drawing version is seeded ahead, so importing it again fails with 52. The seeded row
      // stays the only version.
      _db.Execute("insert into dt_objects.versions (type_name, product, version) values ('Drawing', 'Чертёж корпуса', 'A')");
      info = await Import(Drawing);
      Assert.Equal((2, 52), (info.GetProperty("status").GetInt32(), Code(info)));
      Assert.Single(Rows("select product from dt_objects.versions"));

      // Both codes are read from pdmErrorCode in the error body. Here the idThread values are
      // fixed numbers.
      Assert.Equal(351, await ErrorCode(_client.PostAsync("api/DataImport/cancel-import?idThread=3", null)));
      Assert.Equal(352, await ErrorCode(_client.GetAsync("api/DataImport/get-info-about-import?idThread=4")));
   }

   /// <summary> Begins the import of the objects and waits until it ends; its info. </summary>
   private async Task<JsonElement> Import(string objects)
   {
      // begin-import answers the thread id as a JSON string, so its quotes are trimmed before it
      // goes into the polling URL.
      var begin = await _client.PostAsJsonAsync("api/DataImport/begin-import",
         new { dbName = _db.Name, fileName = "package.xml", data = $"<Package><ObjectList>{objects}</ObjectList></Package>" });
      begin.EnsureSuccessStatusCode();
      var id = (await begin.Content.ReadAsStringAsync()).Trim('"');
      // Polls every 50 ms until the status leaves 0 or 100 rounds have passed. After that the last
      // info is returned even if the import is still running.
      for (var i = 0; ; i++)
      {
         var info = await _client.GetFromJsonAsync<JsonElement>($"api/DataImport/get-info-about-import?idThread={id}");
         if (info.GetProperty("status").GetInt32() != 0 || i == 100)
            return info;
         await Task.Delay(50);
      }
   }

   /// <summary> A role's or department's name as the package gives it: base64 of its Windows-1251 bytes. </summary>
   private static string Base64(string name) => Convert.ToBase64String(CurrentEncoding.GetBytes(name));

   /// <summary>
   /// Takes the number between the leading '[' and the first ']' of the log. For example, "[60]
   /// Тип..." gives "60", which parses to 60.
   /// </summary>
   private static int Code(JsonElement info) => int.Parse(info.GetProperty("log").GetString()[1..].Split(']')[0]);

   /// <summary>
   /// Awaits the response, then reads pdmErrorCode from the error body as a JsonElement.
   /// </summary>
   private static async Task<int> ErrorCode(Task<HttpResponseMessage> response) =>
      (await (await response).Content.ReadFromJsonAsync<JsonElement>()).GetProperty("pdmErrorCode").GetInt32();

   /// <summary>
   /// Opens its own connection to the test database. Every query passed in concatenates its columns
   /// into one text value, which is read as column 0 of each row.
   /// </summary>
   private List<string> Rows(string sql)
   {
      using var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = _db.Name }.ConnectionString);
      connection.Open();
      using var reader = new NpgsqlCommand(sql, connection).ExecuteReader();
      var rows = new List<string>();
      while (reader.Read())
         rows.Add(reader.GetString(0));
      return rows;
   }
}
