/*
 * Runs the object search two ways against a test database. ObjectSearchApiTests logs in over HTTP
 * and calls the search endpoints. ObjectSearchRulesTests takes IObjectSearchContract from the
 * program's services as user 1. Each test first inserts its own types, versions and version
 * rights, then asserts the exact version ids in the order they come back. Seeded versions with no
 * rights row for the searching user are expected to stay out of the results, which is why some
 * rows never appear.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ObjectSearch;

/// <summary> Objects found through the program after a login, by a search scheme (type and name mask) and by text. </summary>
public sealed class ObjectSearchApiTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   [Fact]
   public async Task AnObjectIsFoundByTypeAndNamePattern()
   {
      using var factory = ProgramSession.Factory(db);
      // The login takes a fresh GUID string, so the argument differs on each run.
      var client = await ProgramSession.LoginAsync(db, factory, Guid.NewGuid().ToString());
      // ivanov's id is looked up rather than written in, since this test inserts no users. Rights
      // go to 10, 11 and 13 only, so 12 stays hidden.
      db.Execute("""
         insert into md_types.types (id, name) values (1, 'Сборка'), (2, 'Деталь');
         insert into dt_objects.versions (id, type_name, product, version) values
            (10, 'Сборка', 'Д-10', '1'), (11, 'Деталь', 'Д-1', '1'), (12, 'Деталь', 'Д-2', '1'), (13, 'Деталь', 'Вал', '1');
         insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges)
            select v, 0, (select id from md_types.users where name = 'ivanov'), 2 from unnest(array[10, 11, 13]) v;
         """);

      // The scheme keeps type Деталь with products matching Д-*, which gives 11 and 12. Version 12
      // has no rights, so a single row is expected.
      var found = await client.PostAsJsonAsync("api/v4/ObjectSearch/find-objects-in-context-2", new
      {
         context = "", parameter = 0,
         schemeSearch = "<FIND><FilterStep><ObjName mask=\"Д-*\"/><TypeList><Type name=\"Деталь\"/></TypeList></FilterStep></FIND>"
      });
      var simple = await client.PostAsJsonAsync("api/v4/ObjectSearch/find-by-simple-search", new { searchText = "д-1", searchVariant = 2, attributes = Array.Empty<string>(), context = Array.Empty<int>(), types = Array.Empty<string>() });

      // accessLevel 2 matches the privileges value given in the rights insert.
      Assert.Equal(new[] { (11, 2, "Д-1") }, (await found.Content.ReadFromJsonAsync<JsonElement>()).EnumerateArray()
         .Select(v => (v.GetProperty("idVersion").GetInt32(), v.GetProperty("accessLevel").GetInt32(), v.GetProperty("product").GetString())));
      // Д-10 and Д-1 both contain the text. Д-2 is version 12 and drops out because it has no
      // rights.
      Assert.Equal(new[] { 11, 10 }, (await simple.Content.ReadFromJsonAsync<JsonElement>()).EnumerateArray().Select(v => v.GetProperty("id").GetInt32()));
      Assert.Equal(13, (await client.GetFromJsonAsync<JsonElement>("api/Search/find-objects-simple?searchText=ВАЛ&options=6&attributes=Обозначение")).EnumerateArray().Single().GetProperty("id").GetInt32());
      // The endpoint answers the id as plain text, hence the string comparison.
      Assert.Equal("13", await client.GetStringAsync("api/ObjectInfo/get-version-id?typeName=Деталь&productName=Вал&versionNumber=1"));
   }
}

/// <summary>
/// The search's rules, through the program's IObjectSearchContract as ivanov (1) sees the versions (rights on 10-13, none on
/// 14): patterns, text variants in products and attribute values, and the steps of a search scheme.
/// </summary>
public sealed class ObjectSearchRulesTests : IDisposable
{
   /// <summary>
   /// The fixture is created per test instance, so the constructor's inserts run for each test and
   /// Dispose releases it afterwards.
   /// </summary>
   private readonly WorkflowSystemsFixture _program = new();

   /// <summary>
   /// ivanov (1) owns 10 and 11. petrov (2), the only member of Конструкторы, owns 12 to 14. Rights
   /// cover 10 to 13 only. Links run 10 to 11 and 11 to 13 as Состав, and 10 to 12 as Документация.
   /// </summary>
   public ObjectSearchRulesTests() => _program.Database.Execute("""
      insert into md_types.users (id, name) values (1, 'ivanov'), (2, 'petrov');
      insert into md_types.groups (id, name) values (1, 'Конструкторы');
      insert into md_types.group_users (id_group, id_user) values (1, 2);
      insert into md_types.types (id, name) values (1, 'Сборка'), (2, 'Деталь');
      insert into md_types.states (id, name) values (1, 'В работе'), (2, 'Утверждено');
      insert into md_types.link_types (id, name) values (1, 'Состав'), (2, 'Документация');
      insert into md_types.attributes (id, name) values (1, 'Масса'), (2, 'Обозначение');
      insert into dt_objects.versions (id, type_name, product, version, state, owner_id) values
         (10, 'Сборка', 'СБ-1', '1', 'В работе', 1), (11, 'Деталь', 'Д-1', '1', 'В работе', 1), (12, 'Деталь', 'Д-1', '2', 'Утверждено', 2),
         (13, 'Деталь', 'Вал-3', '1', 'В работе', 2), (14, 'Деталь', 'Д-2', '1', 'В работе', 2);
      insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) select v, 0, 1, 2 from generate_series(10, 13) v;
      insert into dt_objects.links (id, parent_id, child_id, id_link_type) values (100, 10, 11, 1), (101, 11, 13, 1), (102, 10, 12, 2);
      insert into dt_objects.attr_values (id_version, id_attr, value) values (11, 1, '5'), (12, 1, '7'), (13, 2, 'ВАЛ.001');
      """);

   public void Dispose() => _program.Dispose();

   /// <summary>
   /// Runs a contract call as user 1 and reads every table result through the
   /// find-objects-in-context-2 output DTO, keeping only IdVersion in the returned order.
   /// </summary>
   private int[] Call(Func<IObjectSearchContract, TableResult> call) =>
      _program.Call(1, sp => call(sp.GetRequiredService<IObjectSearchContract>()).ReadToEnumerable<V4_FindObjectsInContext2OutputDto>()
         .Select(v => v.IdVersion).ToArray());

   /// <summary>
   /// Wraps the steps in root and a closing &lt;/FIND&gt;. Passing a different root puts attributes
   /// such as findLastVersion on the scheme.
   /// </summary>
   private int[] Scheme(string steps, string root = "<FIND>") => Call(s => s.FindObjectsInContext2("", root + steps + "</FIND>", 0));

   [Fact]
   public void PatternsAndTextVariantsFindTheVersionsTheUserSees()
   {
      // Д-? matches one character after Д-, so 11 and 12 qualify. The state leaves only 11, and 14
      // has no rights.
      Assert.Equal(new[] { 11 }, Call(s => s.FindObjects("Деталь", "Д-?", "", "В работе", "", "", "")));
      Assert.Equal(new[] { 12 }, Call(s => s.FindObjects("*", "*", "2", "", null, null, null)));
      // An attribute condition with an empty type and product is expected to fail with error code
      // 9000.
      Assert.Equal(9000, Assert.Throws<PdmException>(() => Call(s => s.FindObjects("", "", "", "", "Масса=5", "", ""))).ErrorCode);

      // Lower-case д- still finds the Д- products, so case is ignored here. Version 14 is not
      // visible.
      Assert.Equal(new[] { 11, 12 }, Call(s => s.FindObjectsSimple("д-", 0, null, null, null)));
      Assert.Equal(new[] { 11, 12 }, Call(s => s.FindObjectsSimple("Д-1", 4 + 1, null, null, null)));
      Assert.Equal(new[] { 13 }, Call(s => s.FindObjectsSimple("вал.", 2, ["Обозначение"], null, null)));
      Assert.Equal(new[] { 13 }, Call(s => s.FindObjectsSimple("*.00?", 6, ["Обозначение", "Масса"], null, null)));
      // Both СБ-1 and Д-1 contain 1, but the type list keeps only the assembly.
      Assert.Equal(new[] { 10 }, Call(s => s.FindObjectsSimple("1", 0, null, null, ["Сборка"])));
      // Empty text with a context list returns the visible ids from that list. 14 drops out, and
      // 13 comes before 11.
      Assert.Equal(new[] { 13, 11 }, Call(s => s.FindObjectsSimple("", 0, null, [11, 13, 14], null)));
   }

   [Fact]
   public void TheStepsOfASchemeFilterAndFollowLinks()
   {
      // Д-1 has versions 11 (number 1) and 12 (number 2), and findLastVersion keeps only 12.
      Assert.Equal(new[] { 12 }, Scheme("<FilterStep><ObjName mask=\"Д-1\"/></FilterStep>", "<FIND findLastVersion=\"true\">"));
      // The group resolves to its member petrov, who owns 12 to 14. Version 14 is invisible.
      Assert.Equal(new[] { 13, 12 }, Scheme("<FilterStep><Owner name=\"Конструкторы\"/></FilterStep>"));
      // Expected to hold every visible version, in this order.
      Assert.Equal(new[] { 13, 11, 12, 10 }, Scheme("<FilterStep><CreatedDate startDate=\"STARTOFYEAR\" endDate=\"ENDOFYEAR\"/></FilterStep>"));
      Assert.Empty(Scheme("<FilterStep><ChangedDate endDate=\"2000-01-01\"/></FilterStep>"));
      // 10 and 13 carry no Масса value and 12 is Утверждено, which leaves 11.
      Assert.Equal(new[] { 11 }, Scheme("<FilterStep><StateList><State name=\"В работе\"/></StateList><AttrList><Attribute AttrName=\"Масса\"/></AttrList></FilterStep>"));
      // 13 sits two Состав links below СБ-1 (through 11), so the down step goes past one level.
      // The nested filter drops 11, which has no Обозначение.
      Assert.Equal(new[] { 13 }, Scheme("<FilterStep><ObjName mask=\"СБ-1\"/><LinksStep direction=\"down\"><LinkList><LinkType name=\"Состав\"/></LinkList>" +
         "<FilterStep><AttrList><Attribute AttrName=\"Обозначение\" AttrValue=\"ВАЛ*\"/></AttrList></FilterStep></LinksStep></FilterStep>"));
      // Without recursion only the direct children of 10 remain, over both link types: 11 and 12.
      Assert.Equal(new[] { 11, 12 }, Scheme("<FilterStep><ObjName mask=\"СБ-1\"/></FilterStep><LinksStep recursive=\"false\"/>"));
      // Going up from 13 reaches 11, then 10 through 11.
      Assert.Equal(new[] { 11, 10 }, Scheme("<FilterStep><GUID type=\"0\" value=\"13\"/></FilterStep><LinksStep direction=\"up\"/>"));
      Assert.Equal(9000, Assert.Throws<PdmException>(() => Scheme("<FilterStep/><ResultStep AllResult=\"union\"/>")).ErrorCode);
   }
}
