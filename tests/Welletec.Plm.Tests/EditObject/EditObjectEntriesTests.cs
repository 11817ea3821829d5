/*
 * Exercises the newer EditObject endpoints over HTTP and reads every result back through
 * ObjectInfo. Start logs in, loads the shared metadata and returns two helpers that create objects
 * and composition links through the v2 endpoints. NewEntry adds one link entry with a fixed
 * placement. Each test builds a small structure on these: entries on a link, absolute entries
 * along link chains, a copy, a type change, or business objects bound to a local TCP listener. It
 * then checks both results and error codes. Batch endpoints answer per row, so one failing row
 * does not stop the others.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.EditObject;

/// <summary>
/// api/v5/EditObject's link entries, absolute entries, type changes, copies and business objects (MainSystem/EditObjectSystem)
/// after a login, read back through api/v5/ObjectInfo.
/// </summary>
public sealed class EditObjectEntriesTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Sixteen numbers forming an identity matrix except for 10 in the thirteenth place. Two such
   /// placements along one path are expected to compose to 20 there.
   /// </summary>
   private const string Shift = "1 0 0 0 0 1 0 0 0 0 1 0 10 0 0 1";

   private record Entry(int LinkId, int LinkEntryId, Guid FamilyKey, string CadKey, string CadPlacement, double MinQuantity, double MaxQuantity);

   private record EntryValue(int LinkEntryId, string Name, string Value);

   private record Row(bool IsSuccess, string ErrorMessage, int? LinkEntryId);

   private record Problem(string Title, int? PdmErrorCode);

   /// <summary>
   /// For T of string the raw body is returned unparsed. Endpoints that answer with text or nothing
   /// are awaited this way just for their status. Any other T is read as JSON.
   /// </summary>
   private static async Task<T> Ok<T>(Task<HttpResponseMessage> call)
   {
      var response = await call;
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return typeof(T) == typeof(string) ? (T)(object)await response.Content.ReadAsStringAsync() : await response.Content.ReadFromJsonAsync<T>(Json);
   }

   /// <summary>
   /// The request is built by hand so PATCH, PUT and DELETE can carry a JSON body. A null body
   /// sends no content.
   /// </summary>
   private static Task<HttpResponseMessage> Send(HttpClient client, HttpMethod method, string url, object body = null) =>
      client.SendAsync(new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.Create(body) });

   /// <summary>
   /// Metadata is seeded after the login and before any object is made. The link helper passes '-'
   /// for every named field next to the two version ids.
   /// </summary>
   private async Task<(HttpClient Client, Func<string, string, Task<int>> NewObject, Func<int, int, Task<int>> NewLink)> Start(AppServerFactory factory, string session)
   {
      var client = await ProgramSession.LoginAsync(db, factory, session);
      db.Execute(EditObjectMetadata.Sql);
      return (client,
         (type, product) => Ok<int>(client.PostAsJsonAsync("api/v2/EditObject/new-object", new { typeName = type, keyAttribute = product, stateName = "" })),
         (parent, child) => Ok<int>(client.PostAsJsonAsync("api/v2/EditObject/new-link", new
         {
            parentVersionId = parent, parentType = "-", parentProduct = "-", parentVersion = "-", childVersionId = child, childType = "-",
            childProduct = "-", childVersion = "-", linkType = "Состав", minQuantity = 1, maxQuantity = 1, unitId = ""
         })));
   }

   /// <summary>
   /// The create call answers a JSON object, and ContinueWith picks out its linkEntryId. A failure
   /// inside Ok surfaces from t.Result wrapped in an AggregateException.
   /// </summary>
   private static Task<int> NewEntry(HttpClient client, int link, string key) =>
      Ok<JsonElement>(client.PostAsJsonAsync("api/v5/EditObject/link-entries", new
      {
         linkId = link, cadKey = key, cadPlacement = Shift, boRepresentationKey = "R", minQuantity = 1, maxQuantity = 1
      })).ContinueWith(t => t.Result.GetProperty("linkEntryId").GetInt32());

   [Fact]
   public async Task Link_entries_are_added_changed_ordered_and_deleted()
   {
      using var factory = ProgramSession.Factory(db);
      var (client, newObject, newLink) = await Start(factory, "eo-entries");
      var link = await newLink(await newObject("Сборка", "СБ-E1"), await newObject("Деталь", "Д-E1"));

      var first = await NewEntry(client, link, "K1");
      // One row comes back per input. An empty placement is accepted. A placement that is not
      // sixteen numbers fails the second row with the message prefix checked below.
      var batch = await Ok<Row[]>(client.PostAsJsonAsync("api/v5/EditObject/links-entries", new object[]
      {
         new { linkId = link, cadKey = "K2", cadPlacement = "", minQuantity = 1, maxQuantity = 2, boRepresentationKey = "" },
         new { linkId = link, cadKey = "K3", cadPlacement = "не матрица", minQuantity = 1, maxQuantity = 1, boRepresentationKey = "" }
      }));
      Assert.True(batch[0].IsSuccess);
      Assert.StartsWith("Ошибка 601:", batch[1].ErrorMessage);
      // PATCH replaces the key, placement and quantities of the first entry. The read below sees
      // K1a with 2 and 3.
      await Ok<string>(Send(client, HttpMethod.Patch, $"api/v5/EditObject/link-entries/{first}",
         new { cadKey = "K1a", cadPlacement = Shift, boRepresentationKey = "R", minQuantity = 2, maxQuantity = 3 }));
      // An unknown attribute name fails only its own row, and the Материал value is still stored.
      var values = await Ok<Row[]>(client.PostAsJsonAsync("api/v5/EditObject/links-entries/attribute-values", new object[]
      {
         new { linkEntryId = first, attributeName = "Материал", attributeValue = "Сталь", unitGuid = "" }, new { linkEntryId = first, attributeName = "Нет", attributeValue = "1", unitGuid = "" }
      }));
      Assert.Equal(new[] { true, false }, values.Select(v => v.IsSuccess));
      await Ok<string>(Send(client, HttpMethod.Put, "api/v5/EditObject/set-link-order", new { linkId = link, linkOrder = 3 }));

      // Only two entries exist because the K3 row failed, and they are read in creation order.
      var entries = await client.GetFromJsonAsync<Entry[]>($"api/v5/ObjectInfo/links-entries?linkIds={link}", Json);
      Assert.Equal(("K1a", 2.0, 3.0), (entries[0].CadKey, entries[0].MinQuantity, entries[0].MaxQuantity));
      Assert.Equal(new[] { "K1a", "K2" }, entries.Select(e => e.CadKey));
      Assert.Equal(new EntryValue(first, "Материал", "Сталь"),
         Assert.Single(await client.GetFromJsonAsync<EntryValue[]>($"api/v5/ObjectInfo/links-entries/attribute-values?linkEntryIds={first}", Json)));
      var info = await client.GetFromJsonAsync<JsonElement[]>($"api/v5/ObjectInfo/get-info-about-link-mode-1?linkId={link}", Json);
      Assert.Equal(3, info[0].GetProperty("linkOrder").GetInt32());

      // One call deletes an existing and a missing entry. It succeeds overall and lists only the
      // id it could not delete.
      var failed = await Ok<JsonElement[]>(Send(client, HttpMethod.Delete, $"api/v5/EditObject/links-entries?linkEntryIds={first}&linkEntryIds=999999"));
      Assert.Equal(999999, Assert.Single(failed).GetProperty("linkEntryId").GetInt32());
      Assert.Equal("K2", Assert.Single(await client.GetFromJsonAsync<Entry[]>($"api/v5/ObjectInfo/links-entries?linkIds={link}", Json)).CadKey);
   }

   private record AbsEntry(int AbsEntryId, int BorrowAbsEntryId, int BorrowVersionId, int BorrowType, Guid[] Path, PathNode[] PathNodes);

   private record PathNode(int Order, string ObjectName, Guid FamilyKey);

   private record Linked(int IdVersion, int IdLink);

   [Fact]
   public async Task A_borrowed_absolute_entry_is_read_with_its_path_and_placement_and_deleted()
   {
      using var factory = ProgramSession.Factory(db);
      var (client, newObject, newLink) = await Start(factory, "eo-abs");
      // This lets an assembly contain assemblies, so the chains below can be built. The conflict
      // clause keeps one such row across tests.
      db.Execute("insert into md_types.type_links (id_parent_type, id_child_type, id_link_type) values (1, 1, 1) on conflict do nothing");
      // The two chains share the B→C link: A→B→C for the source and T→B→C for the target.
      int a = await newObject("Сборка", "СБ-A"), b = await newObject("Сборка", "СБ-B"), c = await newObject("Деталь", "Д-C"), t = await newObject("Сборка", "СБ-T");
      int e1 = await NewEntry(client, await newLink(a, b), "A-B"), e2 = await NewEntry(client, await newLink(b, c), "B-C"), t1 = await NewEntry(client, await newLink(t, b), "T-B");

      // The source follows e1 then e2 from a, and the target follows t1 then e2 from t. The answer
      // holds both new ids, and the target is recorded as borrowed from the source.
      var made = await Ok<JsonElement>(client.PostAsJsonAsync("api/v5/EditObject/abs-entries",
         new { sourceVersionId = a, sourceLinkEntryIds = new[] { e1, e2 }, targetVersionId = t, targetLinkEntryIds = new[] { t1, e2 } }));
      int source = made.GetProperty("sourceAbsEntryId").GetInt32(), target = made.GetProperty("targetAbsEntryId").GetInt32();
      var read = Assert.Single(await client.GetFromJsonAsync<AbsEntry[]>($"api/v5/ObjectInfo/abs-entries?absEntryIds={target}", Json));
      Assert.Equal((target, source, a, 0), (read.AbsEntryId, read.BorrowAbsEntryId, read.BorrowVersionId, read.BorrowType));
      Assert.Equal(new[] { "СБ-B", "Д-C" }, read.PathNodes.Select(n => n.ObjectName));
      // Path lists the nodes' family keys in order, so it must equal the keys taken from
      // PathNodes.
      Assert.Equal(read.Path, read.PathNodes.Select(n => n.FamilyKey));
      // Each entry's placement has 10 in the thirteenth number, and the two along the path compose
      // to 20 there.
      Assert.Equal("1 0 0 0 0 1 0 0 0 0 1 0 20 0 0 1",
         await Ok<string>(client.GetAsync($"api/v5/ObjectInfo/abs-entries/by-links-entries/placement?linkEntryIds={e1}&linkEntryIds={e2}")));

      // Paths that do not correspond are refused: e2 alone from a against t1 alone from t.
      var wrong = await client.PostAsJsonAsync("api/v5/EditObject/abs-entries",
         new { sourceVersionId = a, sourceLinkEntryIds = new[] { e2 }, targetVersionId = t, targetLinkEntryIds = new[] { t1 } });
      Assert.Equal(400728, (await wrong.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode);
      // Deleting the source also removes the borrowed target, and a second delete of the same id
      // answers 404.
      await Ok<string>(Send(client, HttpMethod.Delete, $"api/v5/EditObject/abs-entries/{source}"));
      Assert.Empty(await client.GetFromJsonAsync<AbsEntry[]>($"api/v5/ObjectInfo/abs-entries?absEntryIds={target}", Json));
      Assert.Equal(HttpStatusCode.NotFound, (await Send(client, HttpMethod.Delete, $"api/v5/EditObject/abs-entries/{source}")).StatusCode);
   }

   [Fact]
   public async Task A_copy_takes_the_entries_of_its_links()
   {
      using var factory = ProgramSession.Factory(db);
      var (client, newObject, newLink) = await Start(factory, "eo-copy");
      var assembly = await newObject("Сборка", "СБ-C1");
      await NewEntry(client, await newLink(assembly, await newObject("Деталь", "Д-C1")), "C1");

      // With params 0 the copy keeps the part's link, and that link carries the C1 entry. The copy
      // and the linked read use the unversioned routes.
      var copy = await Ok<int>(client.PostAsJsonAsync("api/EditObject/create-copy", new { versionId = assembly, productName = "СБ-C2", stateName = "", @params = 0 }));
      var link = Assert.Single(await client.GetFromJsonAsync<Linked[]>($"api/ObjectInfo/get-linked-fast?idVersion={copy}&linkType=Состав&inverse=false", Json)).IdLink;
      Assert.Equal("C1", Assert.Single(await client.GetFromJsonAsync<Entry[]>($"api/v5/ObjectInfo/links-entries?linkIds={link}", Json)).CadKey);
   }

   private record Change(int Code, string OldValue, string NewValue, string VersionNumber);

   [Fact]
   public async Task A_type_change_reports_what_the_object_loses_and_then_drops_it()
   {
      using var factory = ProgramSession.Factory(db);
      var (client, newObject, newLink) = await Start(factory, "eo-type");
      // Adds type 4 with only state 2 as default, and gives type 2 the mass attribute. Type 4 has
      // no attribute or link rule, and the report lists what the part loses for that.
      db.Execute("""
         insert into md_types.types (id, name) values (4, 'Эскиз') on conflict do nothing;
         insert into md_types.type_states (id_type, id_state, is_default) values (4, 2, 1) on conflict do nothing;
         insert into md_types.type_attrs (id_type, id_attr) values (2, 1) on conflict do nothing;
         """);
      var assembly = await newObject("Сборка", "СБ-T1");
      var part = await newObject("Деталь", "Д-T1");
      await newLink(assembly, part);
      await Ok<string>(client.PostAsJsonAsync("api/v2/EditObject/up-attr-value-by-id", new { idVersion = part, attrName = "Масса", attrValue = 2.5, idUnit = "" }));

      var report = await client.GetFromJsonAsync<Change[]>("api/v5/EditObject/Деталь/Д-T1/change-type-report?newTypeName=Эскиз", Json);
      // The report has one row for each loss: the mass value, the composition link to the
      // assembly, and the state moving to the new type's default.
      Assert.Equal(new[] { new Change(1, "Масса", null, "1"), new Change(2, "Состав: Сборка СБ-T1", null, "1"), new Change(8, "В работе", "Утверждено", "1") }, report);
      // PUT applies the change, after which the assembly has no child under 'Состав'.
      await Ok<string>(Send(client, HttpMethod.Put, "api/v5/EditObject/Деталь/Д-T1/type", new { newTypeName = "Эскиз" }));
      Assert.Empty(await client.GetFromJsonAsync<Linked[]>($"api/ObjectInfo/get-linked-fast?idVersion={assembly}&linkType=Состав&inverse=false", Json));
      // The object no longer exists under its old type name, so the report request answers a
      // server error with a program error code.
      var again = await client.GetAsync("api/v5/EditObject/Деталь/Д-T1/change-type-report?newTypeName=Эскиз");
      Assert.Equal((HttpStatusCode.InternalServerError, 41), (again.StatusCode, (await again.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode));
   }

   private record VersionBo(int Id, string Name, string Class);

   private record AttrValue(int IdVersion, string Name, string Value);

   [Fact]
   public async Task A_business_object_is_made_from_the_catalogue_and_from_its_description_and_then_changed()
   {
      // A listener on a free loopback port; its port goes into the business-object server entry
      // configured for this database.
      using var mdm = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
      mdm.Start();
      using var factory = ProgramSession.Factory(db, s => s.Configure<CustomPolynomServerOptions>(o => o.PolynomConfigurationList.Add(new CustomPolynomServerOptions.PolynomConfiguration
      {
         LoodsmanDatabaseName = db.Name, PolynomConnectionString = $"Server=127.0.0.1:{((IPEndPoint)mdm.LocalEndpoint).Port}"
      })));
      var (client, _, _) = await Start(factory, "eo-bo");
      // Registers a server and marks type 2 as integrated with it. Class 'Крепёж' takes its key
      // from a designation property and attribute 1 from a mass property.
      db.Execute("""
         insert into md_bo.servers (name) values ('ЕСИ') on conflict do nothing;
         insert into md_bo.type_polynom (id_type, server, is_integrated) values (2, 'ЕСИ', true) on conflict do nothing;
         insert into md_types.type_bo (id, id_type, class, binding_rule, key_attr_rule)
         values (601, 2, 'Крепёж', '{}', '{"property": {"absoluteCode": "Prop.Designation"}}') on conflict do nothing;
         insert into md_bo.dependent_rules (id_type_bo, id_attr, binding_rule) values (601, 1, '{"property": {"absoluteCode": "Prop.Mass"}}') on conflict do nothing;
         """);

      // The bolt is made from its catalogue location in one call. The nut goes through a preview
      // text that is posted back Base64-encoded as UTF-8.
      var bolt = await Ok<int>(client.PostAsJsonAsync("api/v5/EditObject/create-bo-object", new { type = "Деталь", location = "BO-BOLT-M8", manyToOneProduct = "", withLinks = false }));
      var preview = await Ok<string>(client.GetAsync("api/v5/BoReference/preview-bo-object-from-polynom?typeName=Деталь&location=BO-NUT-M8"));
      var nut = await Ok<int>(client.PostAsJsonAsync("api/v5/EditObject/new-bo-object", new { newBoObject = Convert.ToBase64String(Encoding.UTF8.GetBytes(preview)) }));
      // Creating again from the nut's location returns the existing id instead of a new object.
      Assert.Equal(nut, await Ok<int>(client.PostAsJsonAsync("api/v5/EditObject/create-bo-object", new { type = "Деталь", location = "BO-NUT-M8", manyToOneProduct = "", withLinks = false })));
      Assert.Equal(new[] { new VersionBo(bolt, "Болт М8х40 ГОСТ 7798-70", "Крепёж"), new VersionBo(nut, "Гайка М8 ГОСТ 5915-70", "Крепёж") },
         await client.GetFromJsonAsync<VersionBo[]>($"api/ObjectInfo/get-info-about-version-bo?ids={bolt},{nut}", Json));

      // The mass is edited in the preview text and sent as an update. Only the nut's value changes
      // to 0.006, and the bolt keeps 0.021.
      var changed = preview.Replace(">0.005<", ">0.006<");
      await Ok<string>(Send(client, HttpMethod.Put, $"api/v5/EditObject/update-bo-object/{nut}", new { updatedBoObject = Convert.ToBase64String(Encoding.UTF8.GetBytes(changed)) }));
      Assert.Equal(new[] { "0.021", "0.006" }, (await client.GetFromJsonAsync<AttrValue[]>($"api/ObjectInfo/get-attributes-values-2?ids={bolt},{nut}&attrIds=1", Json))
         .OrderBy(v => v.IdVersion).Select(v => v.Value));
      // Changing the name in the description is refused with its own code instead of being
      // applied.
      var renamed = preview.Replace("Гайка", "Шайба");
      var refused = await Send(client, HttpMethod.Put, $"api/v5/EditObject/update-bo-object/{nut}", new { updatedBoObject = Convert.ToBase64String(Encoding.UTF8.GetBytes(renamed)) });
      Assert.Equal(504, (await refused.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode);
      Assert.Equal(4, (await client.GetFromJsonAsync<JsonElement[]>("api/v5/ObjectInfo/get-all-polynom-properties", Json)).Length);
   }
}
