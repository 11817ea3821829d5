using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Reports;

/// <summary>
/// The reports through the program after a login: the report templates (kept by the COD stand-in), the server
/// reports (their scripts in the Global Script Service stand-in) and running a report, on a database of its own.
/// </summary>
public sealed class ReportTests(AppServerDatabase db) : ReportServicesTest(db)
{
   /// <summary>
   /// Each login takes a fresh GUID string.
   /// </summary>
   private Task<HttpClient> Login() => ProgramSession.LoginAsync(_db, _factory, Guid.NewGuid().ToString());

   /// <summary>An .frx template: a text and a JSON data connection (the data a report is built from).</summary>
   private static async Task<int> RegisterTemplate(HttpClient client, string name)
   {
      // The TextObject prints the name, so the built report shows it above the data rows.
      var template = Encoding.UTF8.GetBytes($"<Report><ReportPage><TextObject Text=\"{name}\"/></ReportPage>" +
         "<Dictionary><JsonDataConnection Name=\"Data\" ConnectionString=\"\"/></Dictionary></Report>");
      var form = new MultipartFormDataContent { { new StringContent(name), "Name" }, { new ByteArrayContent(template), "Content", name + ".frx" } };
      var response = await client.PostAsync("api/v4/GlobalReportService/server-templates", form);
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      // The registered template's id is answered as a JSON integer.
      return await response.Content.ReadFromJsonAsync<int>();
   }

   /// <summary>
   /// usageType is sent as 0 in every call here.
   /// </summary>
   private static Task<HttpResponseMessage> RegisterServerReport(HttpClient client, string name, Guid scriptGuid, Guid archiveGuid) =>
      client.PostAsJsonAsync("api/v4/ServerReports/register/by-script-id-and-report-template-id",
         new { name, usageType = 0, scriptGuid, archiveGuid });

   [Fact]
   public async Task ServerTemplate_Registered_BuildsAReportFromTheData()
   {
      var client = await Login();
      var id = await RegisterTemplate(client, "Passport");

      var response = await client.PostAsJsonAsync($"api/v4/GlobalReportService/server-templates/{id}/reports",
         new { data = """[{"name":"Shaft","mass":2}]""", exportFormat = 3 });

      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      // The expected HTML holds the template text, then each data row's values joined by a tab.
      Assert.Equal("<html><body><p>Passport</p><p>Shaft\t2</p></body></html>", await response.Content.ReadAsStringAsync());
   }

   [Fact]
   public async Task ServerReport_RegisteredFromAScriptAndATemplate_IsListed()
   {
      var client = await Login();
      // The template is fetched back for its archiveGuid, which the registration needs.
      var template = await client.GetFromJsonAsync<JsonElement>($"api/v4/GlobalReportService/server-templates/{await RegisterTemplate(client, "Card")}");
      using var gss = new HttpClient();
      var script = await gss.PostAsync($"http://127.0.0.1:{_gssPort}/v1/scripts", new MultipartFormDataContent { { new StringContent("report"), "Name" } });
      var scriptId = (await script.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("result").GetInt32();
      var scriptGuid = (await gss.GetFromJsonAsync<JsonElement>($"http://127.0.0.1:{_gssPort}/v1/scripts/{scriptId}"))
         .GetProperty("result").GetProperty("folderGuid").GetGuid();

      var response = await RegisterServerReport(client, "Card of an object", scriptGuid, template.GetProperty("archiveGuid").GetGuid());

      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      var reports = await client.GetFromJsonAsync<JsonElement>("api/v4/ServerReports");
      var listed = reports.EnumerateArray().Single(r => r.GetProperty("name").GetString() == "Card of an object");
      Assert.Equal(scriptGuid, listed.GetProperty("scriptGuid").GetGuid());
      Assert.Equal(template.GetProperty("archiveGuid").GetGuid(), listed.GetProperty("archiveGuid").GetGuid());
   }

   [Fact]
   public async Task Report_RunByItsFullName_GivesTheRowsOfItsProcedure()
   {
      // The function splits p_objects at ';' into rows and repeats p_params on each. The report
      // sits in the folder Lists, so its full name is Lists.Objects.
      _db.Execute("""
         create or replace function public.objects_report(p_objects text, p_params text) returns table(object_id text, sheet text)
         language sql as $$ select unnest(string_to_array(p_objects, ';')), p_params $$;
         with f as (insert into md_reports.reports (object_type, name) values (0, 'Lists') returning id)
         insert into md_reports.reports (id_parent, object_type, name, proc_name) select id, 1, 'Objects', 'public.objects_report' from f
         """);
      var client = await Login();

      // The answer is expected to include id 7 and sheet A4, which come from the objectIds and
      // options in the query.
      var table = await client.GetStringAsync("api/v2/Report/Lists.Objects?objectIds=5&objectIds=7&options=A4");

      Assert.Contains("\"object_id\": \"7\"", table);
      Assert.Contains("\"sheet\": \"A4\"", table);
   }

   [Fact]
   public async Task Rules_NameTakenInTheFolder_TemplateInUse()
   {
      var client = await Login();
      var archiveGuid = Guid.NewGuid();
      // Seeds a template named Used and a report named Taken that points at it, so both conflicts
      // below already exist.
      _db.Execute($"""
         with t as (insert into md_reports.report_templates (name, file_name, type, archive_guid) values ('Used', 'used.docx', '.docx', '{archiveGuid}') returning id)
         insert into md_reports.reports (object_type, name, id_template, script_guid) select 3, 'Taken', id, '{Guid.NewGuid()}' from t
         """);
      // The template is looked up by its archive guid to get the id the delete needs.
      var templateId = (await client.GetFromJsonAsync<JsonElement>($"api/v4/GlobalReportService/server-templates/{archiveGuid}")).GetProperty("id").GetInt32();

      // The name is checked before the script service is asked.
      Assert.Equal(HttpStatusCode.Conflict, (await RegisterServerReport(client, "Taken", Guid.NewGuid(), archiveGuid)).StatusCode);
      // A template that a report still uses is expected to be refused with 409.
      Assert.Equal(HttpStatusCode.Conflict, (await client.DeleteAsync($"api/v4/GlobalReportService/server-templates/{templateId}")).StatusCode);
   }
}
