/*
 * Checks the report and async-task logic without a server. ReportRepository and
 * AsyncTaskRepository run over database gateways built on the nested Database class, which keeps
 * report items, tasks and finalised results in lists and answers queries from them. The
 * constructor seeds a folder 5 holding a server report 7 and an SQL report 8. xUnit creates a new
 * instance for every test, so each test starts from these three rows. Two more tests cover the
 * multipart form built from a script DTO and the row made from a script DTO. Database methods no
 * test reaches throw NotSupportedException, so an unexpected call fails the test.
 */
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.WebApi.BackgroundServices;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Xunit;

namespace Welletec.Plm.Tests.ControllersB;

/// <summary>
/// The rules the report, script and async task jobs rest on, over one database as the
/// database connection service sees it (rows in memory).
/// </summary>
public sealed class ReportsAndAsyncTasksRulesTests
{
   /// <summary>
   /// Static, so every test instance shares it. Only report 7 refers to it, which is what the
   /// search by script finds.
   /// </summary>
   private static readonly Guid ScriptGuid = Guid.NewGuid();

   private readonly Database _db = new();

   public ReportsAndAsyncTasksRulesTests()
   {
      // Folder 5 is the parent of both reports, so their names are taken in that folder.
      _db.ReportItems.Add(new ReportItemDao { Id = 5, Type = (int)ReportItemTypes.Folder, Name = "Папка" });
      _db.ReportItems.Add(new ReportItemDao
      {
         Id = 7, ParentId = 5, Type = (int)ReportItemTypes.ServerReport, Name = "Отчёт",
         ScriptGuid = ScriptGuid, ArchiveGuid = Guid.NewGuid(), UsageType = 0
      });
      // A report of another type with no script, used to check that lookups of server reports skip
      // it.
      _db.ReportItems.Add(new ReportItemDao { Id = 8, ParentId = 5, Type = (int)ReportItemTypes.SqlReport, Name = "Sql" });
   }

   [Fact]
   public void ServerReports_AreFoundByIdAndScript_AndNamesStayUniqueInAFolder()
   {
      // The gateway is given "db", the only database name Database accepts.
      var repository = new ReportRepository(new DatabaseReportGateway(_db, "db"));

      Assert.Equal("Отчёт", repository.GetServerReportById(7).Value.Name);
      // Item 8 exists but is an SqlReport, so asking for it as a server report fails.
      Assert.True(repository.GetServerReportById(8).IsFailure);
      Assert.Equal([7], repository.GetServerReportsByScriptGuid(ScriptGuid).Select(r => r.Id));
      // A name is taken in a folder whatever the type of the item that holds it, as both Отчёт and
      // Sql show.
      Assert.True(repository.CanRegisterReport("Отчёт", 5).IsFailure);
      Assert.True(repository.CanRegisterReport("Sql", 5).IsFailure);
      // With no parent folder the name Отчёт is free, since no item sits at the top with that
      // name.
      Assert.True(repository.CanRegisterReport("Отчёт", null).IsSuccess);
      // Folder 99 does not exist, so even a new name is refused.
      Assert.True(repository.CanRegisterReport("Новый", 99).IsFailure);
   }

   [Fact]
   public void ScriptCallback_FindsTheProcessingTask_AndStoresItsResult()
   {
      var batch = Guid.NewGuid().ToString("D");
      // Task 3 is in state 2 with the batch id and is the one the callback finds. Task 4 is in
      // state 6 with another id and is used to show refusals.
      _db.Tasks.Add(new AsyncTaskServerReportDao { Id = 3, State = 2, ExternalServiceId = batch, ExternalServiceType = 1, ServerReportExportFormat = 2 });
      _db.Tasks.Add(new AsyncTaskServerReportDao { Id = 4, State = 6, ExternalServiceId = Guid.NewGuid().ToString("D"), ServerReportExportFormat = 2 });
      var repository = new AsyncTaskRepository(new DatabaseAsyncTaskGateway(_db, "db"));

      // The gateway's query filters by state and external id. Database treats -1 and null as
      // "any", so the result depends on those arguments.
      var task = repository.GetProcessingServerReportAsyncTaskByExternalServiceId(batch).Value;
      task.MarkAsGeneratedServerReport("{\"rows\":[]}");
      // Saving the generated result goes through MarkAsyncTaskAsFinalizing, which Database records
      // as a (task id, result) pair.
      repository.Save(task);

      // The stored number 2 reads back as ServerReportExportFormat.Pdf.
      Assert.Equal(ServerReportExportFormat.Pdf, task.ServerReportExportFormat);
      Assert.Equal((3L, "{\"rows\":[]}"), _db.Finalized.Single());
      // Task 4 is looked up by its own external id, but it is not in the processing state, so the
      // lookup fails.
      Assert.True(repository.GetProcessingServerReportAsyncTaskByExternalServiceId(_db.Tasks[1].ExternalServiceId).IsFailure);
      // Task 4 in state 6 can be read by id but refuses cancelling.
      Assert.True(repository.GetServerReportAsyncTaskById(4).Value.CanCancel().IsFailure);
   }

