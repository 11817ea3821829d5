using System.Diagnostics.Metrics;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerSoap;

/// <summary>
/// The program's meter (AppServerMetrics) reads this process: its memory, its uptime, the requests it served.
/// </summary>
public sealed class MetricsTests
{
   [Fact]
   public async Task Meter_ReadsThisProcess()
   {
      using var factory = new AppServerFactory();
      var client = factory.CreateClient();
      await client.GetAsync("/api/v2/Service/cod-service");
      var meterFactory = factory.Services.GetRequiredService<IMeterFactory>();
      var values = new Dictionary<string, double>();
      using var listener = new MeterListener();
      listener.InstrumentPublished = (instrument, l) =>
      {
         if (instrument.Meter.Scope == meterFactory && instrument.Meter.Name.EndsWith(".AppServerMetrics"))
            l.EnableMeasurementEvents(instrument);
      };
      listener.SetMeasurementEventCallback<long>((i, value, _, _) => values[i.Name] = value);
      listener.SetMeasurementEventCallback<int>((i, value, _, _) => values[i.Name] = value);
      listener.Start();

      // An instrument whose reading fails (swap memory on a machine without swap) fails alone.
      try { listener.RecordObservableInstruments(); } catch (AggregateException) { }

      Assert.True(values["process.info.memory_allocated"] > 0);
      Assert.True(values["system.info.memory_total"] > 0);
      Assert.True(values["welletec.plm.appserver.uptime"] >= 0);
      Assert.True(values["welletec.plm.appserver.http.requests_count"] >= 1);
   }
}
