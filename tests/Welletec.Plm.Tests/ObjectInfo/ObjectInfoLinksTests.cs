/*
 * Integration tests of the object-information routes on a small product structure. Make logs in
 * and applies the edit-object metadata plus a few extra rows. It then creates one assembly and two
 * parts through the edit routes, links them with quantities 2, 4 and 3, and returns the ids in a
 * Structure. Every test passes its own tag, so product names and session values differ on the
 * shared fixture database. The Ok helpers check the status, put the response body into the failure
 * message and, in the generic form, read the JSON answer with the Web options.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.EditObject;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.ObjectInfo;

/// <summary>
/// api/ObjectInfo (MainSystem/ObjectInfoSystem) of the program after a login on a structure made through api/v2/EditObject: an
/// assembly A with two parts, A -2-> P1 -4-> P2 and A -3-> P2.
/// </summary>
public sealed class ObjectInfoLinksTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Every extra row uses 'on conflict do nothing', so Make can run this script in each test on
   /// the same database. The attribute with id 3 is the one a later test asks for by stAttrIds=3.
   /// </summary>
   private const string Metadata = EditObjectMetadata.Sql + """
      insert into md_types.type_links (id_parent_type, id_child_type, id_link_type) values (2, 2, 1) on conflict do nothing;
      insert into md_types.attributes (id, name, attr_type) values (3, 'Наименование', 0) on conflict do nothing;
      insert into md_types.state_transitions (id_type, id_state, id_next_state) values (1, 1, 2) on conflict do nothing;
      """;

   /// <summary>
   /// LinkA1 is the id of the A → P1 link; spec info and change variants use it.
   /// </summary>
   private sealed record Structure(HttpClient Client, int A, int P1, int P2, int LinkA1);

   private static async Task<T> Ok<T>(Task<HttpResponseMessage> request)
   {
      var response = await request;
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return await response.Content.ReadFromJsonAsync<T>(Json);
   }

   private static async Task Ok(Task<HttpResponseMessage> request)
   {
      var response = await request;
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
   }

   private async Task<Structure> Make(AppServerFactory factory, string tag)
   {
      var client = await ProgramSession.LoginAsync(db, factory, "objinfo-" + tag);
      db.Execute(Metadata);
      // Maps each new version id to its type and product, because new-link needs both ends by id
      // and by name.
      var names = new Dictionary<int, (string Type, string Product)>();
      async Task<int> New(string type, string product)
      {
         // The product name is passed as the key attribute, and new-object answers with the
         // version id.
         var id = await Ok<int>(client.PostAsJsonAsync("api/v2/EditObject/new-object", new { typeName = type, keyAttribute = product, stateName = "" }));
         names[id] = (type, product);
         return id;
      }
      // Every link is of type Состав, with version "1" on both ends and min and max quantity
      // equal.
      Task<int> Link(int parent, int child, double quantity) => Ok<int>(client.PostAsJsonAsync("api/v2/EditObject/new-link", new
      {
         parentVersionId = parent, parentType = names[parent].Type, parentProduct = names[parent].Product, parentVersion = "1", childVersionId = child,
         childType = names[child].Type, childProduct = names[child].Product, childVersion = "1", linkType = "Состав", minQuantity = quantity,
         maxQuantity = quantity, unitId = "0"
      }));
      // Product names carry the tag; tag "s" gives A-s, P1-s and P2-s.
      int a = await New("Сборка", "A-" + tag), p1 = await New("Деталь", "P1-" + tag), p2 = await New("Деталь", "P2-" + tag);
      var link = await Link(a, p1, 2);
      await Link(p1, p2, 4);
      await Link(a, p2, 3);
      return new Structure(client, a, p1, p2, link);
   }

   /// <summary>
   /// Writes one attribute value on a version by id, with no unit.
   /// </summary>
   private Task SetValue(Structure s, int version, string attr, object value) =>
      Ok(s.Client.PostAsJsonAsync("api/v2/EditObject/up-attr-value-by-id", new { idVersion = version, attrName = attr, attrValue = value, idUnit = "" }));

   /// <summary>
   /// In the first test UsAge is compared with the version id of the row's parent.
   /// </summary>
   private record Linked(string Product, string Assembly, double MaxQuantity, int UsAge);

   private record Parent(int VersionId);

   private record PathRow(int IdVersion, string LinkType, int Level);

   private record AllLinked(int IdVersion, int Used);

   private record Spec(int Id, string SpecInfo, int ErrorCode);

   [Fact]
   public async Task A_structure_is_read_back_as_linked_objects_parents_path_spec_info_and_all_linked_objects()
   {
      using var factory = ProgramSession.Factory(db);
      var s = await Make(factory, "s");
      // With boGroupByProduct the whole tree comes back. P2 appears under A with 3 and under P1
      // with 8, which is P1's own 4 times A's 2 of P1.
      var linked = await s.Client.GetFromJsonAsync<Linked[]>(
         "api/ObjectInfo/get-linked-objects?stTypeName=Сборка&stProductName=A-s&stVersionNumber=1&stLink=Состав&boFullNAU=true&boGroupByProduct=true", Json);
      Assert.Equal(new[] { new Linked("P1-s", "A-s", 2, s.A), new Linked("P2-s", "A-s", 3, s.A), new Linked("P2-s", "P1-s", 8, s.P1) },
         linked.OrderBy(l => l.Product).ThenBy(l => l.MaxQuantity));
      Assert.Equal(3, (await s.Client.GetFromJsonAsync<Linked[]>($"api/v4/ObjectInfo/get-linked-objects-2-mode-3?versionId={s.A}&linkTypeName=Состав", Json)).Length);
      // A sort case gives the part type order 5, and mode 1 reports it as typeOrder on every row,
      // since all of A's children are parts.
      db.Execute("with c as (insert into md_display.sort_cases (using_index) values (0) returning id) insert into md_display.sort_types select id, 'Деталь', 5 from c");
      Assert.All(await s.Client.GetFromJsonAsync<JsonElement[]>($"api/v4/ObjectInfo/get-linked-objects-2-mode-1?versionId={s.A}&linkTypeName=Состав", Json),
         r => Assert.Equal(5, r.GetProperty("typeOrder").GetInt32()));

      // P2 has two parents, A and P1.
      Assert.Equal(new[] { s.A, s.P1 }, (await s.Client.GetFromJsonAsync<Parent[]>($"api/ObjectInfo/get-version-parents?versionId={s.P2}", Json))
         .Select(v => v.VersionId).Order());
      // find-path names P2 by type, product and version, with idVersion 0. Each parent comes back
      // at level 1 over Состав.
      Assert.Equal(new[] { new PathRow(s.A, "Состав", 1), new PathRow(s.P1, "Состав", 1) },
         (await Ok<PathRow[]>(s.Client.PostAsJsonAsync("api/ObjectInfo/find-path",
            new { typeName = "Деталь", productName = "P2-s", versionNumber = "1", idVersion = 0, context = "-" }))).OrderBy(p => p.IdVersion));

      await Ok(s.Client.PostAsJsonAsync("api/v2/EditObject/set-version-spec-info", new { consumer = "cad", versionId = s.P1, specInfo = "Вал" }));
      await Ok(s.Client.PostAsJsonAsync("api/v2/EditObject/set-link-spec-info", new { consumer = "cad", linkId = s.LinkA1, specInfo = "поз. 1" }));
      // An unknown id in the list gets its own row, with null spec info and error code 41, instead
      // of failing the whole call.
      Assert.Equal(new[] { new Spec(s.P1, "Вал", 0), new Spec(999999, null, 41) },
         await s.Client.GetFromJsonAsync<Spec[]>($"api/v2/ObjectInfo/get-spec-info-for-versions?consumer=cad&ids={s.P1}&ids=999999", Json));
      Assert.Equal("поз. 1", Assert.Single(await s.Client.GetFromJsonAsync<Spec[]>($"api/v2/ObjectInfo/get-spec-info-for-links?consumer=cad&ids={s.LinkA1}", Json)).SpecInfo);

      // From A, P1 and P2 are each listed once with Used 0, although P2 is reached twice; from P1,
      // P2 has Used 1.
      Assert.Equal(new[] { new AllLinked(s.P1, 0), new AllLinked(s.P2, 0) },
         await s.Client.GetFromJsonAsync<AllLinked[]>($"api/ObjectInfo/get-all-linked-objects?ids={s.A}", Json));
      Assert.Equal(new AllLinked(s.P2, 1), Assert.Single(await s.Client.GetFromJsonAsync<AllLinked[]>($"api/ObjectInfo/get-all-linked-objects?ids={s.P1}", Json)));
   }

   private record Original(string AttrName, string Value, string OriginalValue);

   private record AttrValue(int IdVersion, string Name, string Value);

   private record Props(int VersionId, string Name);

   [Fact]
   public async Task Attributes_are_read_with_their_original_values_and_for_the_loaded_versions()
   {
      using var factory = ProgramSession.Factory(db);
      var s = await Make(factory, "a");
      // Two writes of the mass leave 2.5 as the original value and 3 as the current one.
      await SetValue(s, s.P1, "Масса", 2.5);
      await SetValue(s, s.P1, "Масса", 3);
      await SetValue(s, s.P1, "Наименование", "Вал");

      Assert.Equal(new Original("Масса", "3", "2.5"),
         Assert.Single(await s.Client.GetFromJsonAsync<Original[]>($"api/ObjectInfo/get-original-attributes?objectIds={s.P1}&attrIds=1&mode=0", Json)));
      // load-ids stores P1 and P2 for this session in mode 1. The next two calls name no ids and
      // read from that loaded set.
      await Ok(s.Client.PostAsJsonAsync("api/ObjectInfo/load-ids", new { ids = $"{s.P1},{s.P2}", mode = 1 }));
      // Only P1 has the mass set, so there is a single row.
      Assert.Equal(new AttrValue(s.P1, "Масса", "3"),
         Assert.Single(await s.Client.GetFromJsonAsync<AttrValue[]>("api/ObjectInfo/get-attributes-values?attributes=1&mode=1", Json)));
      Assert.Equal(new[] { "Масса", "Наименование" },
         (await s.Client.GetFromJsonAsync<AttrValue[]>("api/ObjectInfo/get-exists-attributes?mode=1", Json)).Select(a => a.Name));
      // stAttrIds=3 is the name attribute added by Metadata.
      Assert.Equal(new Props(s.P1, "Вал"), Assert.Single(await s.Client.GetFromJsonAsync<Props[]>($"api/ObjectInfo/get-prop-objects-3?ids={s.P1}&stAttrIds=3", Json)));
   }

   private record Change(int OperationCode, string UserName, string ChangedEntity, string OldValue, string NewValue);

   [Fact]
   public async Task The_change_history_lists_a_versions_changes_of_the_asked_kinds()
   {
      using var factory = ProgramSession.Factory(db);
      var s = await Make(factory, "h");
      await SetValue(s, s.P1, "Масса", 2.5);
      await SetValue(s, s.P1, "Масса", 3);

      // For P1 in category 2, each mass write is one row; the first has a null old value.
      Assert.Equal(new[] { new Change(2, "ivanov", "Масса", null, "2.5"), new Change(2, "ivanov", "Масса", "2.5", "3") },
         await s.Client.GetFromJsonAsync<Change[]>($"api/ObjectInfo/get-object-change-history?id={s.P1}&stCategories=2", Json));
      Assert.Equal(new[] { 1, 5, 5 },
         (await s.Client.GetFromJsonAsync<Change[]>($"api/ObjectInfo/get-object-change-history?id={s.A}&stCategories=1,5", Json)).Select(c => c.OperationCode));
   }

   private record Subject(string Name, int AccessLevel, int Owner, int IsGroup);

   private record StateName(string Name);

   private record Variant(string GroupChangeName, string VariantName, int IdVersion);

   [Fact]
   public async Task The_other_modes_of_a_version_answer_its_rights_states_path_lock_and_change_variants()
   {
      using var factory = ProgramSession.Factory(db);
      var s = await Make(factory, "m");
      // A change group on A with one variant bound to the A → P1 link, which mode 20 reads back.
      db.Execute($"""
         insert into dt_config.change_groups (id, id_version, name) values (70, {s.A}, 'Исполнения');
         insert into dt_config.change_variants (id, id_group, name) values (71, 70, 'Основное');
         insert into dt_config.variant_links (id_variant, id_link) values (71, {s.LinkA1});
         """);
      // The type, product and version are passed as "-", and the version is named by idVersion.
      Task<T[]> Mode<T>(int mode, int version) => s.Client.GetFromJsonAsync<T[]>($"api/ObjectInfo/get-info-about-version?typeName=-&productName=-&versionNumber=-&idVersion={version}&mode={mode}", Json);

      // Mode 8 gives a single rights row, for the logged-in user.
      Assert.Equal(new Subject("ivanov", 3, 1, 0), Assert.Single(await Mode<Subject>(8, s.A)));
      Assert.Empty(await Mode<Subject>(23, s.A));
      Assert.Equal("Утверждено", Assert.Single(await Mode<StateName>(9, s.A)).Name);
      // Mode 10 lists the parents of P2, as get-version-parents did.
      Assert.Equal(new[] { s.A, s.P1 }, (await Mode<Parent>(10, s.P2)).Select(p => p.VersionId).Order());
      Assert.Empty(await Mode<StateName>(12, s.A));
      Assert.Equal(new Variant("Исполнения", "Основное", s.P1), Assert.Single(await Mode<Variant>(20, s.A)));
      // The v4 mode-25 route gives one row where mode 23 above gave none.
      Assert.Single(await s.Client.GetFromJsonAsync<Subject[]>($"api/v4/ObjectInfo/get-info-about-version-mode-25?typeName=-&productName=-&versionNumber=-&idVersion={s.A}", Json));
   }

   private record Problem(int? PdmErrorCode);

   [Fact]
   public async Task An_unknown_version_answers_error_41()
   {
      using var factory = ProgramSession.Factory(db);
      var s = await Make(factory, "e");
      var response = await s.Client.GetAsync("api/ObjectInfo/get-linked-objects?stTypeName=Сборка&stProductName=Нет&stVersionNumber=1&stLink=Состав");
      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      // The error reaches the caller through the problem body's pdmErrorCode; the status alone is
      // 500.
      Assert.Equal(41, (await response.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode);
   }

   private record Attached(int? Id, int? OpenIssuesCount);

   [Fact]
   public async Task A_routes_attached_object_counts_its_notes_in_the_asked_state()
   {
      using var factory = ProgramSession.Factory(db);
      var s = await Make(factory, "n");
      // A route attached to P1, plus three notes on P1: two in state 1 and one in state 0.
      db.Execute($"""
         insert into dt_wf.routes (id, name, id_owner, wf_state, pdm_id) select 95, 'Согласование', id, 1, {s.P1} from md_types.users where name = 'ivanov';
         insert into dt_notes.notes (object_type, id_object, id_user, state) values (1, {s.P1}, 1, 1), (1, {s.P1}, 1, 1), (1, {s.P1}, 1, 0);
         """);
      // OpenIssuesCount is 2, matching the two notes in state 1.
      Assert.Equal(new Attached(s.P1, 2), Assert.Single(await s.Client.GetFromJsonAsync<Attached[]>("api/v3/Routes/95/attached-objects", Json)));
   }
}
