/*
 * Checks that audited queries record which object versions they touch. Two versions and a link
 * between them go into a test database, the ini turns on the audit.object tag, and Auditor.OpenLog
 * opens the log for this process. Three calls then run: a read mapped from the result's columns, a
 * failing write mapped by version id 258, and a delete mapped by link 12. The log is closed and
 * the ini deleted before the file is read.
 */
using Welletec.Plm.AppServer;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.Common.AppServer;
using Welletec.Plm.Common.Log;
using Welletec.Plm.DbAccess;
using Welletec.Plm.Tests.AppServerData;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

/// <summary>
/// Joining this collection keeps the test from running at the same time as the others that open the
/// static Auditor.
/// </summary>
[Collection(nameof(AuditorStartTests))]
public class AuditObjectAccessTests
{
   [Fact]
   public void AuditedQueryRecordsTheVersionsItReadsAndAFailedCallNamesItsVersionWithTheReason()
   {
      using var database = new AppServerDatabase();
      // Versions 258 and 3 are the two ends of link 12, which the delete call later logs as two
      // records.
      database.Execute("insert into dt_objects.versions values (258, 'Деталь', 'P-1', '1'), (3, 'Сборка', 'A-2', '2');"
         + "insert into dt_objects.links values (12, 3, 258)");
      var folder = Directory.CreateTempSubdirectory().FullName;
      var ini = Path.Combine(AppContext.BaseDirectory, LoodsmanAppServerMainIni.FILE_NAME);
      File.WriteAllText(ini, $"[Log]\nSecurityLogEnable=1\nSecurityLogIncludeTags=audit.object\nSecurityLogPath={folder}\n");
      try
      {
         Auditor.OpenLog(new AuditLogFactory());
         using (var db = AppServerDataTests.OpenDb(database.Name))
         using (LogOperationContext.CreateNew("s-9", "petrov", "GetObjects", "IMainContract"))
         {
            db.UserCredential = new DbUserCredential { Username = "petrov" };
            var options = new QueryAuditOptions { Enabled = true };
            // The ids go in big-endian. Each returned row becomes a read record from its
            // _ID_VERSION, _TYPE, _PRODUCT and _VERSION columns, and MapLockId adds lock 7 to the
            // record.
            var rows = db.PROC_GetObjectsAudit(ConvertEx.ToBigEndian([258, 3]), q => db.ExecuteQueryWithAudit(q, Result.List, options,
               m => m.MapLockId(7).MapKeyDataSource(EntityAccessType.Read, "_ID_VERSION", "_TYPE", "_PRODUCT", "_VERSION")));
            Assert.Equal(2, rows.Count);
            // The result step throws, so the call is logged as a failed write on 258 with the
            // message as failureReason, and the exception still reaches the caller.
            Assert.Throws<InvalidOperationException>(() => db.PROC_GetObjectsAudit(ConvertEx.ToBigEndian([258]),
               q => db.ExecuteQueryWithAudit<IDbQuery<DtoPROC_GetObjectsAudit>, int>(q, _ => throw new InvalidOperationException("locked"), options,
                  m => m.MapKey(EntityAccessType.Write, 258))));
            // A link access names both versions of the link.
            db.PROC_GetObjectsAudit([], q => db.ExecuteQueryWithAudit(q, Result.List, options, m => m.MapLink(EntityAccessType.Delete, 12)));
         }
      }
      finally
      {
         // The log is closed here, before the file is read and outside the asserts, so a failing
         // assert cannot leave the static Auditor open.
         Auditor.CloseLog();
         File.Delete(ini);
      }

      var text = File.ReadAllText(Directory.GetFiles(folder, "SecurityLog_*.xml").Single());
      Assert.Contains("<Object access=\"read\" versionId=\"3\" type=\"Сборка\" product=\"A-2\" version=\"2\" successful=\"true\" />", text);
      Assert.Contains("lockId=\"7\"", text);
      Assert.Contains("<Object access=\"delete\" versionId=\"3\" type=\"Сборка\" product=\"A-2\" version=\"2\" successful=\"true\" />", text);
      Assert.Contains("<Object access=\"delete\" versionId=\"258\" type=\"Деталь\" product=\"P-1\" version=\"1\" successful=\"true\" />", text);
      // The write was mapped by id alone, yet its record carries type, product and version, so
      // these are filled in for version 258.
      Assert.Contains("<Object access=\"write\" versionId=\"258\" type=\"Деталь\" product=\"P-1\" version=\"1\" successful=\"false\" failureReason=\"locked\" />", text);
   }
}
