/*
 * Drives the configuration metadata API through an HttpClient logged in per test by
 * ProgramSession, against one AppServerDatabase that xUnit shares across all tests of the class.
 * Each test builds states, types, attributes and roles through the API. It adds through db.Execute
 * what it does not create that way, such as groups, proxies, use cases, versions and direct
 * rights, then reads the results back through the same or other endpoints. Distinct login keys,
 * names and fixed group ids keep the tests apart in the shared database. Fails expects the server
 * to answer 500 and returns the problem title.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.ConfMetaData;

/// <summary>
/// api/ConfMetaData's sign roles, markers, document codes, tools, qualifications, overrides and rights of roles, made
/// by ivanov (no administrator) and read back, and what other systems read of them: the access level of an object
/// (api/v4/ObjectInfo) and the sign roles the digital signature allows (api/v2/DigitalSignature).
/// </summary>
public sealed class ConfMetaDataRightsTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults give camelCase names and case-insensitive matching, so records such as Named
   /// bind to the server's id and name properties.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Named(int Id, string Name);

   private record Problem(string Title);

   /// <summary>
   /// Asserts a success status and puts the response body into the failure message. When T is
   /// object it returns default without reading the body, for endpoints whose answer is ignored. A
   /// null body sends the request with no content.
   /// </summary>
   private static async Task<T> Send<T>(HttpClient client, HttpMethod method, string path, object body = null)
   {
      var response = await client.SendAsync(new HttpRequestMessage(method, path) { Content = body == null ? null : JsonContent.Create(body) });
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return typeof(T) == typeof(object) ? default : await response.Content.ReadFromJsonAsync<T>(Json);
   }

   /// <summary>
   /// The create actions answer with the new row's id, which later calls pass on as typeId, roleId
   /// or transitionId.
   /// </summary>
   private static Task<int> Post(HttpClient client, string action, object body) => Send<int>(client, HttpMethod.Post, "api/ConfMetaData/" + action, body);

   /// <summary>
   /// Unlike Send, a failing status surfaces here as the exception GetFromJsonAsync throws, not as
   /// an assertion carrying the body.
   /// </summary>
   private static Task<T> Get<T>(HttpClient client, string path) => client.GetFromJsonAsync<T>(path, Json);

   /// <summary>
   /// The API reports refused input as status 500 with a problem body, and callers match a fragment
   /// of its title.
   /// </summary>
   private static async Task<string> Fails(HttpClient client, HttpMethod method, string path, object body)
   {
      var response = await client.SendAsync(new HttpRequestMessage(method, path) { Content = JsonContent.Create(body) });
      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      return (await response.Content.ReadFromJsonAsync<Problem>(Json)).Title;
   }

   /// <summary> A role (user group) of ivanov. </summary>
   private void Group(int id, string name) =>
      db.Execute($"insert into md_types.groups (id, name) values ({id}, '{name}'); " +
                 $"insert into md_types.group_users select {id}, id from md_types.users where name = 'ivanov'");

   /// <summary>
   /// Builds a type with two states and a transition, a sign role with isSingle 1, and a group
   /// holding the test user. It then links the role to the group and makes it obligatory for the
   /// transition. The four reads check that the link shows from both the role and the group, and
   /// that the obligation shows both for the transition and for the type owning it.
   /// </summary>
   [Fact]
   public async Task A_sign_role_is_made_put_in_a_group_made_obligatory_for_a_transition_and_listed()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-sign");
      await Post(client, "new-state", new { name = "Подготовка" });
      await Post(client, "new-state", new { name = "Подписан" });
      var type = await Post(client, "new-type", new { name = "Акт", state = "Подготовка" });
      await Post(client, "add-type-state", new { type = "Акт", state = "Подписан", versioning = true });
      var transition = await Post(client, "add-state-state", new { type = "Акт", prevState = "Подготовка", nextState = "Подписан" });
      var role = await Post(client, "create-sign-role", new { roleName = "Проверил", icon = "", isSingle = 1 });
      Group(801, "Контролёры");

      await Post(client, "add-sign-role-for-group", new { groupId = 801, roleId = role });
      await Send<object>(client, HttpMethod.Post, "api/ConfMetaData/add-obligate-state-trans-sign-role", new { transId = transition, signRole = "Проверил" });
      Assert.Equal("Контролёры", Assert.Single(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-sign-role-groups?roleId={role}")).GetProperty("groupName").GetString());
      Assert.Equal("Проверил", Assert.Single(await Get<JsonElement[]>(client, "api/ConfMetaData/get-sign-roles-for-group?groupId=801")).GetProperty("role").GetString());
      Assert.Equal("Проверил", Assert.Single(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-obligate-state-trans-sign-roles?transStateId={transition}")).GetProperty("signRoleName").GetString());
      Assert.Equal("Проверил", Assert.Single(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-obligate-type-sign-roles?typeId={type}")).GetProperty("signRoleName").GetString());

      // After the rename the role is found by id among all roles, because other tests in the
      // shared database add roles of their own.
      await Send<int>(client, HttpMethod.Put, "api/ConfMetaData/rename-sign-role", new { roleId = role, newRoleName = "Согласовал" });
      var listed = Assert.Single(await Get<JsonElement[]>(client, "api/ConfMetaData/get-sign-roles"), r => r.GetProperty("roleId").GetInt32() == role);
      Assert.Equal(("Согласовал", 1), (listed.GetProperty("role").GetString(), listed.GetProperty("isSingle").GetInt32()));
      // The delete response is not asserted; the empty list below shows that deleting the role
      // also removed its obligation on the type.
      await client.DeleteAsync($"api/ConfMetaData/delete-sign-role?roleId={role}");
      Assert.Empty(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-obligate-type-sign-roles?typeId={type}"));
   }

   /// <summary>
   /// Creates one state added with allowedSignRoles 2, and one group with two sign roles of the
   /// test user. Allowed asks the digital signature API which of the user's roles may sign the
   /// given type in state Выдан.
   /// </summary>
   [Fact]
   public async Task The_digital_signature_offers_a_user_the_sign_roles_of_his_groups_that_the_state_of_a_type_allows()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-allowed");
      await Post(client, "new-state", new { name = "Выдан" });
      var type = await Post(client, "new-type", new { name = "Извещение", state = "" });
      await Post(client, "add-type-state", new { type = "Извещение", state = "Выдан", versioning = true, allowedSignRoles = 2 });
      Group(802, "Нормоконтроль");
      foreach (var name in new[] { "Нормоконтролёр", "Утвердил" })
         await Post(client, "add-sign-role-for-group", new { groupId = 802, roleId = await Post(client, "create-sign-role", new { roleName = name, icon = "" }) });
      async Task<string[]> Allowed(string type) => (await Get<JsonElement[]>(client, $"api/v2/DigitalSignature/users/ivanov/allowed-sign-roles?typeName={type}&stateName=Выдан"))
         .Select(r => r.GetProperty("name").GetString()).ToArray();

      // Before any role is allowed for the state, the API returns a single entry with a null name.
      Assert.Equal([null], await Allowed("Извещение"));
      await Send<object>(client, HttpMethod.Post, "api/ConfMetaData/add-allowed-type-state-sign-role", new { typeName = "Извещение", stateName = "Выдан", signRole = "Утвердил" });
      // Once Утвердил is allowed, only it is offered for this type. A type name with no such
      // setting (Другой) still gets both roles of the user's group.
      Assert.Equal(["Утвердил"], await Allowed("Извещение"));
      Assert.Equal(["Нормоконтролёр", "Утвердил"], await Allowed("Другой"));
      // The list endpoint takes ids, so the state id is read from the type's only state.
      var state = Assert.Single(await Get<Named[]>(client, $"api/ConfMetaData/get-type-states?typeId={type}")).Id;
      var list = await Send<JsonElement[]>(client, HttpMethod.Post, "api/ConfMetaData/get-allowed-type-state-sign-roles-list", new { typeId = type, stateId = state });
      Assert.Equal("Утвердил", Assert.Single(list).GetProperty("signRoleName").GetString());
   }

   /// <summary>
   /// The marker is set on the type, with elementId as the type id and elementType 2, plus a value
   /// and byte content. The returned id is that of the marker-element relation, which the update,
   /// content and delete calls take.
   /// </summary>
   [Fact]
   public async Task A_marker_set_on_an_element_is_read_back_changed_and_taken_off_and_an_unknown_element_is_refused()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-markers");
      var type = await Post(client, "new-type", new { name = "Вал", state = "" });
      await Post(client, "new-marker", new { name = "Код ОКП", type = 1, defaultValue = "", list = "", alias = "okp", description = "" });
      var mark = await Post(client, "add-marker-for-element", new { markerName = "Код ОКП", elementId = type, elementType = 2, markerValue = "41", markerContent = new byte[] { 1, 2 } });

      Assert.Contains(await Get<JsonElement[]>(client, "api/ConfMetaData/get-markers"), m => m.GetProperty("alias").GetString() == "okp");
      // The answer is an object whose types array lists the elements carrying the marker.
      var types = (await Get<JsonElement>(client, "api/ConfMetaData/get-marker-elements?markerName=Код ОКП&elementTypes=2")).GetProperty("types");
      Assert.Equal(("Вал", "41"), (types[0].GetProperty("typeName").GetString(), types[0].GetProperty("markerValue").GetString()));
      await Send<object>(client, HttpMethod.Put, "api/ConfMetaData/upd-marker-for-element", new { markerElementId = mark, elementType = 2, markerValue = "42", markerContent = new byte[] { 3 } });
      Assert.Equal("42", Assert.Single(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-element-markers?elementId={type}&elementType=2")).GetProperty("markerValue").GetString());
      // Byte content travels as base64 in JSON, so it is decoded before it is compared with the
      // single byte 3 from the update.
      Assert.Equal([3], Assert.Single(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-marker-content?relationMarkerElementId={mark}&elementType=2")).GetProperty("markerContent").GetBytesFromBase64());

      await Send<object>(client, HttpMethod.Delete, "api/ConfMetaData/del-marker-for-element", new { markerElementId = mark, elementType = 2 });
      Assert.Empty(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-element-markers?elementId={type}&elementType=2"));
      // Adding a marker to element id 999999, which none of the shown setup creates, must be
      // refused with a message containing не найден.
      Assert.Contains("не найден", await Fails(client, HttpMethod.Post, "api/ConfMetaData/add-marker-for-element", new { markerName = "Код ОКП", elementId = 999999, elementType = 2, markerValue = "", markerContent = "" }));
   }

   /// <summary>
   /// The update locates the document code by its old code and old name and replaces both.
   /// </summary>
   [Fact]
   public async Task The_document_codes_of_a_type_are_added_changed_and_deleted()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-codes");
      var type = await Post(client, "new-type", new { name = "Корпус", state = "" });
      await Send<object>(client, HttpMethod.Post, "api/ConfMetaData/add-doc-code", new { code = "СБ", name = "Сборочный чертёж", typeName = "Корпус" });
      await Send<object>(client, HttpMethod.Put, "api/ConfMetaData/upd-doc-code", new { oldCode = "СБ", oldName = "Сборочный чертёж", newCode = "ГЧ", newName = "Габаритный чертёж", typeName = "Корпус" });

      // The code is read here through the api/MetaData endpoint, and after deletion through the
      // ConfMetaData one.
      var code = Assert.Single(await Get<JsonElement[]>(client, $"api/MetaData/get-doc-codes?typeId={type}"));
      Assert.Equal(("ГЧ", "Корпус"), (code.GetProperty("code").GetString(), code.GetProperty("type").GetString()));
      await Send<object>(client, HttpMethod.Delete, "api/ConfMetaData/del-doc-code", new { code = "ГЧ", name = "Габаритный чертёж", typeName = "Корпус" });
      Assert.Empty(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-doc-codes?typeId={type}"));
      // Deleting the same code a second time must fail, because the row is already gone.
      Assert.Contains("не найдено", await Fails(client, HttpMethod.Delete, "api/ConfMetaData/del-doc-code", new { code = "ГЧ", name = "Габаритный чертёж", typeName = "Корпус" }));
   }

   /// <summary>
   /// The use case that ties the document type Модель to the type with extension m3d is inserted by
   /// SQL under proxy 801. get-tools lists it by document name and get-type-tools lists it by type
   /// id.
   /// </summary>
   [Fact]
   public async Task The_tools_of_a_type_are_its_use_cases_documents_and_the_deletion_of_inherited_elements_is_allowed_and_refused()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-tools");
      var type = await Post(client, "new-type", new { name = "Узел", state = "" });
      var doc = await Post(client, "new-type", new { name = "Модель", document = true, state = "" });
      db.Execute($"insert into md_integration.proxies (id, name) values (801, 'CAD'); " +
                 $"insert into md_integration.use_cases (id_proxy, id_document, id_parent, extension) values (801, {doc}, {type}, 'm3d')");

      Assert.Contains(await Get<JsonElement[]>(client, "api/ConfMetaData/get-tools"), t => t.GetProperty("document").GetString() == "Модель");
      var tool = Assert.Single(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-type-tools?typeId={type}"));
      Assert.Equal(("Модель", "m3d"), (tool.GetProperty("toolName").GetString(), tool.GetProperty("extension").GetString()));

      // One path serves three methods: POST switches the setting on, DELETE switches it off, and
      // GET returns it as a bool. Each read checks the write just before it, so the order matters.
      const string allow = "api/v4/MetaData/allow-delete-inherited-elements";
      await Send<object>(client, HttpMethod.Post, allow);
      Assert.True(await Get<bool>(client, allow));
      await Send<object>(client, HttpMethod.Delete, allow);
      Assert.False(await Get<bool>(client, allow));
   }

   /// <summary>
   /// Covers three v4 features on one type: qualifications named in the URL, an override of the
   /// default and list of an attribute assigned to the type, and an override of that attribute's
   /// measure. Длина is created but never assigned, for the refusal at the end. The measure mass is
   /// inserted directly so measureGuid has a row to refer to.
   /// </summary>
   [Fact]
   public async Task A_type_takes_a_qualification_and_overrides_its_attribute_and_the_attributes_measure_but_no_other_types_attribute()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-override");
      await Post(client, "new-attribute", new { name = "Покрытие", type = 0, defValue = "Нет", source = "", method = "", list = "" });
      await Post(client, "new-attribute", new { name = "Длина", type = 2, defValue = "", source = "", method = "", list = "" });
      await Post(client, "new-type", new { name = "Кронштейн", state = "" });
      await Post(client, "add-type-attr", new { type = "Кронштейн", attr = "Покрытие", rule = "" });
      db.Execute("insert into md_measures.measures (guid, display) values ('mass', 'Масса')");

      await Send<object>(client, HttpMethod.Post, "api/v4/ConfMetaData/types/Кронштейн/qualifications/Полнота");
      var qualification = Assert.Single(await Get<JsonElement[]>(client, "api/v4/ConfMetaData/types/qualifications"));
      Assert.Equal(("Кронштейн", "Полнота"), (qualification.GetProperty("typeName").GetString(), qualification.GetProperty("qualificationName").GetString()));
      await Send<object>(client, HttpMethod.Delete, "api/v4/ConfMetaData/types/Кронштейн/qualifications/Полнота");
      Assert.Empty(await Get<JsonElement[]>(client, "api/v4/ConfMetaData/types/qualifications"));

      const string path = "api/v4/ConfMetaData/override-type-attribute";
      await Send<object>(client, HttpMethod.Post, path, new { typeName = "Кронштейн", attributeName = "Покрытие", defaultValue = "Цинк", list = "", onlyListItems = true });
      // GET on the same path reports whether the type overrides the attribute and the effective
      // values; onlyListItems comes back as the integer 1 for the true that was sent.
      var over = await Get<JsonElement>(client, path + "?typeName=Кронштейн&attributeName=Покрытие");
      Assert.Equal((true, "Цинк", 1), (over.GetProperty("isOverride").GetBoolean(), over.GetProperty("defaultValue").GetString(), over.GetProperty("onlyListItems").GetInt32()));
      await Send<object>(client, HttpMethod.Delete, path, new { typeName = "Кронштейн", attributeName = "Покрытие" });
      over = await Get<JsonElement>(client, path + "?typeName=Кронштейн&attributeName=Покрытие");
      // Removing the override brings back the attribute's own default Нет, with isOverride false.
      Assert.Equal((false, "Нет"), (over.GetProperty("isOverride").GetBoolean(), over.GetProperty("defaultValue").GetString()));

      // The measure override uses the same path with -measurement appended.
      await Send<object>(client, HttpMethod.Post, path + "-measurement", new { typeName = "Кронштейн", attributeName = "Покрытие", measureGuid = "mass", measureIsDefault = true });
      var measure = Assert.Single(await Get<JsonElement[]>(client, path + "-measurement?typeName=Кронштейн&attributeName=Покрытие"));
      Assert.Equal((true, "mass", true), (measure.GetProperty("isOverride").GetBoolean(), measure.GetProperty("measureGuid").GetString(), measure.GetProperty("measureIsDefault").GetBoolean()));
      // Длина exists but was never added to Кронштейн, so overriding it for that type is refused.
      Assert.Contains("не назначен типу", await Fails(client, HttpMethod.Post, path, new { typeName = "Кронштейн", attributeName = "Длина" }));
   }

   /// <summary>
   /// Sets rights on the parent type Плита in state Разработка for a group of the test user. Плита
   /// малая is created as its child so that rights can be checked as inherited.
   /// </summary>
   [Fact]
   public async Task The_rights_of_a_role_on_a_types_state_and_its_attributes_are_set_inherited_read_and_removed_and_an_unknown_role_is_refused()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-rights");
      await Post(client, "new-state", new { name = "Разработка" });
      await Post(client, "new-attribute", new { name = "Материал", type = 0, defValue = "", source = "", method = "", list = "" });
      await Post(client, "new-type", new { name = "Плита", state = "Разработка" });
      var child = await Post(client, "new-type", new { name = "Плита малая", parent = "Плита", state = "" });
      await Post(client, "add-type-attr", new { type = "Плита", attr = "Материал", rule = "" });
      Group(803, "Конструкторы");

      await Send<object>(client, HttpMethod.Post, "api/ConfMetaData/set-role-type-state-access",
         new { typeName = "Плита", stateName = "Разработка", groupName = "Конструкторы", defLevel = 1, maxLevel = 2, canCreate = true });
      // On the type where it was set, the rule reads as inherited 0, and canCreate comes back as
      // allowCreate 1.
      var own = Assert.Single(await Send<JsonElement[]>(client, HttpMethod.Post, "api/ConfMetaData/get-role-type-access", new { groupName = "Конструкторы", typeName = "Плита" }));
      Assert.Equal(("Разработка", 1, 2, 1, 0), (own.GetProperty("name").GetString(), own.GetProperty("defAccess").GetInt32(),
         own.GetProperty("maxAccess").GetInt32(), own.GetProperty("allowCreate").GetInt32(), own.GetProperty("inherited").GetInt32()));
      // Read for the child type and the user, the parent's maximum level 2 applies.
      var inherited = Assert.Single(await Send<JsonElement[]>(client, HttpMethod.Post, "api/ConfMetaData/get-user-type-access", new { userName = "ivanov", typeName = "Плита малая" }));
      Assert.Equal(2, inherited.GetProperty("maxAccess").GetInt32());
      // The v4 PUT changes the same rule, named by type, state and role in the URL; its canDelete
      // shows in the child's ACL below, marked inherited 1.
      await Send<object>(client, HttpMethod.Put, "api/v4/ConfMetaData/types/Плита/states/Разработка/roles/Конструкторы/access", new { defaultLevel = 2, maxLevel = 3, canDelete = true });
      var acl = Assert.Single(await Send<JsonElement[]>(client, HttpMethod.Post, "api/ConfMetaData/get-type-state-acl", new { typeName = "Плита малая", stateName = "Разработка" }));
      Assert.Equal(("Конструкторы", 1, 1), (acl.GetProperty("name").GetString(), acl.GetProperty("inherited").GetInt32(), acl.GetProperty("allowDelete").GetInt32()));

      await Send<object>(client, HttpMethod.Put, "api/v4/ConfMetaData/types/Плита/states/Разработка/roles/Конструкторы/attributes/Материал/access", new { accessLevel = 1 });
      var right = Assert.Single(await Get<JsonElement[]>(client, "api/v4/ConfMetaData/types/Плита/access-rights"));
      Assert.Equal(("Материал", 1), (right.GetProperty("attributeName").GetString(), right.GetProperty("accessLevel").GetInt32()));
      // The attribute right is removed before the rule it belongs to; afterwards both lists must
      // be empty.
      await Send<object>(client, HttpMethod.Delete, "api/v4/ConfMetaData/types/Плита/states/Разработка/roles/Конструкторы/attributes/Материал/access");
      await Send<object>(client, HttpMethod.Delete, "api/ConfMetaData/delete-role-type-state-access", new { typeName = "Плита", stateName = "Разработка", groupName = "Конструкторы" });
      Assert.Empty(await Send<JsonElement[]>(client, HttpMethod.Post, "api/ConfMetaData/get-role-type-access", new { groupName = "Конструкторы", typeName = "Плита" }));
      Assert.Empty(await Get<JsonElement[]>(client, "api/v4/ConfMetaData/types/Плита/access-rights"));

      // A group that does not exist is refused with a message naming it in brackets.
      Assert.Contains("Роль [Сварщики] не найдена", await Fails(client, HttpMethod.Post, "api/ConfMetaData/set-role-type-state-access",
         new { typeName = "Плита", stateName = "Разработка", groupName = "Сварщики", defLevel = 1, maxLevel = 1 }));
   }

   /// <summary>
   /// Inserts version 9001 of Лист by SQL, and the user belongs to a group that the rules target.
   /// Levels reads the access level that the object info API reports on that version, and Rule
   /// writes the group's default and maximum.
   /// </summary>
   [Fact]
   public async Task The_roles_rights_on_a_types_state_keep_a_users_access_level_on_its_objects_between_their_default_and_their_maximum()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-level");
      await Post(client, "new-state", new { name = "Выпуск" });
      await Post(client, "new-type", new { name = "Лист", state = "Выпуск" });
      Group(804, "Технологи");
      db.Execute("insert into dt_objects.versions (id, type_name, product, version, state) values (9001, 'Лист', 'Л-1', '1', 'Выпуск')");
      async Task<int[]> Levels() => (await Get<JsonElement[]>(client, "api/v4/ObjectInfo/get-info-about-version?typeName=Лист&productName=Л-1&versionNumber=1&idVersion=9001&mode=15"))
         .Select(v => v.GetProperty("accessLevel").GetInt32()).ToArray();
      Task Rule(int defLevel, int maxLevel) => Send<object>(client, HttpMethod.Post, "api/ConfMetaData/set-role-type-state-access",
         new { typeName = "Лист", stateName = "Выпуск", groupName = "Технологи", defLevel, maxLevel });

      // With no rule and no direct right the API returns no entries.
      Assert.Empty(await Levels());
      await Rule(1, 2);
      // With a rule of 1 to 2 and no direct right, the user gets the default 1.
      Assert.Equal(new[] { 1 }, await Levels());
      db.Execute("insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) select 9001, 0, id, 3 from md_types.users where name = 'ivanov'");
      // A direct right of 3 on the version is capped by the rule's maximum, so it reads as 2.
      Assert.Equal(new[] { 2 }, await Levels());
      await Send<object>(client, HttpMethod.Delete, "api/ConfMetaData/delete-role-type-state-access", new { typeName = "Лист", stateName = "Выпуск", groupName = "Технологи" });
      // Without the rule nothing caps the direct right, so its 3 appears unchanged.
      Assert.Equal(new[] { 3 }, await Levels());
   }

   /// <summary>
   /// Grants the transition right to Главные, then copies it by role id 805 to 806 (Ведущие). It
   /// reads the copy back by role name with the same transition id and allowed 1.
   /// </summary>
   [Fact]
   public async Task The_rights_of_a_role_on_transitions_are_set_read_and_copied_to_another_role()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-transitions");
      await Post(client, "new-state", new { name = "Эскизный" });
      await Post(client, "new-state", new { name = "Рабочий" });
      await Post(client, "new-type", new { name = "Проект", state = "Эскизный" });
      await Post(client, "add-type-state", new { type = "Проект", state = "Рабочий", versioning = true });
      var transition = await Post(client, "add-state-state", new { type = "Проект", prevState = "Эскизный", nextState = "Рабочий" });
      Group(805, "Главные");
      Group(806, "Ведущие");

      await Post(client, "set-rights-on-state-transition", new { roleName = "Главные", transitionId = transition, allow = 1 });
      Assert.Equal("Главные", Assert.Single(await Get<JsonElement[]>(client, $"api/ConfMetaData/get-state-transition-roles?transitionId={transition}")).GetProperty("roleName").GetString());
      await Send<object>(client, HttpMethod.Put, "api/v4/ConfMetaData/roles/805/state-transitions-rights/copy", new { destinationRoleId = 806 });
      var copied = Assert.Single(await Get<JsonElement[]>(client, "api/ConfMetaData/get-rights-on-state-transition?roleName=Ведущие"));
      Assert.Equal((transition, 1), (copied.GetProperty("transitionId").GetInt32(), copied.GetProperty("allowed").GetInt32()));
   }

   /// <summary>
   /// Joins Рама and Болт М8 as structural through the link type Крепится. Reading the child's
   /// parents returns Рама with isStructural true and isOrdered false, because no ordering flag was
   /// sent.
   /// </summary>
   [Fact]
   public async Task The_links_in_which_a_type_is_the_child_are_read_with_their_flags()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "cmr-parents");
      await Post(client, "new-link", new { name = "Крепится", type = 0, inverseName = "Крепит", icon = "" });
      await Post(client, "new-type", new { name = "Рама", state = "" });
      var child = await Post(client, "new-type", new { name = "Болт М8", state = "" });
      await Send<int>(client, HttpMethod.Post, "api/v4/ConfMetaData/add-type-link-ex-2",
         new { parentTypeName = "Рама", childTypeName = "Болт М8", linkTypeName = "Крепится", isStructural = true });

      var parent = Assert.Single(await Get<JsonElement[]>(client, $"api/v4/ConfMetaData/get-all-type-parents?id={child}"));
      Assert.Equal(("Рама", true, false), (parent.GetProperty("parentTypeName").GetString(), parent.GetProperty("isStructural").GetBoolean(), parent.GetProperty("isOrdered").GetBoolean()));
   }
}
