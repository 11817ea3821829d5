/*
 * Covers reads of attribute contents through the object-info contract. ObjectInfoValuesApiTests
 * writes an image value through IEditObjectContract in a ClientSession built by hand, then reads
 * it back over HTTP after a login. ObjectInfoValuesTests is not a class fixture, so xUnit builds
 * it, and with it a newly seeded database, for each test. Its tests read those contents, next
 * states and catalogue references through IObjectInfoContract as user 1, who has rights, and user
 * 2, who has none. Byte contents are turned into text with code page 1251.
 */
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ObjectInfo;

/// <summary> An image attribute value written by the program's IEditObjectContract, read over api/ObjectInfo after a login. </summary>
public sealed class ObjectInfoValuesApiTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   [Fact]
   public async Task An_image_attribute_value_written_by_the_program_is_read_over_the_api()
   {
      using var factory = ProgramSession.Factory(db);
      // A fresh Guid string is passed to each login.
      var client = await ProgramSession.LoginAsync(db, factory, Guid.NewGuid().ToString());
      // The rights row grants privilege 2 to whatever id the subquery finds for that name. That
      // user must therefore already be in md_types.users when this runs.
      db.Execute("""
         insert into md_types.users (id, name, is_admin) values (99, 'admin', 1);
         insert into md_types.types (id, name) values (1, 'Деталь');
         insert into md_types.attributes (id, name, attr_type) values (1, 'Эскиз', 6);
         insert into dt_objects.versions (id, type_name, product, version) values (10, 'Деталь', 'Вал', '1');
         insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges)
            values (10, 0, (select id from md_types.users where name = 'ivanov'), 2);
         """);
      using (var scope = factory.Services.CreateScope())
      {
         // The session runs as administrator 99 against the test database, separately from the
         // HTTP client's login.
         var session = new ClientSession("objinfo-write")
         {
            Database = new PostgreSqlConnectionInfo(AppServerDataTests.Pg.Host, AppServerDataTests.Pg.Port, db.Name),
            UserCredential = new DbUserCredential { UserId = 99, Username = "admin" }
         };
         // The contract call must run inside the entered operation context so that it uses this
         // session. Leaving the using block exits the context before the session's database
         // connection is disposed.
         using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
            scope.ServiceProvider.GetRequiredService<IEditObjectContract>().UpAttrValueById(10, "Эскиз", new byte[] { 1, 2, 3 }, "", false);
         // DbSession is null-checked because it may never have been opened.
         session.DbSession?.Dispose();
      }

      var image = (await client.GetFromJsonAsync<JsonElement>("api/ObjectInfo/get-attr-image-value-by-id?idVersion=10&attrName=Эскиз&idLink=0"))
         .EnumerateArray().Single();
      // The bytes 01 02 03 come back base64-encoded as "AQID". Access 2 is the privilege granted
      // to the logged-in user.
      Assert.Equal(("Эскиз", 2, "AQID"), (image.GetProperty("name").GetString(), image.GetProperty("access").GetInt32(), image.GetProperty("image").GetString()));
   }
}

/// <summary>
/// The attribute contents, next states and catalogue references through the program's IObjectInfoContract, as ivanov (1, rights
/// on 10 and 11) and petrov (2, no rights) see a part 10 linked (100) to a part 11.
/// </summary>
public sealed class ObjectInfoValuesTests : IDisposable
{
   /// <summary>
   /// Initialized through CodePages, which registers the provider before asking for code page 1251;
   /// without the registration, .NET does not know that code page.
   /// </summary>
   private static readonly Encoding Cp1251 = CodePages();
   private readonly WorkflowSystemsFixture _program = new();

   private static Encoding CodePages()
   {
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      return Encoding.GetEncoding(1251);
   }

   /// <summary>
   /// In the raw string, '\x0102' and '\x03' are PostgreSQL bytea hex literals: bytes 1, 2 for
   /// version 10 and byte 3 for version 11. Version 11 gets privilege 1, version 10 privilege 2.
   /// </summary>
   public ObjectInfoValuesTests() => _program.Database.Execute("""
      insert into md_types.users (id, name) values (1, 'ivanov'), (2, 'petrov');
      insert into md_types.types (id, name) values (1, 'Деталь');
      insert into md_types.states (id, name) values (1, 'В работе'), (2, 'Утверждено'), (3, 'Аннулировано');
      insert into md_types.type_states (id_type, id_state) values (1, 1), (1, 2), (1, 3);
      insert into md_types.state_transitions (id_type, id_state, id_next_state) values (1, 1, 2), (1, 1, 3), (1, 2, 3);
      insert into md_types.attributes (id, name, attr_type) values (1, 'Эскиз', 6), (2, 'Примечание', 5);
      insert into dt_objects.versions (id, type_name, product, version, state) values (10, 'Деталь', 'Вал', '1', 'В работе'), (11, 'Деталь', 'Ось', '1', 'Утверждено');
      insert into dt_objects.links (id, parent_id, child_id) values (100, 10, 11);
      insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) values (10, 0, 1, 2), (11, 0, 1, 1);
      insert into dt_objects.attr_values (id_version, id_attr, value, content) values (10, 1, null, '\x0102'), (11, 1, null, '\x03');
      insert into dt_objects.link_attr_values (id_link, id_attr, content) values (100, 1, '\x04');
      insert into md_types.type_bo (id, id_type, class, class_node) values (5, 1, 'Сталь', 'Материалы');
      insert into dt_objects.version_bo (id_version, id_type_bo, location) values (10, 5, 'cat://steel/1');
      """);

