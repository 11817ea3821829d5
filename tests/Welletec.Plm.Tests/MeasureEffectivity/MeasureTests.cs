/*
 * Tests the api/Measure calls: measures and their default units stored in the database, and units
 * and conversions taken from the MDM classifier. A loopback listener on a free port is set up as
 * the database's MDM server through CustomPolynomServerOptions, and is stopped when the test ends.
 * The GUID constants name the measure and units the tests refer to.
 */
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.MeasureEffectivity;

/// <summary>
/// api/Measure of the program (MeasureSystem): the database's measures with their default units, and the units of
/// the MDM classifier (the stand-in's polynom-units.json) of the database's MDM server, a listener on this machine.
/// </summary>
public sealed class MeasureTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>, IDisposable
{
   private const string Length = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0001", Metre = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0101",
      Millimetre = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0102", Kilometre = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0104",
      Kilogram = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0201", Minute = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0302", Hour = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0303";

   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Port 0 lets the system pick a free port, read after Start in Factory.
   /// </summary>
   private readonly TcpListener _mdm = new(IPAddress.Loopback, 0);

   private record AttrMeasure(string MeasureGuid, string MeasureName, bool IsDefaultMeasure, string DefaultUnitCode, string DefaultUnitDesignation, bool? DefaultUnitIsBasic);

   private record UnitRow(string Guid, string Name, bool IsBasic);

   /// <summary>
   /// Each test instance calls this once: it starts the listener and adds a configuration that maps
   /// this database name to a connection string on the listener's port.
   /// </summary>
   private AppServerFactory Factory()
   {
      _mdm.Start();
      var server = $"Server=127.0.0.1:{((IPEndPoint)_mdm.LocalEndpoint).Port}";
      return ProgramSession.Factory(db, s => s.Configure<CustomPolynomServerOptions>(o => o.PolynomConfigurationList.Add(
         new CustomPolynomServerOptions.PolynomConfiguration { LoodsmanDatabaseName = db.Name, PolynomConnectionString = server })));
   }

   [Fact]
   public async Task An_attributes_default_measure_and_unit_are_read_with_the_units_designation_and_values_convert()
   {
      // The attribute is created by name here and later read both by name and by id 7.
      db.Execute("insert into md_types.attributes (id, name) values (7, 'Length')");
      using var factory = Factory();
      var client = await ProgramSession.LoginAsync(db, factory, "measure-1");

      (await client.PostAsJsonAsync("api/Measure/add-measure", new { guid = Length, display = "Длина" })).EnsureSuccessStatusCode();
      (await client.PostAsJsonAsync("api/Measure/add-attr-measurement", new { attr = "Length", measure = Length, @default = true })).EnsureSuccessStatusCode();
      (await client.PutAsJsonAsync($"api/v5/Measure/attributes/Length/measures/{Length}/default-unit", new { unitGuid = Millimetre })).EnsureSuccessStatusCode();

      var row = Assert.Single(await client.GetFromJsonAsync<AttrMeasure[]>("api/v5/Measure/attributes/7/measures", Json));
      // The default unit is Millimetre, with designation мм, and it is not the measure's basic
      // unit.
      Assert.Equal(new AttrMeasure(Length, "Длина", true, Millimetre, "мм", false), row);
      Assert.Equal("Миллиметр", (await client.GetFromJsonAsync<JsonElement[]>("api/v5/MetaData/get-info-about-attribute-mode-2?name=Length"))![0].GetProperty("defaultUnitName").GetString());
      // 2,500,000 mm converted to km gives 2.5.
      Assert.Equal(2.5, await client.GetFromJsonAsync<double>($"api/Measure/converse-value?unitIdFrom={Millimetre}&unitIdTo={Kilometre}&value=2500000"));
   }

   [Fact]
   public async Task Units_convert_through_the_base_unit_within_one_measure_and_are_listed_basic_first()
   {
      using var factory = Factory();
      var client = await ProgramSession.LoginAsync(db, factory, "measure-2");
      Task<double> Convert(string from, string to, double value) => client.GetFromJsonAsync<double>($"api/Measure/converse-value?unitIdFrom={from}&unitIdTo={to}&value={value}");

      // 3 km converted to metres gives 3000.
      Assert.Equal(3000, await Convert(Kilometre, Metre, 3));
      // 90 minutes gives 1.5 hours, compared to 10 decimal places.
      Assert.Equal(1.5, await Convert(Minute, Hour, 90), 10);
      // Kilogram and metre belong to different measures, and the call answers 500.
      Assert.Equal(HttpStatusCode.InternalServerError, (await client.GetAsync($"api/Measure/converse-value?unitIdFrom={Kilogram}&unitIdTo={Metre}&value=1")).StatusCode);

      var units = await client.GetFromJsonAsync<UnitRow[]>($"api/Measure/{Length}/units", Json);
      // Metre, the basic unit, comes first. The second literal is Kilometre's GUID, then
      // Millimetre, then a unit with no named constant.
      Assert.Equal([Metre, "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0104", "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0102", "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0103"], units.Select(u => u.Guid));
      Assert.True(units[0].IsBasic);
   }

   public void Dispose() => _mdm.Stop();
}
