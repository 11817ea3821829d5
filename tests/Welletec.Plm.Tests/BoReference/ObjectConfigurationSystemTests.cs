/*
 * Tests object configurations on a small composition: an assembly with two part links and one
 * nested link. The first class goes through the HTTP API after a login. It makes a change group
 * with two variants, a stored configuration and a current one, then reads the variants, the
 * composition under the stored configuration and the current configuration. The second calls
 * IObjectConfigurationContract directly on the workflow fixture's database as different users. It
 * checks per-user current configurations, depth limits, lifting a group and copying between stored
 * and current configurations.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.BoReference;

/// <summary>
/// api/v2/ObjectConfiguration of the program (MainSystem/ObjectConfigurationSystem) on an assembly 801 of parts 802
/// (link 901) and 803 (link 902), 803 of a part 804 (link 903).
/// </summary>
public sealed class ObjectConfigurationSystemTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Shared with the rules tests; on conflict do nothing lets each test run it again on a database
   /// that already holds the rows.
   /// </summary>
   internal const string Composition = """
      insert into md_types.types (id, name) values (11, 'Сборка'), (12, 'Деталь') on conflict do nothing;
      insert into dt_objects.versions (id, type_name, product, version) values
         (801, 'Сборка', 'СБ-1', '1'), (802, 'Деталь', 'ДТ-2', '1'), (803, 'Деталь', 'ДТ-3', '1'), (804, 'Деталь', 'ДТ-4', '1') on conflict do nothing;
      insert into dt_objects.links (id, parent_id, child_id) values (901, 801, 802), (902, 801, 803), (903, 803, 804) on conflict do nothing;
      """;

   [Fact]
   public async Task The_composition_of_a_stored_configuration_holds_the_links_of_its_variants_and_the_current_one_is_restored()
   {
      db.Execute(Composition);
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "objconf-1");
      db.Execute("update md_types.users set is_admin = 1 where name = 'ivanov'");
      var json = new JsonSerializerOptions(JsonSerializerDefaults.Web);
      // Posts an action and fails with the response body on error; it reads the new id only for
      // actions that create something and returns 0 for the rest.
      async Task<int> Post(string action, object body)
      {
         var response = await client.PostAsJsonAsync("api/v2/ObjectConfiguration/" + action, body);
         Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
         return action.StartsWith("new") || action.StartsWith("create") ? await response.Content.ReadFromJsonAsync<int>() : 0;
      }

      var group = await Post("new-change-group-2", new { versionId = 801, changeGroupName = "Исполнения", groupType = 1 });
      var withPart2 = await Post("new-change-variant-2", new { changeGroupId = group, changeVariantName = "С ДТ-2", linkFirstVariantId = 901, isBasic = true });
      var withPart3 = await Post("new-change-variant-2", new { changeGroupId = group, changeVariantName = "С ДТ-3", linkFirstVariantId = 902, isBasic = false });
      // The stored configuration holds only the variant with part 802, and the current one is then
      // set to the other variant.
      var config = await Post("create-object-config", new { versionId = 801, configName = "Базовая", variantsIds = $"{withPart2}" });
      await Post("set-current-config", new { variants = $"{withPart3}" });

      var variants = await client.GetFromJsonAsync<GetChangeVariantsOutputDto[]>($"api/v2/ObjectConfiguration/get-change-variants?changeGroupId={group}", json);
      Assert.Equal([(withPart2, "С ДТ-2", 1), (withPart3, "С ДТ-3", 0)], variants.Select(v => (v.VariantId, v.VariantName, v.IsBasic)));
      var tree = await client.GetFromJsonAsync<GetConfigurableObjectsOutputDto[]>(
         $"api/v2/ObjectConfiguration/get-configurable-objects?configId={config}&versionId=801&level=0", json);
      // Under the stored configuration the composition keeps 802 and leaves out 803, whose link
      // 902 belongs to the variant not chosen.
      Assert.Equal([(801, 0, 0, "СБ-1"), (802, 801, 1, "ДТ-2")], tree.Select(o => (o.VersionId, o.ParentId, o.Level, o.Product)));
      var current = await client.GetFromJsonAsync<GetCurrentConfigOutputDto[]>("api/v2/ObjectConfiguration/get-current-config?inParams=1", json);
      // Setting the current configuration did not change the stored one: the current one holds
      // only the 803 variant.
      Assert.Equal(withPart3, Assert.Single(current).VariantId);
   }
}

/// <summary> The rules of the composition under a configuration and of the configurations' copies. </summary>
public sealed class ObjectConfigurationRulesTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void Links_of_no_variant_stay_in_the_composition_to_the_given_depth_and_each_user_has_his_own_current_configuration()
   {
      fixture.Database.Execute(ObjectConfigurationSystemTests.Composition +
         "insert into md_types.users (id, name, is_admin) values (1, 'ivanov', 1), (2, 'petrov', 1)");
      var (group, withPart2, withPart3) = fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IObjectConfigurationContract>();
         var group = (int)system.NewChangeGroup(801);
         // The first variant is made on link 901; the second has no first link, and 902 is added
         // to it as a member afterwards.
         var withPart2 = (int)system.NewChangeVariant(group, 901);
         var withPart3 = (int)system.NewChangeVariant(group, 0);
         system.AddMemberToChangeVariant(withPart3, 902);
         // The unknown id 99999 and the trailing comma in the list are accepted without error.
         system.SetCurrentConfig($"{withPart2}, 99999,");
         system.UseCurrentConfig(true);
         // With only 901's variant current, 803 and the 804 below it drop out.
         Assert.Equal([801, 802], Composition(system, 0));
         return (group, withPart2, withPart3);
      });
      fixture.Call(2, sp =>
      {
         var system = sp.GetRequiredService<IObjectConfigurationContract>();
         // User 2 has not turned the current configuration on and has no variants set, and still
         // sees only 801.
         Assert.False((bool)system.IsUseCurrentConfig);
         Assert.Equal([801], Composition(system, 0));
         system.SetCurrentConfig($"{withPart3}");
         // Link 903 belongs to no variant; a depth of 1 leaves it out.
         Assert.Equal([801, 803, 804], Composition(system, 0));
         Assert.Equal([801, 803], Composition(system, 1));
         // After the group is lifted, link 902 belongs to no variant, so every link is kept.
         system.UpChangeGroup(group, "", true);
         Assert.Empty(system.GetVariantsForLink(902).ReadToEnumerable<GetVariantsForLinkOutputDto>());
         Assert.Equal([801, 802, 803, 804], Composition(system, 0));
         return 0;
      });
   }

   [Fact]
   public void A_stored_configuration_is_added_to_the_current_one_and_overwritten_by_it()
   {
      fixture.Database.Execute(ObjectConfigurationSystemTests.Composition + "insert into md_types.users (id, name, is_admin) values (3, 'sidorov', 1)");
      fixture.Call(3, sp =>
      {
         var system = sp.GetRequiredService<IObjectConfigurationContract>();
         var group = (int)system.NewChangeGroup2(801, "Покрытия", 2);
         // Three variants without first links, used only as members of configurations.
         var (a, b, c) = ((int)system.NewChangeVariant(group, 0), (int)system.NewChangeVariant(group, 0), (int)system.NewChangeVariant(group, 0));
         var config = (int)system.CreateObjectConfig(801, "Первая", $"{a},{b}");
         system.SetCurrentConfig($"{c}");
         // Copying the stored configuration into the current one adds a and b to c instead of
         // replacing it.
         system.ObjectConfigToCurrentConfig(config);
         Assert.Equal([a, b, c], Current(system));
         system.DelConfigVariant(a, 0);
         // Copying back overwrites the stored configuration, which so loses a, removed from the
         // current one just before.
         system.CurrentConfigToObjectConfig(config);
         system.RenameObjectConfig(config, "Вторая");
         Assert.Equal([b, c], system.GetObjectConfig(config).ReadToEnumerable<GetObjectConfigOutputDto>().Select(v => v.VariantId));
         Assert.Equal("Вторая", Assert.Single(system.GetObjectConfigList(801).ReadToEnumerable<GetObjectConfigListOutputDto>()).Name);
         system.DropObjectConfig(config);
         Assert.Empty(system.GetObjectConfigList(801).ReadToEnumerable<GetObjectConfigListOutputDto>());
         return 0;
      });
   }

   /// <summary>
   /// Sorted so that the assertions do not depend on the order of rows; Current keeps the order
   /// returned.
   /// </summary>
   private static IEnumerable<int> Composition(IObjectConfigurationContract system, int level) =>
      system.GetConfigurableObjects(801, level).ReadToEnumerable<GetConfigurableObjectsOutputDto>().Select(o => o.VersionId).Order();

   private static IEnumerable<int> Current(IObjectConfigurationContract system) =>
      system.GetCurrentConfig(1).ReadToEnumerable<GetCurrentConfigOutputDto>().Select(v => v.VariantId);
}