   /// <summary>
   /// Runs the delegate as the given user with the contract taken from that call's service
   /// provider.
   /// </summary>
   private T Call<T>(int user, Func<IObjectInfoContract, T> call) => _program.Call(user, sp => call(sp.GetRequiredService<IObjectInfoContract>()));

   public void Dispose() => _program.Dispose();

   [Fact]
   public void Image_values_of_versions_and_links_are_read_where_the_user_sees_the_version()
   {
      Call(1, system =>
      {
         var image = Assert.Single(system.GetAttrImageValue("Деталь", "Ось", "1", "Эскиз", 0).ReadToEnumerable<GetAttrImageValueOutputDto>());
         // Image and OriginalImage both hold the single byte 3, which code page 1251 maps back to
         // "\x03". Access 1 is user 1's privilege on version 11.
         Assert.Equal(("\x03", "\x03", 1), (Cp1251.GetString(image.Image), Cp1251.GetString(image.OriginalImage), image.Access));
         // With version id 0 and link id 100, the link's content (byte 4) is read.
         Assert.Equal(new byte[] { 4 }, Assert.Single(system.GetAttrImageValueById(0, "Эскиз", 100).ReadToEnumerable<GetAttrImageValueByIdOutputDto>()).Image);
         // Mode 0 treats the ids as versions. Id 12 does not exist and yields no row, and the
         // lengths 2 and 1 are those of the two seeded contents.
         Assert.Equal(new[] { (10, 2), (11, 1) },
            system.GetAttrImageValues(0, "Эскиз", [10, 11, 12]).ReadToEnumerable<GetAttrImageValuesOutputDto>().Select(v => (v.Id, v.Image.Length)));
         // Mode 1 treats the ids as link ids.
         Assert.Equal(100, Assert.Single(system.GetAttrImageValues(1, "Эскиз", [100]).ReadToEnumerable<GetAttrImageValuesOutputDto>()).Id);
         // Version 10 has no seeded value of 'Примечание', so nothing is returned.
         Assert.Empty(system.GetAttrImageValueById(10, "Примечание", 0).ReadToEnumerable<GetAttrImageValueByIdOutputDto>());
         return 0;
      });
      Call(2, system =>
      {
         // User 2 has no rights on version 10, so its value is hidden.
         Assert.Empty(system.GetAttrImageValueById(10, "Эскиз", 0).ReadToEnumerable<GetAttrImageValueByIdOutputDto>());
         // Link 100 is hidden from user 2 too, since he has no right on either version it joins.
         Assert.Empty(system.GetAttrImageValues(1, "Эскиз", [100]).ReadToEnumerable<GetAttrImageValuesOutputDto>());
         return 0;
      });
   }

   [Fact]
   public void A_text_value_is_read_as_plain_text_in_code_page_1251()
   {
      // Version 10 gets an RTF content encoded in WIN1251. Version 11 gets only the plain value
      // column, and link 100 gets plain WIN1251 bytes. The doubled quotes are SQL escapes inside
      // the RTF text.
      _program.Database.Execute("""
         insert into dt_objects.attr_values (id_version, id_attr, content) values (10, 2, convert_to('{\rtf1\ansi\ansicpg1251 \b \''d1\''f2\''e0\''eb\''fc\b0  45\par}', 'WIN1251'));
         insert into dt_objects.attr_values (id_version, id_attr, value) values (11, 2, 'Без покрытия');
         insert into dt_objects.link_attr_values (id_link, id_attr, content) values (100, 2, convert_to('Болт М8', 'WIN1251'));
         """);
      Call(1, system =>
      {
         // Takes the one row for a version or link and decodes its bytes with code page 1251.
         string Text(int version, int link) =>
            Cp1251.GetString(Assert.Single(system.GetAttrPlainTextValue(version, "Примечание", link).ReadToEnumerable<GetAttrPlainTextValueOutputDto>()).Text);
         // The RTF control words are stripped to "Сталь 45", the plain value of 11 is returned as
         // content, and the link's bytes decode unchanged.
         Assert.Equal(("Сталь 45", "Без покрытия", "Болт М8"), (Text(10, 0), Text(11, 0), Text(0, 100)));
         return 0;
      });
   }

   [Fact]
   public void The_next_states_follow_the_transitions_of_the_type_and_the_catalogue_reference_is_read()
   {
      Call(1, system =>
      {
         // Version 10 is in state 1, which has transitions to 2 and 3; version 11 is in state 2,
         // which has one transition, to 3. Name holds the next state's id.
         Assert.Equal(new[] { (10, 2), (10, 3), (11, 3) }, system.GetNextStates("10, 11").ReadToEnumerable<GetNextStatesOutputDto>().Select(s => (s.Id, s.Name)));
         Assert.Equal(new[] { "Аннулировано" }, system.GetStateNextStatesEx(11).ReadToEnumerable<GetStateNextStatesExOutputDto>().Select(s => s.StateName));
         var location = Assert.Single(system.GetVersionBOLocation(10).ReadToEnumerable<GetVersionBOLocationDto>());
         // Type_bo row 5 supplies Group from class_node and Concept from class, and the location
         // comes from version_bo.
         Assert.Equal((5, "Материалы", "Сталь", "cat://steel/1"), (location.Id, location.Group, location.Concept, location.Location));
         return 0;
      });
      // User 2 has no rights, so any row returned fails the test through Assert.Fail.
      Call(2, system => system.GetNextStates("10,11").ReadToEnumerable<GetNextStatesOutputDto>().ToList()).ForEach(s => Assert.Fail($"{s.Id}"));
   }
}
