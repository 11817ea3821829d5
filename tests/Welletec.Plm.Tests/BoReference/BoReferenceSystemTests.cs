/*
 * Tests how versions refer to catalogue objects, in two classes. The first starts the whole
 * program, logs in over HTTP and points the MDM server configuration for the test database at a
 * TCP listener on a free loopback port. It references versions to catalogue objects, finds them by
 * location, reads and converts units and previews a catalogue object as XML. The second calls
 * IBoReferenceContract directly on the workflow fixture's database and checks which PdmException
 * code each call gives when the type is not integrated, the version has no reference or the server
 * is absent.
 */
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using System.Xml.Linq;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.MeasureEffectivity;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.BoReference;

/// <summary>
/// api/BoReference of the program (MainSystem/BoReferenceSystem): the versions' references to catalogue objects, the
/// units of the MDM classifier (the stand-in's polynom-units.json, its server a listener on this machine).
/// </summary>
public sealed class BoReferenceSystemTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>, IDisposable
{
   /// <summary>
   /// Ids of a measure and two of its units, compared as whole strings.
   /// </summary>
   private const string Length = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0001", Metre = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0101",
      Millimetre = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0102";

   /// <summary>
   /// Port 0 leaves the choice of a free port to the system; StartProgram starts the listener and
   /// Dispose stops it.
   /// </summary>
   private readonly TcpListener _mdm = new(IPAddress.Loopback, 0);

   private record Unit(string IdUnit, string Name, int BasicUnit);

   private record BoVersion(int IdVersion, string Product, string Version, int LockId);

   [Fact]
   public async Task A_version_referred_to_a_catalogue_object_is_found_by_it_and_the_catalogues_units_convert()
   {
      db.Execute("""
         insert into md_types.types (id, name) values (501, 'Деталь');
         insert into md_types.type_bo (id, id_type, class_node, class) values (601, 501, 'Детали', 'Деталь');
         insert into dt_objects.versions (id, type_name, product, version) values (701, 'Деталь', 'ДТ-1', '1'), (702, 'Деталь', 'ДТ-1', '2');
         """);
      using var factory = StartProgram();
      var client = await ProgramSession.LoginAsync(db, factory, "boref-1");
      db.Execute("update md_types.users set is_admin = 1 where name = 'ivanov'");
      var json = new JsonSerializerOptions(JsonSerializerDefaults.Web);

      // Version 702 is referenced at L-8 and then at L-7; the empty L-8 search below shows that
      // the second reference replaced the first.
      foreach (var (version, location) in new[] { (701, "L-7"), (702, "L-8"), (702, "L-7") })
         (await client.PostAsJsonAsync("api/v4/BoReference/reference-bo-version", new { versionId = version, boTypeBindingRuleId = 601, objectLocation = location })).EnsureSuccessStatusCode();

      Assert.Equal([new BoVersion(701, "ДТ-1", "1", 0), new BoVersion(702, "ДТ-1", "2", 0)],
         await client.GetFromJsonAsync<BoVersion[]>("api/BoReference/get-bo-versions?typeName=Деталь&location=L-7", json));
      Assert.Empty(await client.GetFromJsonAsync<BoVersion[]>("api/BoReference/get-bo-versions?typeName=Деталь&location=L-8", json));

      // Metre comes first in the length measure's list, with BasicUnit 1, among four units;
      // converting 2.5 metres to millimetres gives 2500.
      var units = await client.GetFromJsonAsync<Unit[]>($"api/BoReference/get-m-unit-list?idMeasure={Length}", json);
      Assert.Equal(new Unit(Metre, "Метр", 1), units[0]);
      Assert.Equal(4, units.Length);
      var converted = await client.PostAsJsonAsync("api/v2/BoReference/converse-value", new { value = 2.5, idUnit = Metre, idNewUnit = Millimetre });
      Assert.Equal(2500, await converted.Content.ReadFromJsonAsync<double>());
   }

