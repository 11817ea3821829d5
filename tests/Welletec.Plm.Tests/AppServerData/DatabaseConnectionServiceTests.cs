/*
 * AppServerDatabase creates a uniquely named PostgreSQL database and runs every .sql script in the
 * folder it finds by walking up from the test output folder. Its Execute runs ad hoc SQL in that
 * database, and Dispose drops it with force. IniCod answers COD file requests with generated ini
 * text that names that database and carries the server login. DatabaseConnectionServiceTests
 * builds DatabaseConnectionService from the two ini configurations over IniCod and reseeds the
 * async-task and report tables before each test. Its tests check the task lifecycle, failure
 * recording and the report catalogue.
 */
using Npgsql;
using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using AppServer.Configuration;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Utils;
using Xunit;

namespace Welletec.Plm.Tests.AppServerData;

/// <summary> A database of its own, made from 003_WelletecPlmAppServer/Database. </summary>
public sealed class AppServerDatabase : IDisposable
{
   /// <summary>
   /// The GUID in N form has only hex digits, so the name needs no quoting in the create and drop
   /// statements.
   /// </summary>
   public string Name { get; } = "plm_asd_" + Guid.NewGuid().ToString("N");

   public AppServerDatabase()
   {
      Admin($"create database {Name}");
      var dir = AppContext.BaseDirectory;
      // Walks up parent folders until the scripts folder appears. If none exists, GetDirectoryName
      // eventually returns null and Path.Combine throws.
      while (!Directory.Exists(Path.Combine(dir, "003_WelletecPlmAppServer", "Database")))
         dir = Path.GetDirectoryName(dir);
      var cs = new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = Name };
      using var connection = new NpgsqlConnection(cs.ConnectionString);
      connection.Open();
      // Scripts run in sorted file-name order, so their names decide the sequence in which schema
      // objects are created.
      foreach (var file in Directory.GetFiles(Path.Combine(dir, "003_WelletecPlmAppServer", "Database"), "*.sql").Order())
         using (var command = new NpgsqlCommand(File.ReadAllText(file), connection))
            command.ExecuteNonQuery();
   }

   public void Execute(string sql)
   {
      // Each call opens and closes its own connection, so no connection is held between
      // statements.
      var cs = new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = Name };
      using var connection = new NpgsqlConnection(cs.ConnectionString);
      connection.Open();
      using var command = new NpgsqlCommand(sql, connection);
      command.ExecuteNonQuery();
   }

   /// <summary>
   /// Runs on the default database from Pg, because create and drop database cannot target the
   /// database the connection is in.
   /// </summary>
   private static void Admin(string sql)
   {
      using var connection = new NpgsqlConnection(AppServerDataTests.Pg.ConnectionString);
      connection.Open();
      using var command = new NpgsqlCommand(sql, connection);
      command.ExecuteNonQuery();
   }

   public void Dispose()
   {
      // Idle pooled connections to the test database are cleared first. With (force) also ends any
      // other sessions, so the drop is not refused.
      NpgsqlConnection.ClearAllPools();
      Admin($"drop database if exists {Name} with (force)");
   }
}

/// <summary> The COD service holding LoodsmanCommon.ini with one database (or none) of this machine's PostgreSQL, and passwd.ini. </summary>
public sealed class IniCod(string database) : ICodFileManager
{
   /// <summary>
   /// The common-config file name gets a Databases section naming this database as PostgreSql at
   /// host:port, or empty text when database is null. Every other name gets a host:port section
   /// with the login and password.
   /// </summary>
   public Task<Stream> GetFileAsync(string fileName, Encoding sourceEncoding = null, Encoding targetEncoding = null)
   {
      var pg = AppServerDataTests.Pg;
      var ini = fileName == LoodsmanCommonConfiguration.FILE_NAME
         ? database == null ? "" : $"[Databases]\r\n{database}=PostgreSql,{pg.Host}:{pg.Port}\r\n"
         : $"[{pg.Host}:{pg.Port}]\r\nLogin={pg.Username}\r\nPassword={pg.Password}\r\n";
      return Task.FromResult<Stream>(new MemoryStream(Encoding.ASCII.GetBytes(ini)));
   }

   /// <summary>
   /// Both members throw at the call instead of returning a faulted task.
   /// </summary>
   public Task<Stream> GetFileByPathAsync(string relativeFilePath) => throw new FileNotFoundException(relativeFilePath);

   public Task<IEnumerable<FileSystemObject>> GetEntries(string relativeFilePath) => throw new FileNotFoundException(relativeFilePath);
}

/// <summary>
/// xUnit builds a new instance for every test, so the constructor's truncate and inserts reset the
/// shared fixture database before each test.
/// </summary>
public class DatabaseConnectionServiceTests : IClassFixture<AppServerDatabase>
{
   private readonly string _name;
   private readonly DatabaseConnectionService _service;

