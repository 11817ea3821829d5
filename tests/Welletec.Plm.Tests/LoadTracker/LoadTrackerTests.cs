/*
 * Runs LoadTracker as a real process against a COD service that serves its settings file, and
 * reads its HTTP answers on the monitor port. Each test starts what it needs in order: COD first,
 * then the app server or a process named like it, then LoadTracker. It polls the JSON until the
 * expected state appears.
 */
using Welletec.Plm.Common;
using Xunit;

namespace Welletec.Plm.Tests.LoadTracker;

public class LoadTrackerTests : ProgramsTest
{
   /// <summary>
   /// xUnit builds a new instance for each test, so each test gets fresh ports.
   /// </summary>
   private readonly int _codPort = FreePort(), _monitorPort = FreePort(), _servicePort = FreePort();

   private string Url(string route) => $"http://127.0.0.1:{_monitorPort}/{route}";

   [Fact]
   public void HealthCheckGivesTheReadingsAndReportsTheAppServerNotAnswering()
   {
      // The ini served by COD tells LoadTracker which port to listen on and which app server port
      // to query.
      StartCodService(_codPort, WriteIni(_monitorPort, _servicePort));
      // This process only sleeps under the app server's name, so memory can be read but nothing
      // answers on the service port.
      StartProcessNamedAsAppServer();
      StartLoadTracker(_codPort);

      var health = GetJsonWhen(Url("healthcheck"), _ => true, TimeSpan.FromSeconds(30));

      Assert.True(health.GetProperty("isHealth").GetBoolean());
      Assert.Equal(OSPlatformExtensions.GetOSPlatformName(), health.GetProperty("osPlatformName").GetString());
      Assert.True(health.GetProperty("totalMemory").GetInt64() >= health.GetProperty("availableMemory").GetInt64());
      Assert.True(health.GetProperty("availableMemory").GetInt64() > 0);
      Assert.True(health.GetProperty("cpuUsedPercent").GetSingle() > 0);
      // With nothing answering on the service port, isAnswer is false and the message is the fixed
      // Russian text below.
      Assert.False(health.GetProperty("isAnswer").GetBoolean());
      Assert.Equal("Сервер приложений не отвечает.", health.GetProperty("errorMessage").GetString());
   }

   [Fact]
   public void MonitoringDataGivesWhatTheLoopTrackedFromTheAppServer()
   {
      StartCodService(_codPort, WriteIni(_monitorPort, _servicePort));
      StartAppServer(_codPort, _servicePort);
      StartLoadTracker(_codPort);

      // The first answers can come before the loop has reached the app server, so the test waits
      // until isAnswer turns true.
      var data = GetJsonWhen(Url("get-monitoring-data"), x => x.GetProperty("isAnswer").GetBoolean(), TimeSpan.FromSeconds(60));

      // The status call itself is served in a session of the tracker's connection.
      Assert.True(data.GetProperty("referenceCount").GetUInt32() >= 1);
      Assert.Equal("", data.GetProperty("errorMessage").GetString());
   }

   [Fact]
   public void StartWaitsAndRetriesWhileTheCodServiceIsDown()
   {
      var files = WriteIni(_monitorPort, _servicePort);
      StartLoadTracker(_codPort);
      // COD is not running yet, so LoadTracker logs its retry line and does not open the monitor
      // port. GetStringAsync then fails and .Result wraps the failure in AggregateException.
      WaitUntil(() => Output.Contains("Повторная попытка загрузки настроек мониторинга из КОД"), TimeSpan.FromSeconds(20), "a failed fetch");
      Assert.Throws<AggregateException>(() => Http.GetStringAsync(Url("healthcheck")).Result);

      StartCodService(_codPort, files);

      // The code tries again every 15 s.
      var health = GetJsonWhen(Url("healthcheck"), _ => true, TimeSpan.FromSeconds(40));
      Assert.True(health.GetProperty("isHealth").GetBoolean());
   }
}
