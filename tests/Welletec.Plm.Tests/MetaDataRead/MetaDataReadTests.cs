/*
 * Integration tests that create metadata through the api/ConfMetaData administration routes and
 * then check how the client-facing read routes report it. All tests in the class share one fixture
 * database. Each test builds its own program, logs in with its own session value and uses type,
 * state and link names that no other test uses. The helpers send JSON, fail the test with the
 * response body as the message on a non-success status, and, where an answer is expected, read it
 * back. Each record holds only the fields a route's rows are compared on.
 */
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.MetaDataRead;

/// <summary>
/// The metadata as the client reads it (api/MetaData, MetaDataCustom, VerticalCustom; MainSystem/MetaDataSystem) after the
/// administration (api/ConfMetaData) made it, and the input templates (api/v1/InputTemplates).
/// </summary>
public sealed class MetaDataReadTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// The Web defaults read camelCase property names without regard to case, so the PascalCase
   /// records bind to the routes' JSON.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// A row of the type lists; the first test expects its type with key attribute, default state
   /// name and System 1.
   /// </summary>
   private record TypeRow(int Id, string TypeName, string AttrName, string DefaultState, int System);

   private record Named(int Id, string Name, string InverseName);

   /// <summary>
   /// Direction is 1 on the row where TypeName1 is the link's parent and -1 on the reverse row.
   /// </summary>
   private record LinkEx(string TypeName1, string TypeName2, string LinkType, int Direction);

   private record TypeAttr(string Name, int Obligatory);

   private record TypeLink(string Type, string Name, int Direction);

   private record LinkAttr(string AttributeName, int IsSystem, string StateName);

   private record Template(int Id, string Name, string Mask, int IsActive);

   private record Problem(string Title, int? PdmErrorCode);

   private record Access(string Name, int AccessLevel, int MaxAccessLevel, int Type);

   /// <summary>
   /// The administration routes answer with a bare int, which the tests use as the id of the item
   /// just made. The body is read without the Web options because it is a single number.
   /// </summary>
   private static async Task<int> Post(HttpClient client, string route, object body)
   {
      var response = await client.PostAsJsonAsync(route, body);
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return await response.Content.ReadFromJsonAsync<int>();
   }

   private static Task<int> Conf(HttpClient client, string action, object body) => Post(client, "api/ConfMetaData/" + action, body);

   /// <summary>
   /// GetFromJsonAsync throws on a non-success status, so a failing route fails the test even
   /// without an assertion.
   /// </summary>
   private static Task<T[]> Get<T>(HttpClient client, string route) => client.GetFromJsonAsync<T[]>(route, Json);

   /// <summary>
   /// For routes whose answer is not read: any HTTP method, a JSON body, and only the status is
   /// checked.
   /// </summary>
   private static async Task Send(HttpClient client, HttpMethod method, string route, object body)
   {
      var response = await client.SendAsync(new HttpRequestMessage(method, route) { Content = JsonContent.Create(body) });
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
   }

   [Fact]
   public async Task Types_states_and_link_types_made_by_the_administration_are_listed()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "mdr-lists");
      // Items are made in dependency order: the type names the key attribute and state made before
      // it, and the type link names both types and the link.
      var state = await Conf(client, "new-state", new { name = "Эскизный" });
      await Conf(client, "new-attribute", new { name = "Шифр", type = 0, defValue = "", source = "", method = "", list = "", system = 1 });
      var type = await Conf(client, "new-type", new { name = "Комплекс", keyAttr = "Шифр", state = "Эскизный" });
      await Conf(client, "new-type", new { name = "Блок", state = "" });
      var link = await Conf(client, "new-link", new { name = "Включает", type = 0, inverseName = "Входит в", icon = "" });
      await Conf(client, "add-type-link", new { parent = "Комплекс", child = "Блок", link = "Включает" });

      // Assert.Single with a predicate also proves that the type appears exactly once in the list.
      Assert.Equal(new TypeRow(type, "Комплекс", "Шифр", "Эскизный", 1),
         Assert.Single(await Get<TypeRow>(client, "api/MetaData/get-type-list"), t => t.Id == type));
      Assert.Contains(await Get<TypeRow>(client, "api/v2/VerticalCustom/types"), t => t.Id == type);
      Assert.Equal("Комплекс", (await client.GetFromJsonAsync<TypeRow>($"api/MetaDataCustom/types/{type}", Json)).TypeName);
      Assert.Contains(await Get<Named>(client, "api/MetaData/get-state-list"), s => s.Id == state && s.Name == "Эскизный");
      Assert.Contains(new Named(link, "Включает", "Входит в"), await Get<Named>(client, "api/MetaData/get-link-list"));
      // One link between the two types gives two rows: the child toward the parent with -1 and the
      // parent toward the child with 1. Ordering by TypeName1 is what makes the pair comparable.
      Assert.Equal([new LinkEx("Блок", "Комплекс", "Включает", -1), new LinkEx("Комплекс", "Блок", "Включает", 1)],
         (await Get<LinkEx>(client, "api/MetaData/get-link-list-ex")).Where(l => l.LinkType == "Включает").OrderBy(l => l.TypeName1));
   }

   [Fact]
   public async Task A_type_tells_its_inherited_attributes_states_and_links_and_an_attribute_its_settings()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "mdr-info");
      await Conf(client, "new-state", new { name = "Разработан" });
      await Conf(client, "new-attribute", new { name = "Вес", type = 2, defValue = "1", source = "", method = "", list = "" });
      await Conf(client, "new-type", new { name = "Агрегат-и", state = "Разработан" });
      // The pump type inherits from the aggregate type, and every check below asks about the pump
      // only, so what it reports comes from its parent.
      await Conf(client, "new-type", new { name = "Насос", parent = "Агрегат-и", state = "" });
      await Conf(client, "add-type-attr", new { type = "Агрегат-и", attr = "Вес", obligatory = true, rule = "" });
      await Conf(client, "new-link", new { name = "Приводит", type = 1, inverseName = "Приводится", icon = "" });
      await Conf(client, "add-type-link", new { parent = "Агрегат-и", child = "Насос", link = "Приводит" });

      // Mode 12 lists attributes: the weight attribute was added to the parent with obligatory =
      // true and shows up on the child with Obligatory 1.
      Assert.Equal([new TypeAttr("Вес", 1)], await Get<TypeAttr>(client, "api/MetaData/get-info-about-type-mode-12?typeName=Насос"));
      // Mode 2 lists states: the child was made with an empty state and still reports the parent's
      // state.
      Assert.Equal(["Разработан"], (await Get<Named>(client, "api/MetaData/get-info-about-type-mode-2?typeName=Насос")).Select(s => s.Name));
      // The one parent → child link appears twice for the child: inherited as the parent side with
      // direction 1, and as its own child side with direction -1. The order of the two rows is
      // part of the check.
      Assert.Equal([new TypeLink("Насос", "Приводит", 1), new TypeLink("Агрегат-и", "Приводит", -1)],
         await Get<TypeLink>(client, "api/MetaData/get-info-about-type-mode-11?typeName=Насос"));
      // Read as raw JSON because only name and defaultValue are compared; the v5 row has other
      // fields too.
      var attr = Assert.Single(await client.GetFromJsonAsync<JsonElement[]>("api/v5/MetaData/get-info-about-attribute-mode-1?name=Вес", Json));
      Assert.Equal(("Вес", "1"), (attr.GetProperty("name").GetString(), attr.GetProperty("defaultValue").GetString()));
   }

   [Fact]
   public async Task The_attributes_of_a_link_between_two_types_are_split_by_the_mode()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "mdr-link-attrs");
      await Conf(client, "new-state", new { name = "Принят" });
      await Conf(client, "new-type", new { name = "Рама", state = "Принят" });
      await Conf(client, "new-type", new { name = "Опора", state = "" });
      await Conf(client, "new-link", new { name = "Крепит", type = 0, inverseName = "Крепится", icon = "" });
      await Conf(client, "add-type-link", new { parent = "Рама", child = "Опора", link = "Крепит" });
      // The two attributes differ only in system = 1, which is what modes 1 and 2 split on.
      await Conf(client, "new-attribute", new { name = "Позиция", type = 1, defValue = "", source = "", method = "", list = "" });
      await Conf(client, "new-attribute", new { name = "Служебный номер", type = 1, defValue = "", source = "", method = "", list = "", system = 1 });
      foreach (var attr in new[] { "Позиция", "Служебный номер" })
         await Conf(client, "add-link-attr", new { parent = "Рама", child = "Опора", link = "Крепит", attr });

      // Asks the v5 route for the frame → support link's attributes for a given mode and child
      // type.
      Task<LinkAttr[]> Attrs(int mode, string child = "Опора") =>
         Get<LinkAttr>(client, $"api/v5/MetaData/get-link-attr-for-types-2-mode-{mode}?parentType=Рама&childType={child}&linkType=Крепит");
      // Mode 0 lists both attributes, mode 1 the non-system one and mode 2 the system one, each
      // with a null StateName. Mode 3 puts the parent type's default state on every row. An
      // unknown child type yields an empty list, not an error.
      Assert.Equal(["Позиция", "Служебный номер"], (await Attrs(0)).Select(a => a.AttributeName));
      Assert.Equal([new LinkAttr("Позиция", 0, null)], await Attrs(1));
      Assert.Equal([new LinkAttr("Служебный номер", 1, null)], await Attrs(2));
      Assert.All(await Attrs(3), a => Assert.Equal("Принят", a.StateName));
      Assert.Empty(await Attrs(0, "Нет такого"));
      // The custom route names the link in its path as parent:child:link.
      Assert.Equal(["Позиция", "Служебный номер"],
         (await Get<Named>(client, "api/MetaDataCustom/types-links/Рама:Опора:Крепит/attributes")).Select(a => a.Name));
   }

   [Fact]
   public async Task The_overrides_of_a_types_and_a_links_attribute_are_read_and_the_overridden_measure_with_its_units_name()
   {
      // A loopback listener on port 0 gets a free port number for the connection string of the
      // custom server options for this database. The test never accepts connections on it.
      using var mdm = new TcpListener(IPAddress.Loopback, 0);
      mdm.Start();
      using var factory = ProgramSession.Factory(db, s => s.Configure<CustomPolynomServerOptions>(o => o.PolynomConfigurationList.Add(
         new CustomPolynomServerOptions.PolynomConfiguration { LoodsmanDatabaseName = db.Name, PolynomConnectionString = $"Server=127.0.0.1:{((IPEndPoint)mdm.LocalEndpoint).Port}" })));
      var client = await ProgramSession.LoginAsync(db, factory, "mdr-overrides");
      await Conf(client, "new-attribute", new { name = "Толщина", type = 2, defValue = "5", source = "", method = "", list = "" });
      await Conf(client, "new-type", new { name = "Лист", state = "" });
      await Conf(client, "new-type", new { name = "Пакет", state = "" });
      await Conf(client, "new-link", new { name = "Собран из", type = 0, inverseName = "Собирает", icon = "" });
      // The type-link id returned here is what the link-attribute override refers to.
      var typeLink = await Conf(client, "add-type-link", new { parent = "Пакет", child = "Лист", link = "Собран из" });
      await Conf(client, "add-type-attr", new { type = "Лист", attr = "Толщина", rule = "" });
      await Conf(client, "add-link-attr", new { parent = "Пакет", child = "Лист", link = "Собран из", attr = "Толщина" });
      // The attribute's own default is 5; the type override makes it 2, and the type-link override
      // makes it 7 with onlyListItems set.
      await Send(client, HttpMethod.Post, "api/v4/ConfMetaData/override-type-attribute", new { typeName = "Лист", attributeName = "Толщина", defaultValue = "2", list = "" });
      await Send(client, HttpMethod.Post, "api/v4/ConfMetaData/override-type-type-link-attr",
         new { typeTypeLinkId = typeLink, attributeName = "Толщина", defaultValue = "7", list = "", onlyListItems = true });
      // Two fixed GUIDs name the measure and its unit. The measure is registered, bound to the
      // attribute on the type as its default measure, and given the unit as its default unit.
      const string length = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0001", millimetre = "8b6f0a3e-0c1d-4a41-9d5e-0a2f6c1e0102";
      await Send(client, HttpMethod.Post, "api/Measure/add-measure", new { guid = length, display = "Длина" });
      await Send(client, HttpMethod.Post, "api/v4/ConfMetaData/override-type-attribute-measurement",
         new { typeName = "Лист", attributeName = "Толщина", measureGuid = length, measureIsDefault = true });
      await Send(client, HttpMethod.Put, $"api/v5/Measure/types/Лист/attributes/Толщина/measures/{length}/default-unit", new { unitGuid = millimetre });

      // Mode 12 now gives the overridden default 2 with isOverride 1.
      var attr = Assert.Single(await Get<JsonElement>(client, "api/v5/MetaData/get-info-about-type-mode-12?typeName=Лист"));
      Assert.Equal(("2", 1), (attr.GetProperty("default").GetString(), attr.GetProperty("isOverride").GetInt32()));
      // The link row carries its own override: default 7, onlyListItems 1, isOverride 1.
      var linkAttr = Assert.Single(await Get<JsonElement>(client, "api/v5/MetaData/get-link-attr-for-types-2-mode-0?parentType=Пакет&childType=Лист&linkType=Собран из"));
      Assert.Equal(("7", 1, 1), (linkAttr.GetProperty("attributeDefaultValue").GetString(), linkAttr.GetProperty("onlyListItems").GetInt32(),
         linkAttr.GetProperty("isOverride").GetInt32()));
      // Mode 3 of the attribute route reports the bound measure as default, together with its
      // default unit's name and designation.
      var measure = Assert.Single(await Get<JsonElement>(client, "api/v5/MetaData/get-info-about-attribute-mode-3?name=Толщина"));
      Assert.Equal((true, "Миллиметр", "мм"), (measure.GetProperty("isDefaultMeasure").GetBoolean(), measure.GetProperty("defaultUnitName").GetString(),
         measure.GetProperty("defaultUnitDesignation").GetString()));
   }

   [Fact]
   public async Task A_roles_rights_on_a_parent_types_state_are_the_access_to_its_child_type_there()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "mdr-access");
      var state = await Conf(client, "new-state", new { name = "Утверждён" });
      var other = await Conf(client, "new-state", new { name = "Аннулирован" });
      await Conf(client, "new-type", new { name = "Изделие-д", state = "Утверждён" });
      var child = await Conf(client, "new-type", new { name = "Деталь-д", parent = "Изделие-д", state = "" });
      // The role is a plain row in md_types.groups; it is referred to below by name.
      db.Execute("insert into md_types.groups (name, fullname) values ('Технологи', 'Бюро')");
      // Rights are set for the parent type only. defLevel and maxLevel come back as AccessLevel
      // and MaxAccessLevel.
      await Send(client, HttpMethod.Post, "api/ConfMetaData/set-role-type-state-access",
         new { typeName = "Изделие-д", stateName = "Утверждён", groupName = "Технологи", defLevel = 1, maxLevel = 2, canCreate = true });

      // Asked for the child type in the parent's state, the route returns the parent's rights row.
      Assert.Contains(new Access("Технологи", 1, 2, 3), await Get<Access>(client, $"api/MetaData/get-type-state-access-2?idType={child}&idState={state}"));
      // In a state with no rights set, the list is empty.
      Assert.Empty(await Get<Access>(client, $"api/MetaData/get-type-state-access-2?idType={child}&idState={other}"));
   }

   [Fact]
   public async Task The_current_base_answers_each_mode_its_callers_ask_for()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "mdr-base");
      // Seeds by SQL a database property, a user set owned by the test user, a group holding that
      // user and a report template, for the modes that read them.
      db.Execute("""
         insert into md_types.db_properties (group_id, name, value) values (0, 'Организация', 'Завод') on conflict do nothing;
         insert into dt_usersets.sets (id_owner, name) select id, 'Избранное' from md_types.users where name = 'ivanov';
         insert into md_types.groups (name) values ('Конструкторы');
         insert into md_types.group_users (id_group, id_user) select g.id, u.id from md_types.groups g, md_types.users u
            where g.name = 'Конструкторы' and u.name = 'ivanov';
         insert into md_reports.report_templates (name, file_path) values ('Ведомость', 'templates');
         """);
      var parent = await Conf(client, "new-type", new { name = "Машина", state = "" });
      var child = await Conf(client, "new-type", new { name = "Станок", parent = "Машина", state = "" });

      async Task<JsonElement[]> Mode(int mode) =>
         await client.GetFromJsonAsync<JsonElement[]>($"api/MetaData/get-info-about-current-base?mode={mode}", Json);
      string Text(JsonElement row, string name) => row.GetProperty(name).ToString();
      // These modes are only called. GetFromJsonAsync throws on a failing status, so each of them
      // must still answer with success.
      foreach (var mode in new[] { 2, 7, 8, 9, 10, 11 })
         await Mode(mode);
      Assert.Contains(await Mode(1), r => Text(r, "paramName") == "Организация" && Text(r, "paramValue") == "Завод");
      Assert.Equal("Избранное", Text(Assert.Single(await Mode(3)), "userSet"));
      Assert.Contains(await Mode(4), r => Text(r, "name") == "Конструкторы");
      Assert.Contains(await Mode(5), r => Text(r, "name") == "ivanov");
      Assert.Contains(await Mode(6), r => Text(r, "typeName") == "Станок");
      Assert.Contains(await Mode(12), r => Text(r, "name") == "Ведомость" && Text(r, "path") == "templates");
      Assert.Contains(await Mode(51), r => Text(r, "userName") == "ivanov" && Text(r, "groupName") == "Конструкторы");
      // Mode 61 pairs each type with its parent. Text uses JsonElement.ToString, so the ids are
      // compared as strings.
      Assert.Contains(await Mode(61), r => Text(r, "idType") == $"{child}" && Text(r, "idParentType") == $"{parent}");
   }

   [Fact]
   public async Task Input_templates_are_made_bound_listed_and_deleted()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "mdr-templates");
      var attr = await Conf(client, "new-attribute", new { name = "Код ОКП", type = 0, defValue = "", source = "", method = "", list = "" });
      // new-template returns the template id, and add-attr-template binds the template to the
      // attribute with isActive true.
      var id = await Post(client, "api/v1/InputTemplates/new-template", new { name = "Шесть цифр", mask = "000000", description = "" });
      await Post(client, "api/v1/InputTemplates/add-attr-template", new { attrId = attr, templateId = id, isActive = true });

      Assert.Contains(await Get<Template>(client, "api/MetaData/get-input-templates"), t => t.Id == id && t.Mask == "000000");
      // Through the MetaData route, the binding comes back with IsActive as 1.
      Assert.Equal([new Template(id, "Шесть цифр", "000000", 1)], await Get<Template>(client, $"api/MetaData/get-attr-templates?attrId={attr}"));
      // HttpClient.DeleteAsync takes no body, so the DELETE with a JSON id is built as an
      // HttpRequestMessage.
      var delete = new HttpRequestMessage(HttpMethod.Delete, "api/v1/InputTemplates/del-template") { Content = JsonContent.Create(new { id }) };
      (await client.SendAsync(delete)).EnsureSuccessStatusCode();
      // Once the template is deleted, the attribute lists no templates, so the binding goes with
      // it.
      Assert.Empty(await Get<Template>(client, $"api/v1/InputTemplates/get-attr-templates?attrId={attr}"));
   }

   [Fact]
   public async Task An_unknown_type_answers_the_error_its_caller_expects()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "mdr-unknown");
      // The MetaData route answers an unknown type with 500 and pdmErrorCode 60 in the problem
      // body.
      var response = await client.GetAsync("api/MetaData/get-info-about-type-mode-12?typeName=Несуществующий");
      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      Assert.Equal(60, (await response.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode);
      // The custom route answers 404 for an unknown type id, and the measure list for unknown link
      // types is simply empty.
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("api/MetaDataCustom/types/987654/attributes")).StatusCode);
      Assert.Empty(await Get<JsonElement>(client, "api/MetaData/get-measure-list-for-link?parentType=Нет&childType=Нет&linkType=Нет"));
   }
}
