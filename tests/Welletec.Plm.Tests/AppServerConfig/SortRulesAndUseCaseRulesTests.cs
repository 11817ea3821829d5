/*
 * Seeds the test database with SQL rows, starts the program on it, logs in and calls the
 * display-options and integration routes over HTTP. One test makes a sort rule by key for a seeded
 * profile, replaces its type sorts and reads the rule back. The other gives a seeded proxy use
 * case a rule and finds it through both the integration listing and the metadata listing.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.AppServerConfig;

/// <summary>
/// The sort rules of api/v4/DisplayOptions (DisplayOptionsSystem) and the use-case rules of api/v1/Integration
/// (IntegrationSystem) and api/MetaData (MetaDataSystem) of the program after a login.
/// </summary>
public sealed class SortRulesAndUseCaseRulesTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   [Fact]
   public async Task A_type_sort_rule_made_by_key_takes_its_type_order()
   {
      // The by-key route names the profile, so the profile's row is seeded first.
      db.Execute("insert into md_display.profiles (name) values ('Технолог')");
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cfg-sort");
      const string api = "api/v4/DisplayOptions/sort-rules";

      // Empty type and link type names with sort index 0 make up the key; the answer body is the
      // new rule's id.
      var created = await client.PostAsJsonAsync($"{api}/by-key", new { profileName = "Технолог", typeName = "", linkTypeName = "", sortTypeIndex = 0 });
      var id = await created.Content.ReadFromJsonAsync<int>();
      var replaced = await client.PutAsJsonAsync($"{api}/{id}/type-sorts", new { typeSorts = new[] { new { typeName = "Деталь", order = 1 } } });

      // The response body is passed as the failure message, so a failing status shows what the
      // server answered.
      Assert.True(replaced.IsSuccessStatusCode, await replaced.Content.ReadAsStringAsync());
      var rule = await client.GetFromJsonAsync<JsonElement>($"{api}/{id}", Json);
      Assert.Equal("Деталь", Assert.Single(rule.GetProperty("typeSorts").EnumerateArray()).GetProperty("typeName").GetString());
   }

   [Fact]
   public async Task A_use_case_rule_is_listed_with_the_number_of_its_proxy()
   {
      // Type 901 is a document type and proxy 902 a CAD module, and use case 903 ties the two
      // together.
      db.Execute("insert into md_types.types (id, name, is_document) values (901, 'Модель', 1); " +
                 "insert into md_integration.proxies (id, name, module) values (902, 'CAD', 'cadproxy.dll'); " +
                 "insert into md_integration.use_cases (id, id_proxy, id_document) values (903, 902, 901)");
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cfg-usecase");

      (await client.PostAsJsonAsync("api/v1/Integration/set-proxy-use-case-rule", new { proxyUseCaseId = 903, commandType = 1 })).EnsureSuccessStatusCode();

      var rule = Assert.Single((await client.GetFromJsonAsync<JsonElement>("api/v1/Integration/get-proxy-use-case-rules?proxyUseCaseId=903", Json)).EnumerateArray());
      // The metadata listing is filtered by proxy 902 and command 1, with zeros for the parent and
      // document types.
      var useCase = Assert.Single((await client.GetFromJsonAsync<JsonElement>("api/MetaData/get-proxy-use-cases-and-rules?proxyId=902&parentTypeId=0&docTypeId=0&command=1", Json)).EnumerateArray());
      // Both answers carry the proxy id 902 in their application field.
      Assert.Equal((1, 902), (rule.GetProperty("commandType").GetInt32(), rule.GetProperty("application").GetInt32()));
      Assert.Equal((903, 902), (useCase.GetProperty("id").GetInt32(), useCase.GetProperty("application").GetInt32()));
   }
}
