/*
 * Checks AuditLogFactory, which reads its settings from the main ini file written into the test's
 * base directory. It writes a startup record first, then each packet whose tag the include mask
 * accepts and the exclude list does not reject. The ini must exist before the factory is built,
 * and it is deleted in finally so it cannot affect later tests.
 */
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.Common.AppServer;
using Welletec.Plm.Common.Log;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class AuditLogTests
{
   [Fact]
   public void AuditLogWritesAPacketUnderItsTagAndSkipsAnExcludedTag()
   {
      var folder = Directory.CreateTempSubdirectory().FullName;
      var ini = Path.Combine(AppContext.BaseDirectory, LoodsmanAppServerMainIni.FILE_NAME);
      // The mask audit.* takes in both tags used below, but audit.file is excluded, so only the
      // audit.session packet reaches the file.
      File.WriteAllText(ini, "[Log]\nSecurityLogEnable=1\nSecurityLogIncludeTags=audit.*\n" +
                             $"SecurityLogExcludeTags=audit.file\nSecurityLogPath={folder}\n");
      try
      {
         var factory = new AuditLogFactory();
         Assert.True(factory.IsEnabled);
         // The operation context supplies the session and operation ids for the packets and is
         // written as contract.method, here IMainContract.Connect.
         using (var log = factory.Create())
         using (LogOperationContext.CreateNew("s-1", "ivanov", "Connect", "IMainContract"))
         {
            var context = LogOperationContext.Current;
            var time = new DateTime(2026, 3, 6, 10, 0, 0);
            // A packet with a Reason is written as unsuccessful, and its incorrect password
            // appears only as ***.
            log.LogPacket(time, context.LogSessionId, context.OperationId, "audit.session",
               new SessionStartPacket("plm", "ivanov") { Reason = "wrong password", IncorrectPassword = "x" });
            log.LogPacket(time, context.LogSessionId, context.OperationId, "audit.file", new SessionEndPacket("plm", "ivanov"));
         }

         var lines = File.ReadAllLines(Directory.GetFiles(folder, "SecurityLog_*.xml").Single());
         // The file holds one startup line plus the session packet; the excluded packet adds
         // nothing.
         Assert.Equal(2, lines.Length);
         Assert.Contains("tag=\"Startup\"", lines[0]);
         Assert.Contains("session=\"s-1\"", lines[1]);
         Assert.EndsWith("tag=\"audit.session\"><SessionStart db=\"plm\" user=\"ivanov\" operation=\"IMainContract.Connect\" " +
                         "successful=\"false\" reason=\"wrong password\" password=\"***\" /></record>", lines[1]);
      }
      finally
      {
         File.Delete(ini);
      }
   }
}
