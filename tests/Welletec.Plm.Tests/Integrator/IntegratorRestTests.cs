/*
 * Tests the api/v5/Integrator data-by-mask call against a live session over one shared test
 * database. The mask lists objects under local ids, the properties wanted for each, and links
 * between those ids filtered by TYPE. The answer returns one entry per listed object in mask
 * order, and links point at positions in that list. A link naming an object the mask does not list
 * is refused with 400, and a version id with no row yields a problem body carrying the PDM error
 * code.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Integrator;

/// <summary> api/v5/Integrator (MainSystem/IntegratorSystem) of the program after a login. </summary>
public sealed class IntegratorRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults read the camelCase JSON with case-insensitive names, so the records below bind
   /// without attributes.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Prop(string Name, string Value);

   private record Obj(int Id, Prop[] Properties);

   private record Link(int Parent, int Child, Prop[] Properties);

   private record Data(Obj[] Objects, Link[] Links);

   /// <summary>
   /// Problem body of a failed call; PdmErrorCode is nullable because not every problem carries
   /// one.
   /// </summary>
   private record Problem(string Title, int? PdmErrorCode);

   [Fact]
   public async Task Data_by_mask_gives_the_values_and_the_linked_objects_the_mask_names()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "integrator-mask");
      db.Execute("update md_types.users set is_admin = 1 where name = 'ivanov'");
      // Version 6001 has two children: 6002 through 'Состоит из' with max_quantity 2, and 6003
      // through 'Документация'. The mask's TYPE property filters to the first link type only.
      db.Execute("""
         insert into md_types.attributes (name) values ('Масса');
         insert into md_types.link_types (name) values ('Состоит из'), ('Документация');
         insert into dt_objects.versions (id, type_name, product, version) values (6001, 'Сборка', 'Узел', '1'), (6002, 'Деталь', 'Ось', '1'), (6003, 'Чертёж', 'Ч', '1');
         insert into dt_objects.attr_values (id_version, id_attr, value) select 6001, id, '5' from md_types.attributes where name = 'Масса';
         insert into dt_objects.links (parent_id, child_id, id_link_type, max_quantity) select 6001, 6002, id, 2 from md_types.link_types where name = 'Состоит из';
         insert into dt_objects.links (parent_id, child_id, id_link_type) select 6001, 6003, id from md_types.link_types where name = 'Документация';
         """);
      // Local ids 1 and 2 only tie links to objects inside the mask. An empty QUANTITY value asks
      // for the link's quantity to be filled in.
      var mask = new
      {
         properties = Array.Empty<object>(),
         objects = new[] { new { id = 1, properties = new[] { new { name = "PRODUCT" }, new { name = "Масса" } } }, new { id = 2, properties = new[] { new { name = "PRODUCT" } } } },
         links = new[] { new { parent = 1, child = 2, properties = new[] { new { name = "TYPE", value = "Состоит из" }, new { name = "QUANTITY", value = "" } } } }
      };

      var response = await client.PostAsJsonAsync("api/v5/Integrator/objects/6001/data-by-mask", mask);
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      var data = await response.Content.ReadFromJsonAsync<Data>(Json);
      // Records compare by value, so each property list must match in name, value and order.
      // PRODUCT comes from versions.product and Масса from attr_values.
      Assert.Equal([[new("PRODUCT", "Узел"), new("Масса", "5")], [new Prop("PRODUCT", "Ось")]], data.Objects.Select(o => o.Properties));
      var link = Assert.Single(data.Links);
      // Parent and child are zero-based positions in the returned Objects array, not the mask ids:
      // mask ids 1 and 2 come back as 0 and 1.
      Assert.Equal((0, 1), (link.Parent, link.Child));
      // QUANTITY is answered with the link's max_quantity, 2. The 'Документация' link to 6003 is
      // left out by the TYPE filter, so only one link remains.
      Assert.Equal([new("TYPE", "Состоит из"), new("QUANTITY", "2")], link.Properties);

      // No version 6099 is seeded, so the problem body is expected to carry PDM error code 41.
      var unknown = await client.PostAsJsonAsync("api/v5/Integrator/objects/6099/data-by-mask", mask);
      Assert.Equal(41, (await unknown.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode);
   }

   [Fact]
   public async Task A_mask_linking_an_object_it_does_not_list_is_a_bad_request()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "integrator-bad-mask");
      // The link's child 2 appears in no object of the mask, which is what makes the request a bad
      // request.
      var mask = new { properties = Array.Empty<object>(), objects = new[] { new { id = 1, properties = Array.Empty<object>() } }, links = new[] { new { parent = 1, child = 2, properties = Array.Empty<object>() } } };

      var response = await client.PostAsJsonAsync("api/v5/Integrator/objects/6001/data-by-mask", mask);
      Assert.Equal(System.Net.HttpStatusCode.BadRequest, response.StatusCode);
   }
}
