/*
 * Seeds two users, two types, three versions and one version right. As user 1 it builds a set and
 * a child set under it, gives them find patterns, opens the parent set, reads its child and its
 * XML pattern, renames it and removes it, all through IUserSetContract. As user 2 it checks that
 * another user's sets are neither listed nor writable.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.UserSet;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.SmallContracts;

/// <summary> The user's sets of objects: their search patterns, groups and XML pattern, through the program's IUserSetContract. </summary>
public sealed class UserSetSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void SetsOpenAsTheVersionsTheirActivePatternsAndTheirGroupsFind()
   {
      // Only version 11 carries a right for user 1 (subject type 0, subject 1, privileges 2), and
      // that is the AccessLevel expected for it below.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (1, 1, 'ivanov'), (2, 2, 'petrov');
         insert into md_types.types (name) values ('Деталь'), ('Сборка');
         insert into dt_objects.versions (id, type_name, product, version, state) values
            (11, 'Деталь', 'ВТ-101', '1', 'В работе'), (12, 'Деталь', 'ВТ-102', '1', 'Утверждено'), (13, 'Сборка', 'СБ-1', '2', 'В работе');
         insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) values (11, 0, 1, 2)
         """);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IUserSetContract>();
         system.NewUserSet("Детали", "db", "");
         // The third argument names the parent set, so this set sits under the one created above.
         // Mode 4 of GetInfoAboutUserSet returns it as the child.
         system.NewUserSet("Сборки", "db", "Детали");
         // The product mask "ВТ-10?" matches versions 11 and 12 of the given type. The pattern in
         // the child set matches every version of its type, which here is version 13.
         system.UpFindPattern("детали", "Детали", "db", "Деталь", "ВТ-10?", "", "", "", "", 0, true, false);
         system.UpFindPattern("сборки", "Сборки", "db", "Сборка", "*", "", "", "", "", 0, true, false);
         // This pattern filters by state but is inactive, so opening the set ignores it.
         system.UpFindPattern("старые", "Детали", "db", "", "", "", "Утверждено", "", "", 0, false, false);

         // Opening the parent set yields its own active pattern's versions 11 and 12 plus version
         // 13 from the child set. The versions without a seeded right get AccessLevel 0.
         var objects = system.OpenUserSet2("Детали", 0).ReadToEnumerable<V4_OpenUserSet2OutputDto>().ToList();
         Assert.Equal(new[] { (11, "ВТ-101", 2), (12, "ВТ-102", 0), (13, "СБ-1", 0) }, objects.Select(o => (o.IdVersion, o.Product, o.AccessLevel)));
         // IdType 1 relies on the id the types table assigns to the first type inserted without an
         // explicit id.
         Assert.Equal(1, objects[0].IdType);
         Assert.Equal("Сборки", Assert.Single(system.GetInfoAboutUserSet("Детали", "db", 4).ReadToEnumerable<GetInfoAboutUserSetMode4OutputDto>()).Name);

         // SetUserSetPattern returns an empty string on success. User 2's call at the end gets a
         // non-empty message back.
         Assert.Equal("", system.SetUserSetPattern("Детали", "db", "<Pattern Sort=\"PRODUCT\"/>"));
         Assert.Equal("<Pattern Sort=\"PRODUCT\"/>",
            Assert.Single(system.GetInfoAboutUserSet("Детали", "db", 6).ReadToEnumerable<GetInfoAboutUserSetMode6OutputDto>()).Pattern);

         // After this call the set opens under its new name, and opening it no longer yields the
         // child set's version 13.
         system.UpUserSet("Детали", "db", "Мои детали", "Сборки", 1, false);
         Assert.Equal(new[] { 11, 12 }, system.OpenUserSet2("Мои детали", 0).ReadToEnumerable<OpenUserSet2OutputDto>().Select(o => o.IdVersion));
         // With the last flag true the set is removed, so only the other set remains in the
         // owner's list.
         system.UpUserSet("Мои детали", "db", "", "", 0, true);
         Assert.Equal(new[] { "Сборки" }, system.GetUserSetList().ReadToEnumerable<GetInfoAboutUserSetMode4OutputDto>().Select(s => s.Name));
         return 0;
      });
      // The sets are their owner's: another user neither sees nor opens them.
      fixture.Call(2, sp =>
      {
         var system = sp.GetRequiredService<IUserSetContract>();
         Assert.Empty(system.GetUserSetList().ReadToEnumerable<GetInfoAboutUserSetMode4OutputDto>());
         Assert.NotEqual("", system.SetUserSetPattern("Сборки", "db", "<Pattern/>"));
         return 0;
      });
   }
}
