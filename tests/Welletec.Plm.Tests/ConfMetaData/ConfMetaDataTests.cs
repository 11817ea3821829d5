/*
 * Drives the metadata configuration API over HTTP. Each test logs in under its own session name,
 * creates states, attributes, types, links and transitions through POST actions of
 * api/ConfMetaData, then reads them back through the read actions. Answers are bound to the small
 * private records below and compared whole or by a few fields. Refusals are checked as 500 answers
 * whose body carries a title. Some tests write rows straight into the database with db.Execute to
 * give the metadata objects or document links, then watch how renames and deletes react. All tests
 * share one AppServerDatabase fixture, and no two of them use the same names.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.ConfMetaData;

/// <summary>
/// api/ConfMetaData (ConfigServer/ConfMetaDataSystem) of the program after a login: the metadata made there is read
/// through api/ConfMetaData and api/MetaData, whose cache version grows with each change.
/// </summary>
public sealed class ConfMetaDataTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults bind the API's camelCase JSON fields to the PascalCase record members below
   /// without case trouble.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Row of get-types and get-type-type-docs; JSON fields not named here are ignored when binding.
   /// </summary>
   private record TypeRow(int Id, string Name, string State, string Alias);

   /// <summary>
   /// Inherited is 1 for an attribute that comes from a parent type and 0 for one added to the type
   /// itself. Obligatory is 1 only when add-type-attr was sent obligatory = true; it is 0 when that
   /// field is omitted.
   /// </summary>
   private record TypeAttr(int Id, string Name, int Inherited, short Obligatory);

   /// <summary>
   /// Inherited is 1 for a state taken from a parent type and 0 for the type's own state.
   /// </summary>
   private record TypeState(int Id, string Name, int Inherited);

   /// <summary>
   /// IsVersioning follows the versioning flag given to add-type-state, so false reads back as 0.
   /// </summary>
   private record StateType(int Id, int IsVersioning);

   /// <summary>
   /// Record equality lets Assert.Contains match a list entry on both Id and Name at once.
   /// </summary>
   private record Attr(int Id, string Name);

   /// <summary>
   /// Order is the place of a link type in get-links, counted from 1.
   /// </summary>
   private record Link(string Name, int Order);

   private record TypeType(string Parent, string Child);

   /// <summary>
   /// Row of get-state-transitions; only Type is checked.
   /// </summary>
   private record Transition(string Type, string State, string NextState);

   /// <summary>
   /// Body of a refused call. Only Title is searched, and a body without PdmErrorCode binds it as
   /// null.
   /// </summary>
   private record Problem(string Title, int? PdmErrorCode);

   /// <summary>
   /// Sends the body as JSON to the named action and reads the answer as an int, which is the new
   /// row's id for new-* actions. Actions whose result is discarded still have to answer with a
   /// number, or the read throws.
   /// </summary>
   private static async Task<int> Post(HttpClient client, string action, object body)
   {
      var response = await client.PostAsJsonAsync("api/ConfMetaData/" + action, body);
      // The response text is the assertion message, so a failing call shows the server's reason.
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return await response.Content.ReadFromJsonAsync<int>();
   }

   /// <summary>
   /// ConfMetaData refuses a bad request with 500 and a problem body rather than a 4xx. The tests
   /// then search the title for the server's message.
   /// </summary>
   private static async Task<Problem> Fails(HttpResponseMessage response)
   {
      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      return await response.Content.ReadFromJsonAsync<Problem>(Json);
   }

   /// <summary>
   /// HttpClient.DeleteAsync sends no body, so the request is built by hand for delete actions that
   /// take their pair of names as JSON.
   /// </summary>
   private static Task<HttpResponseMessage> Delete(HttpClient client, string action, object body) =>
      client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, "api/ConfMetaData/" + action) { Content = JsonContent.Create(body) });

   [Fact]
   public async Task A_type_made_with_an_attribute_and_a_state_is_read_back_and_seen_by_the_metadata()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cm-job");
      // Baseline cache version, read before any change; the last assertion needs the version after
      // the four writes to be strictly larger.
      var version = await client.GetFromJsonAsync<long>("api/v5/MetaData/cache/version");

      await Post(client, "new-state", new { name = "Проектирование", saveHistory = true });
      var attrId = await Post(client, "new-attribute", new { name = "Масса", type = 2, defValue = "", source = "", method = "", list = "", defAccess = 1, system = 0 });
      // new-type-ex takes a key attribute, alias and description that new-type does not. The state
      // it names is the one made two calls above.
      var typeId = await Post(client, "new-type-ex", new { name = "Деталь", keyAttr = "Обозначение", state = "Проектирование", alias = "Part", description = "" });
      await Post(client, "add-type-attr", new { type = "Деталь", attr = "Масса", obligatory = true, rule = "" });

      // The predicate picks the one row with the id new-type-ex returned among types made by other
      // tests.
      var type = Assert.Single(await client.GetFromJsonAsync<TypeRow[]>("api/ConfMetaData/get-types", Json), t => t.Id == typeId);
      Assert.Equal(("Деталь", "Проектирование", "Part"), (type.Name, type.State, type.Alias));
      var attr = Assert.Single(await client.GetFromJsonAsync<TypeAttr[]>($"api/ConfMetaData/get-type-attrs?typeId={typeId}", Json));
      // Whole-record check: the id new-attribute returned, Inherited 0 because the attribute was
      // added to this type, and Obligatory 1 from obligatory = true.
      Assert.Equal(new TypeAttr(attrId, "Масса", 0, 1), attr);
      Assert.Equal("Проектирование", Assert.Single(await client.GetFromJsonAsync<TypeState[]>($"api/ConfMetaData/get-type-states?typeId={typeId}", Json)).Name);

      // The attribute made through ConfMetaData is also listed by the metadata API.
      Assert.Contains(new Attr(attrId, "Масса"), await client.GetFromJsonAsync<Attr[]>("api/MetaData/get-attribute-list-2?mode=0", Json));
      Assert.True(await client.GetFromJsonAsync<long>("api/v5/MetaData/cache/version") > version);
   }

   [Fact]
   public async Task A_child_type_has_its_parents_attributes_and_states_as_inherited_and_cannot_become_its_parents_parent()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cm-tree");
      var draft = await Post(client, "new-state", new { name = "Черновик" });
      await Post(client, "new-state", new { name = "Утверждён" });
      await Post(client, "new-attribute", new { name = "Материал", type = 0, defValue = "", source = "", method = "", list = "" });
      await Post(client, "new-type", new { name = "Изделие", state = "Черновик" });
      var child = await Post(client, "new-type", new { name = "Болт", parent = "Изделие", state = "Утверждён" });
      // The attribute is added to the parent after the child exists, yet the child lists it below.
      await Post(client, "add-type-attr", new { type = "Изделие", attr = "Материал", rule = "" });

      // The id is zeroed with `with` so only name and flags are compared: Inherited 1 from the
      // parent, Obligatory 0 because no obligatory field was sent.
      Assert.Equal(new TypeAttr(0, "Материал", 1, 0),
         Assert.Single(await client.GetFromJsonAsync<TypeAttr[]>($"api/ConfMetaData/get-type-attrs?typeId={child}", Json)) with { Id = 0 });
      var states = await client.GetFromJsonAsync<TypeState[]>($"api/ConfMetaData/get-type-states?typeId={child}", Json);
      // The parent's state comes first and is marked inherited, followed by the child's own state.
      Assert.Equal([("Черновик", 1), ("Утверждён", 0)], states.Select(s => (s.Name, s.Inherited)));

      // Making Болт the parent of its own parent Изделие would close a loop, so it is refused with
      // a title containing "не может быть потомком".
      var problem = await Fails(await client.PostAsJsonAsync("api/ConfMetaData/add-type-hierarchy", new { parent = "Болт", child = "Изделие" }));
      Assert.Contains("не может быть потомком", problem.Title);
      // Черновик, already inherited by Болт, is now assigned to it directly with versioning off,
      // and get-state-types reports that flag as IsVersioning 0.
      await Post(client, "add-type-state", new { type = "Болт", state = "Черновик", versioning = false });
      // get-state-types is a POST with stateId and isDoc in the body.
      var draftTypes = await (await client.PostAsJsonAsync("api/ConfMetaData/get-state-types", new { stateId = draft, isDoc = false }))
         .Content.ReadFromJsonAsync<StateType[]>(Json);
      Assert.Equal(0, Assert.Single(draftTypes, t => t.Id == child).IsVersioning);
      (await Delete(client, "del-type-hierarchy", new { parent = "Изделие", child = "Болт" })).EnsureSuccessStatusCode();
      // Once the parent link is deleted, the child loses the inherited attribute and has none of
      // its own left.
      Assert.Empty(await client.GetFromJsonAsync<TypeAttr[]>($"api/ConfMetaData/get-type-attrs?typeId={child}", Json));
   }

   [Fact]
   public async Task Renamed_types_and_states_are_renamed_on_the_objects_which_keep_them_from_being_deleted()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cm-objects");
      await Post(client, "new-state", new { name = "В работе" });
      await Post(client, "new-type", new { name = "Сборка", state = "В работе" });
      // The API has no call that makes objects, so a version row naming the type and state is
      // inserted directly.
      db.Execute("insert into dt_objects.versions (type_name, product, version, state) values ('Сборка', 'СБ-1', '1', 'В работе')");

      (await client.PutAsJsonAsync("api/ConfMetaData/update-type", new { name = "Сборка", newName = "Узел", keyAttr = "", icon = "", state = "В работе" })).EnsureSuccessStatusCode();
      (await client.PutAsJsonAsync("api/ConfMetaData/update-state", new { name = "В работе", newName = "Разработка", icon = "" })).EnsureSuccessStatusCode();
      // The PL/pgSQL assert raises unless exactly one row carries both new names, and db.Execute
      // then throws, so both renames must have reached the object row.
      db.Execute("do $$ begin assert (select count(*) from dt_objects.versions where type_name = 'Узел' and state = 'Разработка') = 1; end $$");

      // While the object row uses them, both the type and the state are refused for deletion.
      Assert.Contains("используется объектами", (await Fails(await client.DeleteAsync("api/ConfMetaData/del-type?name=Узел"))).Title);
      Assert.Contains("используется объектами", (await Fails(await client.DeleteAsync("api/ConfMetaData/del-state?name=Разработка"))).Title);
      db.Execute("delete from dt_objects.versions where type_name = 'Узел'");
      // With the object gone, the state is still refused because type Узел uses it. The type must
      // therefore be deleted before the state.
      Assert.Contains("используется типами", (await Fails(await client.DeleteAsync("api/ConfMetaData/del-state?name=Разработка"))).Title);
      (await client.DeleteAsync("api/ConfMetaData/del-type?name=Узел")).EnsureSuccessStatusCode();
      (await client.DeleteAsync("api/ConfMetaData/del-state?name=Разработка")).EnsureSuccessStatusCode();
   }

   [Fact]
   public async Task A_link_type_moves_to_its_place_and_an_unknown_one_or_a_place_out_of_range_is_refused()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cm-links");
      foreach (var name in new[] { "Состав", "Ссылка", "Замена" })
         await Post(client, "new-link", new { name, type = 0, inverseName = name + "-1", icon = "" });
      // Moves go through the v5 PATCH route, with the link type's name in the path and the new
      // place in the body.
      Task<HttpResponseMessage> Move(string name, int order) =>
         client.PatchAsJsonAsync($"api/v5/ConfMetaData/link-types/{name}/order", new { newOrder = order });

      (await Move("Замена", 1)).EnsureSuccessStatusCode();
      // Only the three link types made here are kept, because the shared database may hold others.
      var links = (await client.GetFromJsonAsync<Link[]>("api/ConfMetaData/get-links", Json)).Where(l => l.Name is "Замена" or "Состав" or "Ссылка");
      Assert.Equal(1, links.Single(l => l.Name == "Замена").Order);
      // Moving Замена to place 1 puts it first, and the other two keep their order of creation
      // after it.
      Assert.Equal(["Замена", "Состав", "Ссылка"], links.OrderBy(l => l.Order).Select(l => l.Name));
      // Place 0 is out of range and gets 400, an unknown name gets 404; this route answers with
      // 4xx, not the 500 of the action routes.
      Assert.Equal(HttpStatusCode.BadRequest, (await Move("Ссылка", 0)).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await Move("Нет такой", 1)).StatusCode);
   }

   [Fact]
   public async Task A_link_attribute_splits_the_links_between_types_and_a_link_names_the_documents_it_determines()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cm-docs");
      await Post(client, "new-link", new { name = "Входит", type = 0, inverseName = "Содержит", icon = "" });
      var attrId = await Post(client, "new-attribute", new { name = "Количество", type = 2, defValue = "", source = "", method = "", list = "" });
      foreach (var name in new[] { "Агрегат", "Вал", "Втулка" })
         await Post(client, "new-type", new { name, state = "" });
      // document = true makes Спецификация a document type; it is later joined to the Агрегат–Вал
      // link.
      var doc = await Post(client, "new-type", new { name = "Спецификация", document = true, state = "" });
      // add-type-link returns the id of the parent–child link row, kept to join the document to
      // it.
      var shaft = await Post(client, "add-type-link", new { parent = "Агрегат", child = "Вал", link = "Входит" });
      await Post(client, "add-type-link", new { parent = "Агрегат", child = "Втулка", link = "Входит" });
      await Post(client, "add-link-attr", new { parent = "Агрегат", child = "Вал", link = "Входит", attr = "Количество" });
      // Adding the same attribute to the same parent, child and link a second time is refused.
      await Fails(await client.PostAsJsonAsync("api/ConfMetaData/add-link-attr", new { parent = "Агрегат", child = "Вал", link = "Входит", attr = "Количество" }));

      // Both read actions get the same body: the attribute by id, the link by name, and neither
      // end a document type.
      async Task<TypeType[]> Links(string action) => await (await client.PostAsJsonAsync("api/ConfMetaData/" + action,
         new { attrId, linkName = "Входит", parentIsDoc = false, childIsDoc = false })).Content.ReadFromJsonAsync<TypeType[]>(Json);
      // Only the pair that was given the attribute is listed here, and only the pair without it in
      // the next call.
      Assert.Equal([new TypeType("Агрегат", "Вал")], await Links("get-attr-type-types"));
      Assert.Equal([new TypeType("Агрегат", "Втулка")], await Links("get-not-attr-type-types"));
      // The values list has no column names, so the table's column order decides where the
      // document id and the link id go.
      db.Execute($"insert into md_integration.doc_links values ({doc}, {shaft})");
      Assert.Equal("Спецификация", Assert.Single(await client.GetFromJsonAsync<TypeRow[]>($"api/ConfMetaData/get-type-type-docs?typeTypeId={shaft}", Json)).Name);
   }

   [Fact]
   public async Task A_transition_joins_two_states_of_its_type_and_goes_with_either_of_them()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cm-transitions");
      // The ids of Эскиз and Согласован are kept for the next- and prev-state queries below.
      var draft = await Post(client, "new-state", new { name = "Эскиз" });
      var approved = await Post(client, "new-state", new { name = "Согласован" });
      await Post(client, "new-state", new { name = "Архив" });
      var type = await Post(client, "new-type", new { name = "Схема", state = "Эскиз" });
      // Согласован is assigned to Схема so the transition has both ends on the type; Архив is
      // never assigned to it.
      await Post(client, "add-type-state", new { type = "Схема", state = "Согласован", versioning = true });
      await Post(client, "add-state-state", new { type = "Схема", prevState = "Эскиз", nextState = "Согласован" });

      // Posts the type id and a state id to a transition query and reads the states it returns.
      async Task<TypeState[]> States(string action, int state) => await (await client.PostAsJsonAsync("api/ConfMetaData/" + action,
         new { typeId = type, stateId = state })).Content.ReadFromJsonAsync<TypeState[]>(Json);
      Assert.Equal("Согласован", Assert.Single(await States("get-state-next-states", draft)).Name);
      Assert.Equal("Эскиз", Assert.Single(await States("get-state-prev-states", approved)).Name);
      // A transition to Архив, which Схема does not have, is refused with a title containing "не
      // назначено типу".
      var problem = await Fails(await client.PostAsJsonAsync("api/ConfMetaData/add-state-state", new { type = "Схема", prevState = "Согласован", nextState = "Архив" }));
      Assert.Contains("не назначено типу", problem.Title);

      (await Delete(client, "del-type-state", new { type = "Схема", state = "Согласован" })).EnsureSuccessStatusCode();
      // Taking Согласован away from the type also removes the transition that used it, so no
      // transition of Схема is left.
      Assert.DoesNotContain(await client.GetFromJsonAsync<Transition[]>("api/ConfMetaData/get-state-transitions", Json), t => t.Type == "Схема");
   }
}