   [Fact]
   public async Task A_catalogue_object_that_a_version_refers_to_is_previewed_from_the_database()
   {
      db.Execute("""
         insert into md_types.types (id, name) values (511, 'Part');
         insert into md_types.states (id, name) values (521, 'In work');
         insert into md_types.type_states (id_type, id_state, is_default) values (511, 521, 1);
         insert into md_types.attributes (id, name, attr_type) values (531, 'Mass', 2);
         insert into md_bo.servers (name) values ('ESI');
         insert into md_bo.type_polynom (id_type, server, is_integrated) values (511, 'ESI', true);
         insert into md_types.type_bo (id, id_type, class, binding_rule, key_attr_rule) values (611, 511, 'Fasteners', '{}', '{"property": {"absoluteCode": "Prop.Designation"}}');
         insert into md_bo.dependent_rules (id_type_bo, id_attr, binding_rule) values (611, 531, '{"property": {"absoluteCode": "Prop.Mass"}}');
         """);
      using var factory = StartProgram();
      var client = await ProgramSession.LoginAsync(db, factory, "boref-preview");
      // Creating the catalogue object of type Part returns the id of the new version, which both
      // previews must name.
      var made = await client.PostAsJsonAsync("api/v5/EditObject/create-bo-object", new { type = "Part", location = "BO-BOLT-M8", manyToOneProduct = "", withLinks = false });
      var version = await made.Content.ReadFromJsonAsync<int>();

      foreach (var preview in new[] { "api/BoReference/preview-bo-object?typeName=Part&location=BO-BOLT-M8",
         $"api/v5/BoReference/preview-bo-object-for-version?typeName=Part&location=BO-BOLT-M8&versionId={version}" })
      {
         var response = await client.GetAsync(preview);
         // The response body goes into the failure message so that a server error can be read.
         Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
         var xml = XElement.Parse(await response.Content.ReadAsStringAsync());
         // The plain preview and the one for the version must both give the same version id and
         // first attribute value.
         Assert.Equal((version.ToString(), "0.021"), (xml.Element("VersionId")?.Value, xml.Element("Attributes")?.Element("Attribute")?.Value));
      }
   }

   /// <summary> The program with the MDM server of the database at the listener. </summary>
   private AppServerFactory StartProgram()
   {
      // The listener must start before its port is read, since LocalEndpoint shows the assigned
      // port only after Start.
      _mdm.Start();
      // The added entry is matched to the test database by its name and sends its connection to
      // the listener's port.
      return ProgramSession.Factory(db, s => s.Configure<CustomPolynomServerOptions>(o => o.PolynomConfigurationList.Add(
         new CustomPolynomServerOptions.PolynomConfiguration { LoodsmanDatabaseName = db.Name, PolynomConnectionString = $"Server=127.0.0.1:{((IPEndPoint)_mdm.LocalEndpoint).Port}" })));
   }

   public void Dispose() => _mdm.Stop();
}

/// <summary> What the catalogue's objects answer without the MDM object API, after the database's checks. </summary>
public sealed class BoReferenceCatalogueTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void Reading_the_catalogue_answers_the_types_integration_the_versions_reference_and_then_the_absent_server()
   {
      fixture.Database.Execute("""
         insert into md_bo.servers (name) values ('Справочник');
         insert into md_types.types (id, name) values (501, 'Деталь'), (502, 'Документ');
         insert into md_bo.type_polynom (id_type, server, is_integrated) values (501, 'Справочник', true);
         insert into md_types.type_bo (id, id_type) values (601, 501);
         insert into dt_objects.versions (id, type_name, product, version) values (701, 'Деталь', 'ДТ-1', '1'), (702, 'Деталь', 'ДТ-2', '1');
         insert into dt_objects.version_bo values (701, 601, 'L-7');
         """);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IBoReferenceContract>();
         // Returns the error code of the PdmException the call throws, and fails the test if it
         // throws none or another type.
         int Code(Action call) => Assert.Throws<PdmException>(call).ErrorCode;

         // Type 502 has no integration row, so the call fails with 500 before any server is tried.
         Assert.Equal(500, Code(() => system.PreviewBoObject("Документ", "L-1")));
         var absent = Assert.Throws<PdmException>(() => system.GetIndependentAttr("Деталь", "Масса", "L-7"));
         // Type 501 is integrated, so the call gets as far as its server and fails with 511,
         // naming the server in brackets.
         Assert.Equal(511, absent.ErrorCode);
         Assert.Contains("[Справочник]", absent.Message);
         // Sync and documents need the version's reference first.
         Assert.Equal(506, Code(() => system.SyncBOData("Деталь", "ДТ-2", "1", 0, 0)));
         // Version 701 has a reference, so sync and removal pass that check and fail at the server
         // with 511, while 702, which has none, gets 506 and 514.
         Assert.Equal(511, Code(() => system.SyncBOData("Деталь", "ДТ-1", "1", 0, 0)));
         Assert.Equal(514, Code(() => system.SendLoodsmanDocuments(702)));
         Assert.Equal(511, Code(() => system.RemoveLoodsmanDocuments(701)));
         // The result is there only because Call expects one.
         return 0;
      });
   }
}
