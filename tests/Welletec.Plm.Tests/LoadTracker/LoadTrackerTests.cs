using System.Net;
using System.Text.Json;
using Welletec.Plm.Common;
using Welletec.Plm.Common.AppServer;
using Xunit;

namespace Welletec.Plm.Tests.LoadTracker;

public class LoadTrackerTests : ProgramsTest
{
   private readonly int _codPort = FreePort(), _monitorPort = FreePort(), _servicePort = FreePort();

   private string Url(string route) => $"http://127.0.0.1:{_monitorPort}/{route}";

   [Fact]
   public void HealthCheckGivesTheReadingsAndReportsTheAppServerNotAnswering()
   {
      StartCodService(_codPort, WriteIni(_monitorPort, _servicePort));
      StartProcessNamedAsAppServer();
      StartLoadTracker(_codPort);

      var health = GetJsonWhen(Url("healthcheck"), _ => true, TimeSpan.FromSeconds(30));

      Assert.True(health.GetProperty("isHealth").GetBoolean());
      Assert.Equal(OSPlatformExtensions.GetOSPlatformName(), health.GetProperty("osPlatformName").GetString());
      Assert.True(health.GetProperty("totalMemory").GetInt64() >= health.GetProperty("availableMemory").GetInt64());
      Assert.True(health.GetProperty("availableMemory").GetInt64() > 0);
      Assert.True(health.GetProperty("cpuUsedPercent").GetSingle() > 0);
      Assert.False(health.GetProperty("isAnswer").GetBoolean());
      Assert.Equal("Сервер приложений не отвечает.", health.GetProperty("errorMessage").GetString());
   }

   [Fact]
   public void MonitoringDataGivesWhatTheLoopTrackedFromTheAppServer()
   {
      // Answers get-server-status as the app server's REST API does: LoodsmanAppServerStatus as JSON.
      using var appServer = new HttpListener();
      appServer.Prefixes.Add($"http://localhost:{_servicePort}/");
      appServer.Start();
      _ = Task.Run(async () =>
      {
         while (appServer.IsListening)
         {
            var context = await appServer.GetContextAsync();
            var status = new LoodsmanAppServerStatus { SessionCount = 3, ApiCallDurationAvg = 12.6, ErrorMessage = "" };
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(JsonSerializer.SerializeToUtf8Bytes(status, JsonSerializerOptions.Web));
            context.Response.Close();
         }
      });
      StartCodService(_codPort, WriteIni(_monitorPort, _servicePort));
      StartProcessNamedAsAppServer();
      StartLoadTracker(_codPort);

      var data = GetJsonWhen(Url("get-monitoring-data"), x => x.GetProperty("isAnswer").GetBoolean(), TimeSpan.FromSeconds(30));

      Assert.Equal(3u, data.GetProperty("referenceCount").GetUInt32());
      Assert.Equal(13u, data.GetProperty("responseTime").GetUInt32());
      Assert.Equal("", data.GetProperty("errorMessage").GetString());
   }

   [Fact]
   public void StartWaitsAndRetriesWhileTheCodServiceIsDown()
   {
      var files = WriteIni(_monitorPort, _servicePort);
      StartLoadTracker(_codPort);
      WaitUntil(() => Output.Contains("Повторная попытка загрузки настроек мониторинга из КОД"), TimeSpan.FromSeconds(20), "a failed fetch");
      Assert.Throws<AggregateException>(() => Http.GetStringAsync(Url("healthcheck")).Result);

      StartCodService(_codPort, files);

      // The code tries again every 15 s.
      var health = GetJsonWhen(Url("healthcheck"), _ => true, TimeSpan.FromSeconds(40));
      Assert.True(health.GetProperty("isHealth").GetBoolean());
   }
}
