/*
 * Tests two flows against the hosted program: cancelling a check-out over SOAP and then again over
 * REST, and registering a file through its use case over REST. Each test first calls
 * CheckedOutAsync, which logs in, sets the admin flag, seeds version 1 of a part, checks it out
 * and connects to that project. The test then acts over HTTP and checks the outcome twice: through
 * the HTTP answers, and through direct SQL in Scalar. Both tests share the class fixture's
 * database, and each uses its own session name and product.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Npgsql;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.FilesCheckOut;

/// <summary> CheckOutSystem.CancelCheckOut (SOAP) and FileSystem.RegistrationOfFile (api/File) of the program after a login. </summary>
public sealed class CancelAndRegistrationRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// The Web defaults read property names without regard to case, so the "pdmErrorCode" member of
   /// an error body binds to Problem.PdmErrorCode.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Only PdmErrorCode is asserted. It is nullable, so a body without the member still
   /// deserializes.
   /// </summary>
   private record Problem(string Title, int? PdmErrorCode);

   /// <summary>
   /// The order matters: login, admin flag, the version row, then check-out, then connect. The
   /// returned project name serves as checkOutName in later calls and as the numeric id_project in
   /// SQL.
   /// </summary>
   private async Task<(HttpClient Client, string Project)> CheckedOutAsync(AppServerFactory factory, string session, string product)
   {
      var client = await ProgramSession.LoginAsync(db, factory, session);
      db.Execute("update md_types.users set is_admin = 1 where name = 'ivanov'");
      db.Execute($"insert into dt_objects.versions (type_name, product, version) values ('Деталь', '{product}', '1')");
      // With mode=0 the check-out answers the new project's name as plain text. The test uses that
      // name directly as checkOutName.
      var project = await client.GetStringAsync($"api/CheckOut/check-out?typeName=Деталь&productName={product}&versionNumber=1&mode=0");
      // The connect call must answer "1". Later calls on this client then work inside this
      // project.
      Assert.Equal("1", await client.GetStringAsync($"api/CheckOut/connect-to-check-out?checkOutName={project}&dbName={db.Name}"));
      return (client, project);
   }

   /// <summary>
   /// Opens its own connection to the fixture's database on the shared Postgres server, so it sees
   /// only committed rows. ExecuteScalar gives the first column of the first row. A count(*) comes
   /// back as a long, which is why the comparison below uses 0L.
   /// </summary>
   private object Scalar(string sql)
   {
      using var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = db.Name }.ConnectionString);
      connection.Open();
      return new NpgsqlCommand(sql, connection).ExecuteScalar();
   }

   [Fact]
   public async Task A_cancelled_check_out_leaves_the_files_as_they_were_and_a_second_cancel_answers_its_error()
   {
      using var factory = ProgramSession.Factory(db);
      var (client, project) = await CheckedOutAsync(factory, "files-cancel", "Ролик");
      // Stores r.txt with content of one byte, 1, directly in the version under the path 'docs\'.
      // This happens before the project adds its own copy of the same file.
      db.Execute(@"insert into dt_objects.files (id_version, name, path, size, content) select id, 'r.txt', 'docs\', 1, '\x01' from dt_objects.versions where product = 'Ролик'");
      // Adds a work copy of r.txt to the project, with content 9,9 and the directory "docs" (no
      // trailing backslash), for the same version id.
      using var form = new MultipartFormDataContent
      {
         { new StringContent(Scalar("select id from dt_objects.versions where product = 'Ролик'").ToString()), "IdDocument" },
         { new StringContent("r.txt"), "FileName" },
         { new StringContent("docs"), "Directory" },
         { new StringContent("2026-01-02T00:00:00"), "CreatedAt" },
         { new StringContent("2026-01-02T00:00:00"), "ModifiedAt" },
         { new ByteArrayContent([9, 9]), "FileData", "r.txt" }
      };
      (await client.PostAsync("api/File/add", form)).EnsureSuccessStatusCode();

      // The SOAP cancel answers "-1" as text, and the project ends without submitting anything.
      Assert.Equal("-1", await ProgramSession.SoapAsync(client, "ICheckOutContract", "CancelCheckOut", ("stCheckOutName", project), ("stDBName", db.Name)));
      // After the cancel the download still gives the seeded single byte 1, not 9,9, so the work
      // copy never reached the version.
      Assert.Equal(new byte[] { 1 }, await client.GetByteArrayAsync("api/Pdm/download-files?typeName=Деталь&productName=Ролик&versionNumber=1&fileName=r.txt&filePath=docs"));
      Assert.Equal(string.Empty, await client.GetStringAsync("api/CheckOut/current-check-out"));
      // No rows of dt_checkout.files remain for the cancelled project.
      Assert.Equal(0L, Scalar($"select count(*) from dt_checkout.files where id_project = {project}"));

      // Cancelling the same project a second time, this time over REST, is refused with an error
      // body and not an exception. That body carries PdmErrorCode 203.
      var again = await client.PostAsJsonAsync("api/CheckOut/cancel-check-out", new { checkOutName = project, dbName = db.Name });
      Assert.Equal(203, (await again.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode);
   }

   [Fact]
   public async Task A_registered_file_makes_the_document_its_use_case_gives_below_the_object()
   {
      using var factory = ProgramSession.Factory(db);
      var (client, project) = await CheckedOutAsync(factory, "files-register", "Вал");
      // Sets up the metadata the registration depends on: Деталь as a non-document type, Чертёж as
      // a document type, the link type Документация allowed from Деталь to Чертёж, and a use case
      // for proxy CAD with extensions 'dwg;CDW'. The insert for Деталь skips on conflict because
      // the type may already exist in the shared database.
      db.Execute("""
         insert into md_types.types (name, is_document) values ('Деталь', 0), ('Чертёж', 1) on conflict do nothing;
         insert into md_types.link_types (name) values ('Документация') on conflict do nothing;
         insert into md_types.type_links (id_parent_type, id_child_type, id_link_type)
            select p.id, c.id, l.id from md_types.types p, md_types.types c, md_types.link_types l
            where p.name = 'Деталь' and c.name = 'Чертёж' and l.name = 'Документация';
         insert into md_integration.proxies (name) values ('CAD');
         insert into md_integration.use_cases (id_proxy, id_document, id_parent, extension)
            select x.id, c.id, p.id, 'dwg;CDW' from md_integration.proxies x, md_types.types c, md_types.types p
            where x.name = 'CAD' and c.name = 'Чертёж' and p.name = 'Деталь';
         """);

      // Registers val.cdw against version 1 of Вал. The lower-case extension is still expected to
      // match the CDW entry of the use case.
      var registered = await client.PostAsJsonAsync("api/File/registration-of-file",
         new { typeName = "Деталь", productName = "Вал", versionNumber = "1", fileName = "val.cdw", fullFilePath = "docs" });
      Assert.True(registered.IsSuccessStatusCode, await registered.Content.ReadAsStringAsync());
      // The answer is a JSON array. Exactly one id is expected in it: the version of the new
      // document.
      var document = Assert.Single(await registered.Content.ReadFromJsonAsync<int[]>());
      (await client.PostAsJsonAsync("api/CheckOut/check-in", new { checkOutName = project, dbName = db.Name })).EnsureSuccessStatusCode();

      // After check-in, the new version is of type Чертёж. Its product is the file name without
      // its extension ("val"), and it hangs below Вал through a Документация link.
      Assert.Equal("Чертёж val Документация Вал", Scalar($"""
         select d.type_name || ' ' || d.product || ' ' || t.name || ' ' || p.product from dt_objects.versions d
         join dt_objects.links l on l.child_id = d.id join md_types.link_types t on t.id = l.id_link_type
         join dt_objects.versions p on p.id = l.parent_id where d.id = {document}
         """));
      // The stored file row joins path and name as 'docs\val.cdw', so the directory "docs" was
      // saved with a trailing backslash.
      Assert.Equal(@"docs\val.cdw", Scalar($"select path || name from dt_objects.files where id_version = {document}"));

      // Checks out the new drawing and connects to that project, passing the check-out answer
      // straight into the connect URL.
      await client.GetStringAsync($"api/CheckOut/connect-to-check-out?checkOutName={await client.GetStringAsync("api/CheckOut/check-out?typeName=Чертёж&productName=val&versionNumber=1&mode=0")}&dbName={db.Name}");
      // A second registration, this time by idDocument for the same file, is refused with
      // PdmErrorCode 96.
      var twice = await client.PostAsJsonAsync("api/File/registration-of-file", new { idDocument = document, fileName = "val.cdw", fullFilePath = "docs" });
      Assert.Equal(96, (await twice.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode);
   }
}