   [Fact]
   public async Task ScriptForm_HasTheFilePart_TheEnumAsNumber_AndNestedDataAsJson()
   {
      // The part name "Content" matches the DTO property that holds the file.
      var file = new FormFile(new MemoryStream([1, 2, 3]), 0, 3, "Content", "script.zip");
      var dto = new RegisterScriptDto_V5
      {
         Content = file, Name = "s", WorkArea = ScriptWorkAreas.ServerReports, TypeId = 4,
         ScriptExecutionConfig = new ScriptExecutionConfigDto { IsInjectiveLib = true }
      };

      var form = await MultipartFormDataContentFactory.CreateFromDtoAsync(dto);
      // Parts are keyed by their Content-Disposition name with the surrounding quotes removed.
      var parts = form.ToDictionary(p => p.Headers.ContentDisposition!.Name!.Trim('"'));

      Assert.Equal("script.zip", parts["Content"].Headers.ContentDisposition!.FileName!.Trim('"'));
      Assert.Equal([1, 2, 3], await parts["Content"].ReadAsByteArrayAsync());
      // The enum goes out as its number: ScriptWorkAreas.ServerReports is "1".
      Assert.Equal("1", await parts["WorkArea"].ReadAsStringAsync());
      // The nested config is written as one JSON part with PascalCase property names.
      Assert.Contains("\"IsInjectiveLib\":true", await parts["ScriptExecutionConfig"].ReadAsStringAsync());
      // Description was left null and gets no part at all.
      Assert.False(parts.ContainsKey("Description"));
   }

   [Fact]
   public void ScriptRow_KeepsAnUnsetBuildTypeOfItsOwnConfigAsNull()
   {
      // The type's own config has run data but no build type, and its encoding is set.
      var type = new ScriptTypeDto
      {
         ScriptExecutionConfig = new ScriptTypeExecutionConfigDto { ScriptRunData = new ScriptRunDataDto { Command = "run" } },
         ScriptEncoding = new ScriptEncodingDto { Id = 1, Name = "utf-8" }
      };
      var script = new ScriptDto { Type = type, ScriptExecutionConfig = new ScriptExecutionConfigDto { IsInjectiveLib = true } };

      var row = script.ConvertToDao();

      // The row keeps the build type as null instead of a default value, and takes IsInjectiveLib
      // from the script's own config.
      Assert.Equal((null, true), (row.ScriptBuildType, row.IsInjectiveLib));
   }

   private sealed class Database : IDatabaseConnectionService
   {
      public List<ReportItemDao> ReportItems { get; } = [];
      public List<AsyncTaskServerReportDao> Tasks { get; } = [];
      public List<(long, string)> Finalized { get; } = [];

      public IReadOnlyList<string> GetDatabaseNames() => ["db"];
      /// <summary>
      /// Any name but "db" fails with the message "нет базы".
      /// </summary>
      public Result CanConnectToDatabase(string databaseName) => Result.SuccessIf(databaseName == "db", "нет базы");

      /// <summary>
      /// A taskId or taskState of -1 and a null externalServiceId each mean "no filter";
      /// forAllUsers is ignored.
      /// </summary>
      public IReadOnlyList<AsyncTaskServerReportDao> GetServerReportAsyncTasks(string databaseName, long taskId, int taskState,
         string externalServiceId, bool forAllUsers) =>
         Tasks.Where(t => (taskId == -1 || t.Id == taskId) && (taskState == -1 || t.State == taskState)
                          && (externalServiceId == null || t.ExternalServiceId == externalServiceId)).ToList();

      public IReadOnlyList<AsyncTaskBackgroundConversionDao> GetBackgroundConversionAsyncTasks(string databaseName, long taskId,
         int taskState, string externalServiceId, DateTime? startDateTime, DateTime? finishDateTime, bool forAllUsers) => [];

      /// <summary>
      /// Records the pair instead of writing it; the modified time is dropped.
      /// </summary>
      public void MarkAsyncTaskAsFinalizing(string databaseName, long taskId, string result, DateTime modifiedDateTime) =>
         Finalized.Add((taskId, result));

      public void SaveServerReportAsyncTaskResult(string databaseName, long taskId, byte[] reportFileContent, long reportFileSize,
         string reportFileName, DateTime finishDateTime) => throw new NotSupportedException();

      public void FinishBackgroundConversionAsyncTask(string databaseName, long taskId, DateTime finishDateTime) =>
         throw new NotSupportedException();

      public void MarkAsyncTaskAsFailed(string databaseName, long taskId, string errorCode, string errorMessage, DateTime finishDateTime) =>
         throw new NotSupportedException();

      public void DeleteAsyncTask(string databaseName, long taskId) => throw new NotSupportedException();

      /// <summary>
      /// Returns the same list the constructor filled, so items added later are seen too.
      /// </summary>
      public IReadOnlyList<ReportItemDao> GetAllReportItems(string databaseName) => ReportItems;

      public IReadOnlyList<ReportTemplateDao> GetAllReportTemplates(string databaseName) => [];
   }
}
