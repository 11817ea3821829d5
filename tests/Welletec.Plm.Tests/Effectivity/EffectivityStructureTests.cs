/*
 * Tests the structure side of the effectivity API against one seeded assembly per test. Ids are
 * offset by a base n (1000, 2000, 3000) so the tests don't collide in the shared database fixture.
 * Assembly seeds the rows and logs in. SerialRanges and SerialRule build link effectivities and
 * rules through Post. Each test then reads structures, occurrences, abs links, dynamic trees or
 * rule checks and compares them with records. Fails asserts a server error and hands back the
 * error code from its problem body.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Effectivity;

/// <summary>
/// api/Effectivity of the program over an assembly whose links carry serial-number effectivities: its structure, occurrences
/// and abs links, the dynamic tree a rule selects and the rule check (MainSystem/EffectivitySystem.Structures.cs).
/// </summary>
public sealed class EffectivityStructureTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Structure(int StructuredId, int StructuredTypeId, int IsBaseStructured);

   private record Occurrence(int OccurrenceId, string Product);

   /// <summary>
   /// HasAllAttrs is 1 once every attribute of the type has a value: 1 for link 1011 after its
   /// range is set, 0 for the abs link effectivity that got none.
   /// </summary>
   private record OccurrenceEff(int EffId, string EffName, int VersionID, int HasAllAttrs);

   private record EffValue(string AttrName, string AttrValue);

   private record AttrValue(string Name, string Value);

   private record AbsOccurrence(int AbsOccurrenceId, int StructureId, string Path);

   /// <summary>
   /// FixedVersionId is 0 unless an abs link is fixed in the fixed context passed to the tree. In
   /// that case it holds the fixed version, 2002 in the tree test.
   /// </summary>
   private record TreeRow(int LinkId, int VersionId, int FixedVersionId);

   /// <summary>
   /// With includeRootRow the first row is the root itself, with LinkId and ParentId 0 and ChildId
   /// the root version.
   /// </summary>
   private record FullTreeRow(int LinkId, int ParentId, int ChildId);

   private record Checked(int VersionId);

   /// <summary>
   /// Only PdmErrorCode is read, by Fails. It is nullable because a problem body may carry none.
   /// </summary>
   private record Problem(string Title, int? PdmErrorCode);

   /// <summary> The assembly n+1 with the links n+11 to the part n+2 (its versions n+2 and n+3) and n+12 to the part n+4; the
   /// effectivity type "Serial" (id n) with the integer attribute "Serial number". </summary>
   private async Task<HttpClient> Assembly(int n, string session)
   {
      // Every test inserts the same two attribute names, so that insert tolerates rows already
      // present. eff_type_attrs binds type n to the "Serial number" row by name, not by id n. For
      // n = 1000: assembly 1001, part B versions 1002 and 1003, part C 1004, link 1011 from 1001
      // to 1002 and link 1012 from 1001 to 1004.
      db.Execute($"insert into md_types.attributes (id, name, attr_type) values ({n}, 'Serial number', 1), ({n + 1}, 'Position', 0) on conflict do nothing;" +
         $"insert into md_effectivity.eff_types (id, name) values ({n}, 'Serial {n}');" +
         $"insert into md_effectivity.eff_type_attrs select {n}, id from md_types.attributes where name = 'Serial number';" +
         $"insert into dt_objects.versions (id, type_name, product, version) values ({n + 1}, 'Assembly', 'A-{n}', '1'), " +
         $"({n + 2}, 'Part', 'B-{n}', '1'), ({n + 3}, 'Part', 'B-{n}', '2'), ({n + 4}, 'Part', 'C-{n}', '1');" +
         $"insert into dt_objects.links (id, parent_id, child_id) values ({n + 11}, {n + 1}, {n + 2}), ({n + 12}, {n + 1}, {n + 4})");
      var client = await ProgramSession.LoginAsync(db, ProgramSession.Factory(db), session);
      // Grants admin to that user row after login and before any effectivity call is made.
      db.Execute("update md_types.users set is_admin = 1 where name = 'ivanov'");
      return client;
   }

   /// <summary>
   /// Fails the test with the response body as its message when the status is not a success. The
   /// body is parsed as an int, or 0 is returned when it is empty, so the same helper serves
   /// actions that return an id and actions that return nothing.
   /// </summary>
   private static async Task<int> Post(HttpClient client, string action, object body)
   {
      var response = await client.PostAsJsonAsync("api/Effectivity/" + action, body);
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      var text = await response.Content.ReadAsStringAsync();
      return text.Length > 0 ? int.Parse(text) : 0;
   }

   /// <summary>
   /// Expects status 500 and a problem JSON body, and returns its pdmErrorCode for the caller to
   /// compare.
   /// </summary>
   private static async Task<int?> Fails(Task<HttpResponseMessage> call)
   {
      var response = await call;
      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      return (await response.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode;
   }

   /// <summary> Link effectivities "Serial" of each version of the part B and of C (n+4). </summary>
   private static async Task SerialRanges(HttpClient client, int n, params (int Link, int Version, string Range)[] ranges)
   {
      // Each tuple adds one link effectivity of type n for that link and version, then sets its
      // "Serial number" to the range string, for example (2011, 2002, "1-10").
      foreach (var (link, version, range) in ranges)
      {
         var eff = await Post(client, "add-link-effectivity", new { linkId = link, effectivityTypeId = n, versionId = version });
         await Post(client, "set-link-effectivity-attribute-value", new { linkEffectivityId = eff, attributeName = "Serial number", attributeValue = range });
      }
   }

   /// <summary> A rule of one component: the serial number, a quick-change parameter. </summary>
   private static async Task<int> SerialRule(HttpClient client, string name, string serial, bool quick)
   {
      // singleVersion 0 with a single component. paramType 1 matches the integer attribute_type
      // used for "Serial number" in Assembly.
      var rule = await Post(client, "new-eff-rule", new { name, singleVersion = 0 });
      var component = await Post(client, "add-rule-component", new { ruleId = rule });
      await Post(client, "set-rule-component-param-value",
         new { ruleComponentId = component, paramType = 1, paramName = "Serial number", paramValue = serial, isAnyValue = false, isQuickChange = quick });
      return rule;
   }

   [Fact]
   public async Task An_assemblys_structure_is_read_with_its_occurrences_abs_links_their_effectivities_and_values()
   {
      var client = await Assembly(1000, "eff-structure");
      // Only link 1011 gets an effectivity, for version 1002 with range 1-10. Link 1012 stays
      // without one.
      await SerialRanges(client, 1000, (1011, 1002, "1-10"));

      var structure = Assert.Single(await client.GetFromJsonAsync<Structure[]>("api/Effectivity/get-version-structures?versionId=1001", Json));
      // The assembly has one structure: itself, type 0, marked as base.
      Assert.Equal(new Structure(1001, 0, 1), structure);
      // Occurrences of structure type 0 are the assembly's links, 1011 to part B and 1012 to part
      // C, in that order.
      Assert.Equal([new Occurrence(1011, "B-1000"), new Occurrence(1012, "C-1000")],
         await client.GetFromJsonAsync<Occurrence[]>("api/Effectivity/get-version-structure?versionId=1001&structureTypeId=0", Json));
      var eff = Assert.Single(await client.GetFromJsonAsync<OccurrenceEff[]>("api/Effectivity/get-occurrence-eff?occurrenceId=1011", Json));
      Assert.Equal(("Serial 1000", 1002, 1), (eff.EffName, eff.VersionID, eff.HasAllAttrs));
      Assert.Equal(new EffValue("Serial number", "1-10"),
         Assert.Single(await client.GetFromJsonAsync<EffValue[]>("api/Effectivity/get-occurrence-eff-attr-values?occurrenceId=1011&versionId=1002", Json)));

      var abs = await Post(client, "add-abs-link", new { path = new[] { 1011 } });
      // Posting the same path again returns the same id, so add-abs-link yields one abs link per
      // path.
      Assert.Equal(abs, await Post(client, "add-abs-link", new { path = new[] { 1011 } }));
      await Post(client, "set-abs-link-attribute-value", new { absLinkId = abs, attributeName = "Position", attributeValue = "7", unitId = "" });
      await Post(client, "add-abs-link-effectivity", new { absLinkId = abs, effectivityTypeId = 1000, versionId = 1002 });
      // The abs occurrence lies under structure 1001, and its path is the link ids as a string,
      // "1011".
      Assert.Equal(new AbsOccurrence(abs, 1001, "1011"),
         Assert.Single(await client.GetFromJsonAsync<AbsOccurrence[]>("api/Effectivity/get-abs-occurrences?occurrenceId=1011", Json)));
      Assert.Equal(new AttrValue("Position", "7"),
         Assert.Single(await client.GetFromJsonAsync<AttrValue[]>($"api/Effectivity/get-abs-link-attribute-values?absLinkId={abs}", Json)));
      Assert.Equal(0, Assert.Single(await client.GetFromJsonAsync<OccurrenceEff[]>($"api/Effectivity/get-abs-occurrence-eff?absOccurrenceId={abs}", Json)).HasAllAttrs);

      // An unseeded structure type id fails with the asserted error code.
      Assert.Equal(8000, await Fails(client.GetAsync("api/Effectivity/get-version-structure?versionId=1001&structureTypeId=5")));
      // An empty path is rejected with its own asserted code.
      Assert.Equal(70118, await Fails(client.PostAsJsonAsync("api/Effectivity/add-abs-link", new { path = Array.Empty<int>() })));
   }

   [Fact]
   public async Task The_dynamic_tree_of_a_serial_keeps_the_links_in_effect_and_an_abs_link_fixed_in_a_context_keeps_its_version()
   {
      var client = await Assembly(2000, "eff-tree");
      // Link 2011 holds version 2002 for serials 1-10 and version 2003 for 11-20. Link 2012 holds
      // part C's 2004 for 5-8 only.
      await SerialRanges(client, 2000, (2011, 2002, "1-10"), (2011, 2003, "11-20"), (2012, 2004, "5-8"));
      // The rule's own value is "0", but it is quick-change, so each tree call below overrides it
      // with its quickParameterValues.
      var rule = await SerialRule(client, "Serial 2000", "0", quick: true);

      // fixedContextId 0 means no fixed context. onlyPassedVersions keeps just the rows whose
      // version passes the rule.
      async Task<TreeRow[]> Tree(string serial, int context = 0)
      {
         var response = await client.PostAsJsonAsync("api/v4/Effectivity/get-dynamic-tree", new
         {
            versionId = 2001, ruleId = rule, finalProductId = 0, path = Array.Empty<int>(), fixedContextId = context,
            quickParameterValues = new[] { new { type = 1, name = "Serial number", value = serial, isAnyValue = false } }, onlyPassedVersions = true,
         });
         Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
         return await response.Content.ReadFromJsonAsync<TreeRow[]>(Json);
      }

      // Serial 2 lies in 1-10 but not in 5-8, so only link 2011 shows, with version 2002.
      Assert.Equal([new TreeRow(2011, 2002, 0)], await Tree("2"));
      Assert.Equal([new TreeRow(2011, 2003, 0)], await Tree("12"));
      // Serial 6 lies in both 1-10 and 5-8, so both links show.
      Assert.Equal([new TreeRow(2011, 2002, 0), new TreeRow(2012, 2004, 0)], await Tree("6"));
      var full = await client.PostAsJsonAsync("api/v4/Effectivity/get-dynamic-full-tree", new
      {
         versionId = 2001, ruleId = rule, includeRootRow = true, onlyPassedVersions = true,
         quickParameterValues = new[] { new { type = 1, name = "Serial number", value = "12", isAnyValue = false } },
      });
      // For serial 12, link 2011 resolves to 2003, and link 2012 (5-8) drops out after the root
      // row.
      Assert.Equal([new FullTreeRow(0, 0, 2001), new FullTreeRow(2011, 2001, 2003)], await full.Content.ReadFromJsonAsync<FullTreeRow[]>(Json));
      // Configuration id 5 is not seeded, and the call fails with the asserted code.
      Assert.Equal(366, await Fails(client.PostAsJsonAsync("api/v4/Effectivity/get-dynamic-full-tree/by-configuration", new { versionId = 2001, versionConfId = 5 })));

      var context = await Post(client, "set-temp-fixed-context", new { versionId = 2001, effRuleId = rule, finalProductId = 0 });
      var abs = await Post(client, "add-abs-link", new { path = new[] { 2011 } });
      await Post(client, "fix-abs-link", new { fixedContextId = context, absLinkId = abs, versionId = 2002 });
      Assert.Equal([new TreeRow(2011, 2002, 2002)], await Tree("12", context));
      await Post(client, "unfix-abs-link", new { fixedContextId = context, absLinkId = abs });
      // Unfixing restores the rule's own choice, 2003, and FixedVersionId goes back to 0.
      Assert.Equal([new TreeRow(2011, 2003, 0)], await Tree("12", context));
   }

   [Fact]
   public async Task The_rule_check_passes_a_version_in_effect_only_and_judges_it_at_its_place_under_a_root_version()
   {
      var client = await Assembly(3000, "eff-check");
      // These are version effectivities on the two B versions, not link effectivities: 3002 holds
      // 1-10 and 3003 holds 11-20.
      foreach (var (version, range) in new[] { (3002, "1-10"), (3003, "11-20") })
      {
         var eff = await Post(client, "add-version-eff", new { versionId = version, effTypeId = 3000 });
         await Post(client, "set-version-eff-attr-value", new { versionEffId = eff, attrName = "Serial number", attrValue = range });
      }
      // Version 3002 also gets 20-30, but only at its place under link 3011 of the assembly 3001.
      await SerialRanges(client, 3000, (3011, 3002, "20-30"));
      var rule = await SerialRule(client, "Serial 3000", "15", quick: false);

      // The product pattern B-3* covers both B versions. Quick parameter values go as positional
      // arrays, each with type, name, value and any-value flag, and always carry serial 25.
      async Task<int[]> Check(int rule, int root)
      {
         var response = await client.PostAsJsonAsync("api/Effectivity/check-object-by-eff-rule-with-root-version", new
         {
            typeName = "Part", product = "B-3*", ruleId = rule, contextVersionId = 0, rootVersionId = root,
            quickParamValues = new[] { new object[] { 1, "Serial number", "25", false } },
         });
         Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
         return [.. (await response.Content.ReadFromJsonAsync<Checked[]>(Json)).Select(c => c.VersionId)];
      }

      // The non-quick rule keeps its own 15 and ignores the quick 25. Only 3003 (11-20) holds 15,
      // with or without the root version.
      Assert.Equal(new[] { 3003 }, await Check(rule, 0));
      Assert.Equal(new[] { 3003 }, await Check(rule, 3001));
      var quickRule = await SerialRule(client, "Serial 3000 quick", "15", quick: true);
      // The quick rule takes 25. Under root 3001, version 3002 passes through its link range
      // 20-30, while 3003's 11-20 misses.
      Assert.Equal(new[] { 3002 }, await Check(quickRule, 3001));
      // Without a root only the version ranges 1-10 and 11-20 count, and neither holds 25.
      Assert.Empty(await Check(quickRule, 0));
   }
}
