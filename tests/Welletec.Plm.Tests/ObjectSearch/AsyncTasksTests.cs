/*
 * Covers background tasks and the MDM storage lookup. AsyncTasksTests registers a report template
 * and a script over HTTP, binds them as a server report, starts an asynchronous generation, then
 * checks the session's task list and the task's database row. AsyncTasksRulesTests creates tasks
 * as two users through IAsyncTaskGateway, then lists, advances, cancels and completes them,
 * checking visibility by user and the state each step leaves. PolynomTests configures two
 * connection strings and checks that the one for the session's database is returned.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Contracts.ServerAutomation;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.AsyncTasks;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Welletec.Plm.Tests.Reports;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ObjectSearch;

/// <summary>
/// A server report generated in the background through the program after a login: the session's task, started in the
/// Global Script Service stand-in, in the session's list of async tasks.
/// </summary>
public sealed class AsyncTasksTests(AppServerDatabase db) : ReportServicesTest(db)
{
   [Fact]
   public async Task ServerReport_GeneratedAsync_IsTheSessionsTaskInItsList()
   {
      var client = await ProgramSession.LoginAsync(_db, _factory, Guid.NewGuid().ToString());
      var template = Encoding.UTF8.GetBytes("<Report><ReportPage><TextObject Text=\"Card\"/></ReportPage></Report>");
      // The template goes up as multipart with Name and Content parts. The response body is the
      // new template's id, which is used to read its archiveGuid.
      var registered = await client.PostAsync("api/v4/GlobalReportService/server-templates",
         new MultipartFormDataContent { { new StringContent("Card"), "Name" }, { new ByteArrayContent(template), "Content", "Card.frx" } });
      var archiveGuid = (await client.GetFromJsonAsync<JsonElement>(
         $"api/v4/GlobalReportService/server-templates/{await registered.Content.ReadFromJsonAsync<int>()}")).GetProperty("archiveGuid").GetGuid();
      using var gss = new HttpClient();
      // A script is created in the script service on _gssPort; its id comes back under "result"
      // and its folderGuid is read next.
      var script = await gss.PostAsync($"http://127.0.0.1:{_gssPort}/v1/scripts", new MultipartFormDataContent { { new StringContent("card"), "Name" } });
      var scriptId = (await script.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("result").GetInt32();
      var scriptGuid = (await gss.GetFromJsonAsync<JsonElement>($"http://127.0.0.1:{_gssPort}/v1/scripts/{scriptId}"))
         .GetProperty("result").GetProperty("folderGuid").GetGuid();
      // The response is not checked; the following Single() fails unless exactly one server report
      // exists afterwards.
      await client.PostAsJsonAsync("api/v4/ServerReports/register/by-script-id-and-report-template-id",
         new { name = "Card", usageType = 0, scriptGuid, archiveGuid });
      var reportId = (await client.GetFromJsonAsync<JsonElement>("api/v4/ServerReports")).EnumerateArray().Single().GetProperty("id").GetInt32();

      // The generation request returns the id of the new async task.
      var response = await client.PostAsJsonAsync($"api/v4/ServerReports/{reportId}/generate-async",
         new { displayName = "Card of shaft", callbackServerAddress = "http://127.0.0.1:8076", exportFormat = 3, runScriptData = new { userData = "42" } });

      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      var taskId = await response.Content.ReadFromJsonAsync<long>();
      // With forAllUsers=false only the session's own tasks are listed, so Single() also shows
      // that the task belongs to this user.
      var task = (await client.GetFromJsonAsync<JsonElement>("api/v4/AsyncTasks/server-reports?forAllUsers=false")).EnumerateArray().Single();
      Assert.Equal((taskId, "Card of shaft", "ivanov"), (task.GetProperty("id").GetInt64(), task.GetProperty("displayName").GetString(),
         _db.Scalar<string>($"select user_name from dt_asynctasks.async_tasks where id = {taskId}")));
      // State 2 and the report id are what the row holds after generation starts.
      Assert.Equal((2, reportId), (_db.Scalar<int>($"select state from dt_asynctasks.async_tasks where id = {taskId}"),
         _db.Scalar<int>($"select report_id from dt_asynctasks.async_tasks where id = {taskId}")));
      // The external service id stored for the task must parse as a Guid.
      Assert.True(Guid.TryParse(_db.Scalar<string>($"select external_service_id from dt_asynctasks.async_tasks where id = {taskId}"), out _));
   }
}

/// <summary>
/// The session's async tasks as its repository steers them through the program's gateway: a task of the session's user
/// (listed for him; those of others only for all users), moved on, cancelled, its report file read.
/// </summary>
public sealed class AsyncTasksRulesTests : IDisposable
{
   private readonly WorkflowSystemsFixture _program = new();

   public AsyncTasksRulesTests() => _program.Database.Execute(
      "insert into md_types.users (id, name, fullname) values (1, 'ivanov', 'Иванов И.'), (2, 'petrov', 'Петров П.')");

   public void Dispose() => _program.Dispose();

   /// <summary>
   /// Both services come from the same call's provider, so within one delegate they act for the
   /// same user.
   /// </summary>
   private T Call<T>(int user, Func<IAsyncTaskGateway, IInternalAsyncTasksContract, T> call) =>
      _program.Call(user, sp => call(sp.GetRequiredService<IAsyncTaskGateway>(), sp.GetRequiredService<IInternalAsyncTasksContract>()));

   [Fact]
   public void ATaskIsItsCreatorsAndIsSteeredToItsEnd()
   {
      var start = new DateTime(2026, 12, 1, 10, 0, 0);
      // Each task is created by a separate user, and the returned ids are used throughout.
      var report = Call(1, (gateway, _) => gateway.CreateServerReportAsyncTask("Card", 7, 3, start));
      var conversion = Call(2, (gateway, _) => gateway.CreateBackgroundConversionAsyncTask("{}", start));

      Call(1, (gateway, tasks) =>
      {
         // With false, user 1 sees only his own report task.
         var own = Assert.Single(tasks.AsyncTasks_GetServerReportAsyncTasks(-1, -1, null, false).ReadToEnumerable<ServerReportAsyncTaskDto>());
         Assert.Equal((report, "Card"), (own.Id, own.DisplayName));
         // Without the all-users flag, the conversion task of user 2 is not listed.
         Assert.Empty(tasks.AsyncTasks_GetBackgroundConversionAsyncTasks(-1, -1, null, null, null, false).ReadToEnumerable<BackgroundConversionAsyncTaskDto>());
         // With the flag, it is listed, using a time range whose both bounds are the creation
         // time.
         Assert.Single(tasks.AsyncTasks_GetBackgroundConversionAsyncTasks(-1, -1, null, start, start, true).ReadToEnumerable<BackgroundConversionAsyncTaskDto>());

         gateway.MarkAsyncTaskAsProcessing(report, "b1", 1, start.AddMinutes(1));
         // After MarkAsyncTaskAsProcessing the task is found by state 2 and key "b1".
         // ExternalServiceType 1 is the value passed to the mark call.
         var processing = Assert.Single(gateway.GetServerReportAsyncTasks(null, 2, "b1"));
         Assert.Equal((report, 7, (short)3, (short?)1), (processing.Id, processing.ServerReportId, processing.ServerReportExportFormat, processing.ExternalServiceType));
         // No result exists before SaveServerReportAsyncTaskResult stores the bytes.
         Assert.Null(gateway.GetServerReportAsyncTaskResult(report));
         gateway.SaveServerReportAsyncTaskResult(report, [1, 2, 3], "card.pdf", start.AddMinutes(2));
         Assert.Equal(new byte[] { 1, 2, 3 }, gateway.GetServerReportAsyncTaskResult(report));

         gateway.MarkAsyncTaskAsCancelled(conversion, start.AddMinutes(3));
         // After cancelling, the conversion task is in state 6.
         Assert.Equal(6, Assert.Single(gateway.GetBackgroundConversionAsyncTasks(conversion, null, null)).State);
         return 0;
      });
      // The task row keeps its creator's full name from md_types.users. The report task is in
      // state 4 after its result was saved.
      Assert.Equal(("Петров П.", 4), (_program.Database.Scalar<string>($"select user_fullname from dt_asynctasks.async_tasks where id = {conversion}"),
         _program.Database.Scalar<int>($"select state from dt_asynctasks.async_tasks where id = {report}")));
   }
}

/// <summary> The MDM server's connection string of the session's database (CustomPolynomServerOptions), through the program. </summary>
public sealed class PolynomTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   [Fact]
   public async Task CurrentStorage_IsTheConnectionStringConfiguredForTheSessionsDatabase()
   {
      // Two entries are configured: one for another database, and one keyed by the session
      // database's name upper-cased.
      using var factory = ProgramSession.Factory(db, s => s.Configure<CustomPolynomServerOptions>(o => o.PolynomConfigurationList.AddRange(
         [new() { LoodsmanDatabaseName = "other", PolynomConnectionString = "Storage=Other;Port=1;Address=127.0.0.2" },
          new() { LoodsmanDatabaseName = db.Name.ToUpperInvariant(), PolynomConnectionString = "Storage=Main;Port=5000;Address=127.0.0.1" }])));
      var client = await ProgramSession.LoginAsync(db, factory, Guid.NewGuid().ToString());

      var storage = await client.GetFromJsonAsync<JsonElement>("api/v2/Polynom/current-storage");

      // Storage, Port and Address of the chosen connection string come back as storage, port and
      // host.
      Assert.Equal(("Main", 5000, "127.0.0.1"), (storage.GetProperty("storage").GetString(), storage.GetProperty("port").GetInt32(),
         storage.GetProperty("host").GetString()));
   }
}
