/*
 * Drives the effectivity HTTP endpoints end to end for a single version. The test seeds an
 * attribute and two versions straight into the database and logs a session in. Through the config
 * API it creates the effectivity type "Serial" and gives it that attribute. It then adds the type
 * as an effectivity of version 501, sets an attribute value and a context version, and reads both
 * back. The type gets its attribute before any value is set on an effectivity of that type.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Effectivity;

/// <summary> api/Effectivity of the program (EffectivitySystem) over effectivity types made through api/ConfigEffectivity. </summary>
public sealed class EffectivityApiTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults match camelCase JSON names case-insensitively, so the positional records bind to
   /// the API's rows.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// FinalProductId carries the context version set through set-version-eff-context, 502 here.
   /// Record equality lets a whole row be checked in one assertion.
   /// </summary>
   private record VersionEff(int EffId, int EffTypeId, string EffTypeName, int FinalProductId);

   private record EffAttrValue(int EffId, string EffTypeName, string AttrName, string AttrValue);

   [Fact]
   public async Task A_version_is_given_an_effectivity_with_an_attribute_value_and_reads_it_back()
   {
      db.Execute("insert into md_types.attributes (name, attr_type) values ('Serial number from', 1);" +
         "insert into dt_objects.versions (id, type_name, product, version) values (501, 'Assembly', 'A-1', '1'), (502, 'Product', 'P-1', '1')");
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "effectivity-1");
      // The body is the new type's id as a bare integer, and it is reused as effTypeId below.
      var effType = await (await client.PostAsJsonAsync("api/ConfigEffectivity/new-effectivity-type", new { name = "Serial" })).Content.ReadFromJsonAsync<int>();
      (await client.PostAsJsonAsync("api/ConfigEffectivity/add-eff-type-attribute", new { effTypeName = "Serial", attrName = "Serial number from" })).EnsureSuccessStatusCode();

      var eff = await (await client.PostAsJsonAsync("api/Effectivity/add-version-eff", new { versionId = 501, effTypeId = effType })).Content.ReadFromJsonAsync<int>();
      (await client.PostAsJsonAsync("api/Effectivity/set-version-eff-attr-value", new { versionEffId = eff, attrName = "Serial number from", attrValue = "100" })).EnsureSuccessStatusCode();
      (await client.PostAsJsonAsync("api/Effectivity/set-version-eff-context", new { versionEffId = eff, contextVersionId = 502 })).EnsureSuccessStatusCode();

      // Assert.Single also proves that the version got exactly one effectivity.
      var row = Assert.Single(await client.GetFromJsonAsync<VersionEff[]>("api/Effectivity/get-version-eff?versionId=501", Json));
      Assert.Equal(new VersionEff(eff, effType, "Serial", 502), row);
      var value = Assert.Single(await client.GetFromJsonAsync<EffAttrValue[]>("api/Effectivity/get-version-eff-attr-values?versionId=501", Json));
      Assert.Equal(new EffAttrValue(eff, "Serial", "Serial number from", "100"), value);
   }
}
