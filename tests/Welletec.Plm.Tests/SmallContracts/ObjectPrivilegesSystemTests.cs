/*
 * Two tests seed users, groups, org units and versions, or routes with stage rights, and then
 * drive IObjectPrivilegesContract as one user through fixture.Call. The first grants rights on a
 * version that is found either by type, product and version strings or by id. It grants and
 * revokes in batches of string rows, whose results carry each row's index and an error code, and
 * it reads the rights of several versions from a comma-separated id list. The second reads rights
 * that hang on workflow stages, for all users or for one, and deletes one of them by its id.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.SmallContracts;

/// <summary> The rights of users, departments and roles on versions, through the program's IObjectPrivilegesContract. </summary>
public sealed class ObjectPrivilegesSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void RightsAreGrantedRevokedAndReadBySubject()
   {
      // User 1 is a member of group 5, and org unit 7 has type 2. Neither user holds any right on
      // versions 31 and 32 yet.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов И. И.'), (2, 2, 'petrov', 'Петров П. П.');
         insert into md_types.groups (id, name) values (5, 'Конструкторы');
         insert into md_types.group_users values (5, 1);
         insert into md_types.org_units (id, type, name) values (7, 2, 'КБ-1');
         insert into dt_objects.versions (id, type_name, product, version) values (31, 'Деталь', 'ВТ-301', '1'), (32, 'Деталь', 'ВТ-302', '1')
         """);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IObjectPrivilegesContract>();
         // With version id 0 the version is found by its type, product and version strings.
         // Judging by the rights read below, the next arguments are subject id 5, subject type 3
         // (a group), level 3 and a revoke flag.
         system.UpGrantOnVersion2("Деталь", "ВТ-301", "1", 0, 5, 3, 3, false);
         // Here the strings are blank and version 32 is given by id. User 2 is granted level 1 as
         // subject type 0, a user.
         system.UpGrantOnVersion2("", "", "", 32, 2, 0, 1, false);

         // Each row holds version id, subject id, subject type and level, all as strings. Rows 0
         // and 1 succeed with error code 0. Row 2 names version 99, which does not exist, and gets
         // code 1. Row 3 names subject 8 of type 2, which is not seeded, and gets code 2 with an
         // empty name.
         var granted = system.GrantRightsForObjects2([new[] { "31", "2", "0", "2" }, new[] { "31", "7", "2", "1" }, new[] { "99", "2", "0", "1" }, new[] { "32", "8", "2", "1" }])
            .ReadToEnumerable<GrantRightsForObjects2OutputDto>().ToList();
         Assert.Equal(new[] { (0, "petrov", 3, 0), (1, "КБ-1", 3, 0), (2, "petrov", 0, 1), (3, "", 0, 2) },
            granted.Select(g => (g.Index, g.UserName, g.OwnAccessLevel, g.ErrCode)));

         // The id list may contain spaces; the later call without spaces parses the same way. The
         // expected order is by version, and within version 31 by subject type: user 0, unit 2,
         // group 3.
         var rights = system.GetInfoAboutVersionsPrivileges2("31, 32").ReadToEnumerable<GetInfoAboutVersionsPrivileges2OutputDto>();
         Assert.Equal(new[] { (31, 2, "petrov", 2, 0), (31, 7, "КБ-1", 1, 2), (31, 5, "Конструкторы", 3, 3), (32, 2, "petrov", 1, 0) },
            rights.Select(r => (r.IdVersion, r.Id, r.Name, r.AccessLevel, r.Type)));

         // Revoke rows omit the level: version, subject and subject type. One row gives one
         // result.
         var revoked = system.RevokeRightsForObjects2([new[] { "31", "2", "0" }]).ReadToEnumerable<RevokeRightsForObjects2OutputDto>();
         Assert.Equal(0, Assert.Single(revoked).ErrCode);
         // With the last flag true, UpGrantOnVersion2 removes the right instead of granting it.
         // These two calls clear the group and unit rights on version 31, so only version 32's row
         // remains.
         system.UpGrantOnVersion2("", "", "", 31, 5, 3, 0, true);
         system.UpGrantOnVersion2("", "", "", 31, 7, 2, 0, true);
         Assert.Equal(new[] { 32 }, system.GetInfoAboutVersionsPrivileges2("31,32").ReadToEnumerable<GetInfoAboutVersionsPrivileges2OutputDto>().Select(r => r.IdVersion));
         // When the type, product and version strings find no version, the call throws instead of
         // returning a code.
         Assert.ThrowsAny<Exception>(() => system.UpGrantOnVersion2("Деталь", "ВТ-999", "1", 0, 2, 0, 1, false));
         return 0;
      });
   }

   [Fact]
   public void TheRightsOfStagesAreReadByUserAndDeleted()
   {
      // "on conflict do nothing" lets this insert run even when the shared class database already
      // holds these users.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name, fullname) values (11, 11, 'sidorov', 'Сидоров С. С.'), (12, 12, 'kozlov', 'Козлов К. К.') on conflict do nothing;
         insert into dt_wf.routes (id, name, wf_state, id_owner, date_start) values (41, 'Согласование', 1, 11, '2026-01-10');
         insert into dt_wf.stages (id, id_route, state, task, date_start) values (42, 41, 2, 'Проверить', '2026-01-11');
         insert into dt_access.stage_privileges (id_version, id_stage, id_user, level, attached_to) values (33, 42, 11, 2, 1), (33, 42, 12, 1, 2)
         """);
      fixture.Call(11, sp =>
      {
         var system = sp.GetRequiredService<IObjectPrivilegesContract>();
         // A user id of 0 returns the stage rights of version 33 for every user.
         var all = system.GetVersionPrivilegesByStages(33, 0).ReadToEnumerable<V4_GetVersionPrivilegesByStagesOutputDto>().ToList();
         Assert.Equal(new[] { 11, 12 }, all.Select(p => p.UserId));
         // Filtering by user 11 gives his one row. That row is joined with the route's name, owner
         // login and start date and the stage's task text.
         var mine = Assert.Single(system.GetVersionPrivilegesByStages(33, 11).ReadToEnumerable<V4_GetVersionPrivilegesByStagesOutputDto>());
         Assert.Equal(("Согласование", "Проверить", "sidorov", new DateTime(2026, 1, 10)), (mine.RouteName, mine.TaskText, mine.RouteInitiatorLogin, mine.RouteStartDateTime));
         // Deleting by the row's Id removes only that stage right; user 12's right stays.
         system.DeletePrivilegesByStages(mine.Id);
         Assert.Equal(new[] { 12 }, system.GetVersionPrivilegesByStages(33, 0).ReadToEnumerable<V4_GetVersionPrivilegesByStagesOutputDto>().Select(p => p.UserId));
         return 0;
      });
   }
}
