/*
 * Holds the shared metadata SQL of the edit tests and checks object editing at two levels. Over
 * HTTP after a login, the tests create objects, values and links and read them back through
 * ObjectInfo. In-process, calls on IEditObjectContract run as a chosen user through the workflow
 * fixture. Those calls check per-row answers of batch methods, the rights of a reading and an
 * editing user, versions and copies, and renaming, moving and deleting links. Their stored results
 * are also read by SQL over a separate connection.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.InsertObjects;
using Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateAttributeValues;
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.EditObject;

/// <summary>
/// Every insert ends in 'on conflict do nothing', so each test and constructor can run the script
/// against the same database.
/// </summary>
internal static class EditObjectMetadata
{
   /// <summary> An assembly type (1) whose parts (2) link to it by "Состав", a document type (3) without versions, two states. </summary>
   public const string Sql = """
      insert into md_types.types (id, name, no_versions) values (1, 'Сборка', 0), (2, 'Деталь', 0), (3, 'Справка', 1) on conflict do nothing;
      insert into md_types.states (id, name) values (1, 'В работе'), (2, 'Утверждено') on conflict do nothing;
      insert into md_types.type_states (id_type, id_state, is_default) values (1, 1, 1), (2, 1, 1) on conflict do nothing;
      insert into md_types.link_types (id, name) values (1, 'Состав') on conflict do nothing;
      insert into md_types.type_links (id_parent_type, id_child_type, id_link_type) values (1, 2, 1) on conflict do nothing;
      insert into md_types.attributes (id, name, attr_type) values (1, 'Масса', 2), (2, 'Материал', 0) on conflict do nothing;
      """;
}

/// <summary> api/v2/EditObject (MainSystem/EditObjectSystem) of the program after a login, read back through api/ObjectInfo. </summary>
public sealed class EditObjectRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Linked(int IdVersion, int IdLink, double MaxQuantity);

   private record AttrValue(int IdVersion, string Name, string Value);

   [Fact]
   public async Task An_object_made_with_an_attribute_and_a_link_is_read_back()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "editobj-rest");
      db.Execute(EditObjectMetadata.Sql);

      async Task<int> NewObject(string type, string product)
      {
         var response = await client.PostAsJsonAsync("api/v2/EditObject/new-object", new { typeName = type, keyAttribute = product, stateName = "" });
         Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
         return await response.Content.ReadFromJsonAsync<int>();
      }
      var assembly = await NewObject("Сборка", "СБ-1");
      var part = await NewObject("Деталь", "Вал");
      // The unit is '0' here. Other tests pass an empty unit, which is accepted too.
      var value = await client.PostAsJsonAsync("api/v2/EditObject/up-attr-value-by-id", new { idVersion = part, attrName = "Масса", attrValue = 2.5, idUnit = "0" });
      Assert.True(value.IsSuccessStatusCode, await value.Content.ReadAsStringAsync());
      var link = await client.PostAsJsonAsync("api/v2/EditObject/new-link", new
      {
         parentVersionId = assembly, parentType = "Сборка", parentProduct = "СБ-1", parentVersion = "1", childVersionId = part, childType = "Деталь",
         childProduct = "Вал", childVersion = "1", linkType = "Состав", minQuantity = 1, maxQuantity = 4, unitId = "0"
      });
      Assert.True(link.IsSuccessStatusCode, await link.Content.ReadAsStringAsync());
      var linkId = await link.Content.ReadFromJsonAsync<int>();

      var linked = Assert.Single(await client.GetFromJsonAsync<Linked[]>($"api/ObjectInfo/get-linked-fast?idVersion={assembly}&linkType=Состав&inverse=false", Json));
      // The link read from the assembly carries the part, the id returned by new-link and the
      // maximum quantity 4 that was sent.
      Assert.Equal(new Linked(part, linkId, 4), linked);
      // The value 2.5 is sent as a number and read back as the text '2.5'.
      Assert.Equal(new AttrValue(part, "Масса", "2.5"), Assert.Single(await client.GetFromJsonAsync<AttrValue[]>($"api/ObjectInfo/get-attributes-values-2?ids={part}&attrIds=1", Json)));
   }

   private record Inserted(bool IsSuccess, string ErrorMessage, string ProductName, string VersionNumber, int VersionId, int LinkId);

   [Fact]
   public async Task Objects_inserted_below_a_parent_in_one_batch_answer_each_row()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "editobj-insert");
      db.Execute(EditObjectMetadata.Sql);
      var parent = await (await client.PostAsJsonAsync("api/v2/EditObject/new-object", new { typeName = "Сборка", keyAttribute = "СБ-7", stateName = "" }))
         .Content.ReadFromJsonAsync<int>();

      // Every row hangs below the same parent through 'Состав'; the second row names a type that
      // does not exist.
      object Row(string type, string product) => new { typeName = type, productName = product, stateName = "В работе", linkType = "Состав", parentId = parent, maxQuantity = 2.0, unitGuid = "шт" };
      var response = await client.PostAsJsonAsync("api/v3/EditObject/insert-objects", new[] { Row("Деталь", "Ось"), Row("Нет", "Ось") });
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      var rows = await response.Content.ReadFromJsonAsync<Inserted[]>(Json);
      // The new part's product is the given name and its version starts at 1. The failing row
      // carries its code as a message prefix instead.
      Assert.Equal((true, "Ось", "1"), (rows[0].IsSuccess, rows[0].ProductName, rows[0].VersionNumber));
      Assert.NotEqual(0, rows[0].LinkId);
      Assert.False(rows[1].IsSuccess);
      Assert.StartsWith("Ошибка 26:", rows[1].ErrorMessage);
      // Only the first row made a link, so exactly one child is found under the parent.
      var linked = Assert.Single(await client.GetFromJsonAsync<Linked[]>($"api/ObjectInfo/get-linked-fast?idVersion={parent}&linkType=Состав&inverse=false", Json));
      Assert.Equal(new Linked(rows[0].VersionId, rows[0].LinkId, 2), linked);
   }
}

/// <summary> The rules of MainSystem/EditObjectSystem through the program's IEditObjectContract: ivanov (1) edits, petrov (2) reads, admin (3). </summary>
public sealed class EditObjectSystemTests : IClassFixture<WorkflowSystemsFixture>
{
   private readonly WorkflowSystemsFixture _program;

   public EditObjectSystemTests(WorkflowSystemsFixture program)
   {
      _program = program;
      // xUnit builds a new instance for each test while the fixture database is shared, so these
      // inserts rely on their conflict clauses.
      program.Database.Execute("insert into md_types.users (id, name, is_admin) values (1, 'ivanov', 0), (2, 'petrov', 0), (3, 'admin', 1) on conflict do nothing");
      program.Database.Execute(EditObjectMetadata.Sql);
   }

   /// <summary>
   /// The contract is resolved from the provider the fixture hands over for the given user id, so
   /// each call runs as that user.
   /// </summary>
   private T Call<T>(int user, Func<IEditObjectContract, T> call) => _program.Call(user, sp => call(sp.GetRequiredService<IEditObjectContract>()));

   /// <summary>
   /// Reads column 0 of every row as a string, so each query must yield one text column.
   /// </summary>
   private List<string> Query(string sql)
   {
      var cs = new Npgsql.NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = _program.Database.Name };
      using var connection = new Npgsql.NpgsqlConnection(cs.ConnectionString);
      connection.Open();
      using var reader = new Npgsql.NpgsqlCommand(sql, connection).ExecuteReader();
      var rows = new List<string>();
      while (reader.Read())
         rows.Add(reader.GetString(0));
      return rows;
   }

   private static int Code(Action call) => Assert.Throws<PdmException>(call).ErrorCode;

   [Fact]
   public void A_batch_answers_each_row_and_writes_those_that_pass()
   {
      Call(1, system =>
      {
         // Each row gives type, product, state and a flag. Answers come back one per row, in
         // order.
         var created = system.NewObject2([
            new object[] { "Сборка", "СБ-10", "", false }, new object[] { "Нет", "Х", "", false }, new object[] { "Деталь", "", "", false },
            new object[] { "Деталь", "Д-10", "Нет", false }, new object[] { "Деталь", "Д-10", "Утверждено", false }, new object[] { "Деталь", "Д-10", "", false }
         ]).ReadToEnumerable<NewObject2Dao>().ToList();
         // Expected per row: created; unknown type; empty product; unknown state; created with an
         // explicit state; a product the fifth row already made.
         Assert.Equal(new[] { 0, 26, 42, 8000, 0, 52 }, created.Select(r => r.ErrorCode));
         int top = created[0].NewId, part = created[4].NewId;
         Assert.Equal(("СБ-10", "1"), (created[0].NewProduct, created[0].NewVersion));

         // Link rows: a valid link; the reverse direction, which the type rules do not allow; a
         // minimum above the maximum; an unknown link type; a missing child version.
         var links = system.AddLinks([
            new object[] { top, part, "Состав", 1.0, 2.0, null }, new object[] { part, top, "Состав", 1.0, 1.0, null },
            new object[] { top, part, "Состав", 3.0, 1.0, null }, new object[] { top, part, "Нет", 1.0, 1.0, null }, new object[] { top, 999999, "Состав", 1.0, 1.0, null }
         ]).ReadToEnumerable<AddLinksDao>().ToList();
         Assert.Equal(new[] { 0, 24, 360, 8000, 41 }, links.Select(r => r.ErrorCode));
         Assert.NotNull(links[0].LinkId);

         var values = system.AddAttrValues([new object[] { part, "Масса", 3.5, null }, new object[] { part, "Нет", 1, null }])
            .ReadToEnumerable<AddAttrValuesDao>().ToList();
         // A passing attribute row leaves ErrorCode null, while object and link rows answer 0.
         Assert.Equal(new int?[] { null, 361 }, values.Select(r => r.ErrorCode));
         return 0;
      });
   }

   [Fact]
   public void Writing_takes_write_access_and_deleting_full_access()
   {
      var id = Call(1, system => (int)system.NewObject("Деталь", "", "Д-20", 0));
      // User 2 gets privileges 1 on the version created by user 1. With these, user 2 can change
      // neither the value nor the state.
      _program.Database.Execute($"insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) values ({id}, 0, 2, 1)");
      Call(2, system =>
      {
         Assert.Equal(22, Code(() => system.UpAttrValueById(id, "Масса", 1, null, false)));
         Assert.Equal(22, Code(() => system.UpdateStateOnObjectById(id, "Утверждено")));
         // A missing version fails with its own code, for this user as for any other.
         Assert.Equal(41, Code(() => system.KillVersionById(999999)));
         return 0;
      });
      Call(1, system =>
      {
         system.UpdateStateOnObjectById(id, "Утверждено");
         Assert.Equal(8000, Code(() => system.UpdateStateOnObjectById(id, "Нет")));
         // Deleting the version answers no failed rows, and a later kill of the same id finds
         // nothing.
         Assert.Empty(system.KillVersions(id.ToString(), 0).ReadToEnumerable<KillVersionsOutputDto>());
         Assert.Equal(41, Code(() => system.KillVersionById(id)));
         return 0;
      });
   }

   [Fact]
   public void A_new_version_and_a_copy_take_the_values_files_children_and_rights_asked()
   {
      Call(1, system =>
      {
         var top = (int)system.NewObject("Сборка", "", "СБ-30", 0);
         var part = (int)system.NewObject("Деталь", "", "Д-30", 0);
         system.NewLink(top, null, null, null, part, null, null, null, 1, 1, null, "Состав");
         system.UpAttrValueById(top, "Материал", "Сталь", null, false);
         _program.Database.Execute($"insert into dt_objects.files (id_version, name, path, content) values ({top}, 'a.txt', 'docs\\', 'A')");

         // The new version gets state 'Утверждено', and its file copy list turns a.txt into b.txt.
         // The out dictionary is keyed by the new version's id.
         var next = system.CreateVersion(top, 0, "Утверждено", NewVersionOptions.Default,
            [new FileCopyInfo { OriginalFilePath = new FilePath(@"docs\", "a.txt"), NewFilePath = new FilePath(@"docs\", "b.txt") }], true, out var created, out _);
         Assert.Equal(new[] { next }, created.Keys);
         // IgnoreChildrenLinks leaves the copy without the part's link. A second copy under the
         // same product name fails.
         var copy = system.CreateCopy(top, "СБ-31", null, CreateCopyOptions.IgnoreChildrenLinks, [], true, out _, out _);
         Assert.Equal(52, Code(() => system.CreateCopy(top, "СБ-31", null, CreateCopyOptions.Default, [], true, out _, out _)));
         return (next, copy);
      });
      // Each row is version:state:child link count:file names:value, ordered by id. The expected
      // order is the original, its new version, then the copy.
      var rows = Query("""
         select v.version || ':' || v.state || ':' || (select count(*) from dt_objects.links l where l.parent_id = v.id) || ':'
                || coalesce((select string_agg(f.name, ',') from dt_objects.files f where f.id_version = v.id), '') || ':'
                || (select a.value from dt_objects.attr_values a where a.id_version = v.id)
         from dt_objects.versions v where v.product in ('СБ-30', 'СБ-31') order by v.id
         """);
      Assert.Equal(new[] { "1:В работе:1:a.txt:Сталь", "2:Утверждено:1:b.txt:Сталь", "1:В работе:0:a.txt:Сталь" }, rows);
      Call(1, system =>
      {
         var note = (int)system.NewObject("Справка", "", "С-1", 0);
         // The document type has no_versions set, so asking it for a new version fails.
         Assert.Equal(59, Code(() => system.CreateVersion(note, 0, null, NewVersionOptions.Default, [], true, out _, out _)));
         return 0;
      });
   }

   [Fact]
   public void Links_and_objects_are_renamed_moved_and_deleted()
   {
      Call(1, system =>
      {
         var top = (int)system.NewObject("Сборка", "", "СБ-40", 0);
         var part = (int)system.NewObject("Деталь", "", "Д-40", 0);
         // With zero ids, the link is found by type, product and version of both ends.
         var link = system.NewLink(0, "Сборка", "СБ-40", "1", 0, "Деталь", "Д-40", "1", 1, 2, null, "Состав");
         system.UpLinkAttrValue("", "", "", "", "", "", link, "Масса", 5, null, false, "");
         // UpLink by names returns the same link id. Called by id with minimum 5 above maximum 3,
         // it fails.
         Assert.Equal(link, (int)system.UpLink("Сборка", "СБ-40", "1", "Деталь", "Д-40", "1", 0, 2, 3, null, false, "Состав"));
         Assert.Equal(360, Code(() => system.UpLink("", "", "", "", "", "", link, 5, 3, null, false, "Состав")));
         var top2 = system.CreateVersion(top, 0, null, NewVersionOptions.IgnoreChildrenLinks, [], true, out _, out _);
         // The new version is made without children links, so the existing link can move to it and
         // keeps its id.
         Assert.Equal(link, system.MoveLinkToVersion(link, top2));
         Assert.Equal("СБ-41", system.UpObject("Сборка", "СБ-40", "СБ-41"));
         // UpObject renamed both versions, and number 1 is taken by the first one, so renumbering
         // the second to 1 fails.
         Assert.Equal(52, Code(() => system.UpdateVersionNumber(top2, "1")));
         system.SetLinkSpecInfo("cad", link, [1, 2]);
         // The first delete succeeds. The second answers its own code, and setting the link's
         // order then throws with a message that the link does not exist.
         Assert.Equal(0, Assert.Single(system.DelLinks([link]).ReadToEnumerable<DelLinksOutputDto>()).ErrorCode);
         Assert.Equal(45, Assert.Single(system.DelLinks([link]).ReadToEnumerable<DelLinksOutputDto>()).ErrorCode);
         Assert.Contains("не существует", Assert.ThrowsAny<Exception>(() => system.SetLinkOrder(link, 1)).Message);
         return 0;
      });
      Assert.Equal(new[] { "СБ-41:1", "СБ-41:2" }, Query("select product || ':' || version from dt_objects.versions where product like 'СБ-4%' order by id"));
   }
}
