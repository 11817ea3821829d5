/*
 * Tests the api/ConfigEffectivity calls against one database shared by both tests. The first test
 * gives an effectivity type to a type and sets its copy options. It reads them back, sees them
 * inherited by a subtype, and sets a document's link-determination attribute, read back through
 * two other APIs. The second test grants and removes a role's access by state. Seeded ids differ
 * between the tests (1 to 3 against 11), so their rows do not collide.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Xunit;

namespace Welletec.Plm.Tests.MeasureEffectivity;

/// <summary> api/ConfigEffectivity of the program (ConfigEffectivitySystem) over the database's effectivity configuration. </summary>
public sealed class ConfigEffectivityTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Inherited and the copy options come back as 0/1 integers, not booleans.
   /// </summary>
   private record TypeEff(int Id, int IdEffType, string EffTypeName, int Inherited, int CopyOnCreateVersion, int CopyOnCreateCopy);

   private record Acl(string Name, int Access, int IsAdmin, int Inherited, string StateName);

   private record DocLink(string KeyAttribute);

   private record DocType(string KeyAttributeName);

   [Fact]
   public async Task An_effectivity_type_given_to_a_type_is_read_with_its_copy_options_and_inherited_by_subtypes()
   {
      // Type 2 has type 1 as parent, which is what lets it inherit type 1's effectivity.
      db.Execute("insert into md_types.types (id, name) values (1, 'Assembly'); insert into md_types.types (id, name, id_parent) values (2, 'Welded assembly', 1)");
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "eff-1");

      var created = await client.PostAsJsonAsync("api/ConfigEffectivity/new-effectivity-type", new { name = "Serial number" });
      // The create call answers with the new effectivity type's id as a bare JSON number.
      var idEff = await created.Content.ReadFromJsonAsync<int>();
      (await client.PostAsJsonAsync("api/ConfigEffectivity/add-type-effectivity-to-type", new { idType = 1, idEffectivity = idEff })).EnsureSuccessStatusCode();
      (await client.PostAsJsonAsync("api/ConfigEffectivity/set-type-effectivity-copy-options",
         new { typeId = 1, effectivityId = idEff, copyOnCreateVersion = true, copyOnCreateCopy = false })).EnsureSuccessStatusCode();

      var own = Assert.Single(await client.GetFromJsonAsync<TypeEff[]>("api/ConfigEffectivity/get-types-effectivity-of-type?idType=1", Json));
      // The booleans sent above read back as 1 and 0, and Inherited is 0 on the type it was given
      // to.
      Assert.Equal((idEff, "Serial number", 0, 1, 0), (own.IdEffType, own.EffTypeName, own.Inherited, own.CopyOnCreateVersion, own.CopyOnCreateCopy));
      var inherited = Assert.Single(await client.GetFromJsonAsync<TypeEff[]>("api/ConfigEffectivity/get-types-effectivity-of-type?idType=2", Json));
      // The subtype shows the same row id with Inherited 1, so the row is the parent's and not a
      // copy.
      Assert.Equal((own.Id, 1), (inherited.Id, inherited.Inherited));

      // Document type 3 has its own key attribute 'Code'. The type_links and doc_links rows tie
      // link type 1 to the document before the attribute is set.
      db.Execute("insert into md_types.types (id, name, attribute, is_document) values (3, 'Drawing', 'Code', 1); insert into md_types.link_types (id, name) values (1, 'Consists of');" +
         "insert into md_types.attributes (id, name) values (1, 'Position'); insert into md_types.type_links values (1, 1, 2, 1); insert into md_integration.doc_links values (3, 1)");
      (await client.PostAsJsonAsync("api/ConfigEffectivity/set-attribute-for-link-determination-doc", new { idTypeRel = 1, idDoc = 3, idAttr = 1 })).EnsureSuccessStatusCode();
      // Both the integration and metadata APIs report Position, the attribute just set, as the key
      // attribute.
      Assert.Equal(("Position", "Position"), (Assert.Single(await client.GetFromJsonAsync<DocLink[]>("api/v1/Integration/get-doc-deter-links?documentId=3", Json)).KeyAttribute,
         Assert.Single(await client.GetFromJsonAsync<DocType[]>("api/v4/ConfMetaData/get-type-type-docs?typeTypeId=1", Json)).KeyAttributeName));
   }

   [Fact]
   public async Task A_roles_access_by_state_is_granted_and_taken_away_with_access_0()
   {
      // The group is non-admin, so its ACL row reads IsAdmin 0.
      db.Execute("insert into md_types.types (id, name) values (11, 'Part'); insert into md_types.states (id, name) values (5, 'Approved');" +
         "insert into md_types.groups (name, is_admin) values ('Designers', false)");
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "eff-2");
      var idEff = await (await client.PostAsJsonAsync("api/ConfigEffectivity/new-effectivity-type", new { name = "Date" })).Content.ReadFromJsonAsync<int>();
      // The effectivity id is appended to this query for each read.
      const string acl = "api/ConfigEffectivity/get-effectivity-of-type-acl?idType=11&idEffectivity=";

      (await client.PostAsJsonAsync("api/ConfigEffectivity/set-type-state-effectivity-access",
         new { typeId = 11, stateId = 5, effTypeId = idEff, roleName = "Designers", access = 1 })).EnsureSuccessStatusCode();
      var row = Assert.Single(await client.GetFromJsonAsync<Acl[]>(acl + idEff, Json));
      // StateName is looked up from state id 5.
      Assert.Equal(("Designers", 1, 0, 0, "Approved"), (row.Name, row.Access, row.IsAdmin, row.Inherited, row.StateName));

      (await client.PostAsJsonAsync("api/ConfigEffectivity/set-type-state-effectivity-access",
         new { typeId = 11, stateId = 5, effTypeId = idEff, roleName = "Designers", access = 0 })).EnsureSuccessStatusCode();
      // Access 0 removes the row instead of storing a zero access.
      Assert.Empty(await client.GetFromJsonAsync<Acl[]>(acl + idEff, Json));
   }
}