   public DatabaseConnectionServiceTests(AppServerDatabase database)
   {
      // The ini files are Windows-1251, whose provider the program's start registers.
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      _name = database.Name;
      var cod = new IniCod(_name);
      _service = new DatabaseConnectionService(new LoodsmanCommonConfiguration(cod, NullLogger<LoodsmanCommonConfiguration>.Instance),
         new PasswdIniConfiguration(cod, NullLogger<PasswdIniConfiguration>.Instance));
      // Seeds three tasks: two of category 1 and one of category 2. The first category-1 task has
      // state 2, service id gss-1 and report 10; the second has state 1, no service id and report
      // 11. The category-2 task shares user 5 and service id gss-1. It also seeds one report
      // folder and one report that points at template 3.
      database.Execute("truncate dt_asynctasks.async_tasks; truncate md_reports.reports, md_reports.report_templates; " +
         "insert into dt_asynctasks.async_tasks (category, state, external_service_id, user_id, user_name, report_id) values " +
         "(1, 2, 'gss-1', 5, 'ivanov', 10), (1, 1, null, 6, 'petrov', 11), (2, 2, 'gss-1', 5, 'ivanov', null); " +
         "insert into md_reports.report_templates (id, name, type) values (3, 'Спецификация', 'frx'); " +
         "insert into md_reports.reports (id, id_parent, object_type, name) values (1, 0, 0, 'Отчёты'); " +
         "insert into md_reports.reports (id, id_parent, object_type, name, id_template) values (2, 1, 1, 'Состав изделия', 3)");
   }

   [Fact]
   public void ServerReportTask_SelectedThenFinalizedCompletedAndDeleted()
   {
      // Only this database is listed, because IniCod names only it. A name that is not listed
      // cannot be connected.
      Assert.Equal([_name], _service.GetDatabaseNames());
      Assert.True(_service.CanConnectToDatabase("no_" + _name).IsFailure);
      // Filters by state 2 and service id gss-1, with -1 leaving the id open. Only the first
      // seeded row matches, with report 10 and no finish time.
      var task = Assert.Single(_service.GetServerReportAsyncTasks(_name, -1, 2, "gss-1", true));
      Assert.Equal((10, (short)2, (DateTime?)null), (task.ServerReportId, task.State, task.FinishDateTime));
      // With state and service open, both category-1 rows appear. With the last flag false, none
      // of them are returned.
      Assert.Equal(2, _service.GetServerReportAsyncTasks(_name, -1, -1, null, true).Count);
      Assert.Empty(_service.GetServerReportAsyncTasks(_name, -1, -1, null, false));

      // Finalizing moves the task to state 3. Saving the result then sets state 4, the file name
      // and the given finish time.
      _service.MarkAsyncTaskAsFinalizing(_name, task.Id, "{}", new DateTime(2026, 1, 2, 3, 4, 5));
      Assert.Equal(3, Assert.Single(_service.GetServerReportAsyncTasks(_name, task.Id, -1, null, true)).State);

      _service.SaveServerReportAsyncTaskResult(_name, task.Id, [1, 2, 3], 3, "report.pdf", new DateTime(2026, 1, 2, 3, 5, 0));
      var done = Assert.Single(_service.GetServerReportAsyncTasks(_name, task.Id, -1, null, true));
      Assert.Equal(((short)4, "report.pdf", (DateTime?)new DateTime(2026, 1, 2, 3, 5, 0)), (done.State, done.ServerReportFileName, done.FinishDateTime));

      // After deletion the id filter finds nothing.
      _service.DeleteAsyncTask(_name, task.Id);
      Assert.Empty(_service.GetServerReportAsyncTasks(_name, task.Id, -1, null, true));
   }

   [Fact]
   public void BackgroundConversion_FailedTaskKeepsError()
   {
      // The only category-2 row is found with every filter open.
      var task = Assert.Single(_service.GetBackgroundConversionAsyncTasks(_name, -1, -1, null, null, null, true));

      _service.MarkAsyncTaskAsFailed(_name, task.Id, "GSS-404", "Скрипт не найден", new DateTime(2026, 1, 2));

      // The row is read back by id, user 5 and service id, and keeps the error code and message
      // exactly as given.
      var failed = Assert.Single(_service.GetBackgroundConversionAsyncTasks(_name, task.Id, 5, "gss-1", null, null, true));
      Assert.Equal(("GSS-404", "Скрипт не найден"), (failed.ErrorCode, failed.ErrorMessage));
   }

   [Fact]
   public void ReportCatalogue_ReadsFoldersReportsAndTemplates()
   {
      // The folder row has no template and gives an empty TemplateName. Report 2 resolves template
      // id 3 to that template's name.
      var items = _service.GetAllReportItems(_name);

      Assert.Equal([(1, 0, "Отчёты", ""), (2, 1, "Состав изделия", "Спецификация")],
         items.Select(x => (x.Id, x.ParentId, x.Name, x.TemplateName)));
      var template = Assert.Single(_service.GetAllReportTemplates(_name));
      Assert.Equal(("Спецификация", "frx"), (template.Name, template.Type));
   }
}
