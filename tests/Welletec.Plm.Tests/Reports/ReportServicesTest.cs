using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.LoadTracker;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Reports;

/// <summary>
/// The program with the COD stand-in (the report templates) and the Global Script Service stand-in (the server
/// reports' scripts) started for it, on a database of its own.
/// </summary>
public abstract class ReportServicesTest : ProgramsTest, IClassFixture<AppServerDatabase>, IDisposable
{
   protected readonly AppServerDatabase _db;
   protected readonly int _gssPort = FreePort();
   protected readonly AppServerFactory _factory;
   private readonly int _codPort = FreePort();

   protected ReportServicesTest(AppServerDatabase db)
   {
      _db = db;
      StartCodService(_codPort, Directory.CreateDirectory(Path.Combine(Folder, "files")).FullName);
      StartStandIn("stubs/GlobalScriptService", "GlobalScriptService.dll", _gssPort);
      _factory = new AppServerFactory
      {
         CodServiceUrl = $"http://127.0.0.1:{_codPort}",
         TestServices = s =>
         {
            s.AddSingleton<ICodFileManager>(new IniCod(db.Name));
            s.AddSingleton(new GlobalScriptServiceOptions { Scheme = "http", Host = "127.0.0.1", Port = _gssPort });
         }
      };
   }

   public new void Dispose()
   {
      _factory.Dispose();
      base.Dispose();
   }
}
