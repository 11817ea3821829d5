using Npgsql;
using Welletec.Plm.AppServer;
using Welletec.Plm.DbAccess;
using Xunit;

namespace Welletec.Plm.Tests.AppServerData;

/// <summary> A database of its own, made from 003_WelletecPlmAppServer/Database. </summary>
public sealed class AppServerDatabase : IDisposable
{
   public string Name { get; } = "plm_asd_" + Guid.NewGuid().ToString("N");

   public AppServerDatabase()
   {
      Admin($"create database {Name}");
      var dir = AppContext.BaseDirectory;
      while (!Directory.Exists(Path.Combine(dir, "003_WelletecPlmAppServer", "Database")))
         dir = Path.GetDirectoryName(dir);
      var cs = new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = Name };
      using var connection = new NpgsqlConnection(cs.ConnectionString);
      connection.Open();
      foreach (var file in Directory.GetFiles(Path.Combine(dir, "003_WelletecPlmAppServer", "Database"), "*.sql").Order())
         using (var command = new NpgsqlCommand(File.ReadAllText(file), connection))
            command.ExecuteNonQuery();
   }

   public void Execute(string sql)
   {
      var cs = new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = Name };
      using var connection = new NpgsqlConnection(cs.ConnectionString);
      connection.Open();
      using var command = new NpgsqlCommand(sql, connection);
      command.ExecuteNonQuery();
   }

   private static void Admin(string sql)
   {
      using var connection = new NpgsqlConnection(AppServerDataTests.Pg.ConnectionString);
      connection.Open();
      using var command = new NpgsqlCommand(sql, connection);
      command.ExecuteNonQuery();
   }

   public void Dispose()
   {
      NpgsqlConnection.ClearAllPools();
      Admin($"drop database if exists {Name} with (force)");
   }
}

public class AsyncTaskWrapperTests : IClassFixture<AppServerDatabase>
{
   private readonly AppServerDatabase _database;

   public AsyncTaskWrapperTests(AppServerDatabase database)
   {
      _database = database;
      _database.Execute("truncate dt_asynctasks.async_tasks; " +
         "insert into dt_asynctasks.async_tasks (category, state, external_service_id, user_id, user_name, report_id) values " +
         "(1, 2, 'gss-1', 5, 'ivanov', 10), (1, 1, null, 6, 'petrov', 11), (2, 2, 'gss-1', 5, 'ivanov', null)");
   }

   [Fact]
   public void ServerReportTask_SelectedThenFinalizedCompletedAndDeleted()
   {
      using var db = AppServerDataTests.OpenDb(_database.Name);
      var task = Assert.Single(db.AT_GetServerReportAsyncTasks(-1, 2, "gss-1", true, Result.List));
      Assert.Equal((10, "ivanov", (short)2), (task._REPORT_ID, task._USER_NAME, task._STATE));
      Assert.Equal(2, db.AT_GetServerReportAsyncTasks(-1, -1, null, true, Result.List).Count);
      Assert.Empty(db.AT_GetServerReportAsyncTasks(-1, -1, null, false, Result.List));

      db.AT_MarkAsyncTaskAsFinalizing(task._ID, "{\"ok\":true}", new DateTime(2026, 1, 2, 3, 4, 5));
      Assert.Equal(3, db.AT_GetServerReportAsyncTasks(task._ID, -1, null, true, Result.Single)._STATE);

      db.AT_SaveServerReportAsyncTaskResult(task._ID, new byte[] { 1, 2, 3 }, 3, "report.pdf", new DateTime(2026, 1, 2, 3, 5, 0));
      var done = db.AT_GetServerReportAsyncTasks(task._ID, -1, null, true, Result.Single);
      Assert.Equal(((short)4, "report.pdf", new DateTime(2026, 1, 2, 3, 5, 0)), (done._STATE, done._REPORT_FILE_NAME, done._FINISH_DATE_TIME));

      db.AT_DeleteAsyncTask(task._ID);
      Assert.Empty(db.AT_GetServerReportAsyncTasks(task._ID, -1, null, true, Result.List));
   }

   [Fact]
   public void BackgroundConversion_FailedTaskKeepsError()
   {
      using var db = AppServerDataTests.OpenDb(_database.Name);
      var task = Assert.Single(db.AT_GetBackgroundConversionAsyncTasks(-1, -1, null, null, null, true, Result.List));

      db.AT_MarkAsyncTaskAsFailed(task._ID, "GSS-404", "Скрипт не найден", new DateTime(2026, 1, 2));

      var failed = db.AT_GetBackgroundConversionAsyncTasks(task._ID, 5, "gss-1", null, null, true, Result.Single);
      Assert.Equal(("GSS-404", "Скрипт не найден"), (failed._ERROR_CODE, failed._ERROR_MESSAGE));
   }
}
