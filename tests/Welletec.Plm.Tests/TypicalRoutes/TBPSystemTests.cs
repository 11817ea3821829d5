/*
 * Checks typical routes, meaning route templates kept in a tree of groups, and the rights on them,
 * through ITBPContract and the two repositories resolved from the fixture's service provider. Each
 * test seeds users, org units, roles or routes with raw SQL and then works as one user inside
 * fixture.Call. Items lists a group's children in a given mode, and the tests use it to see which
 * routes a mode shows before and after a change. The tests cover building and deleting the group
 * tree, rights passed from a unit or role down to its users, search by executing post, repository
 * filtering, and the error for a missing group.
 */
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Models;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.TypicalRoutes;

/// <summary> Typical routes in their tree of groups and the rights on them, through the program's ITBPContract. </summary>
public sealed class TBPSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary>
   /// Lists the children of a group in the given mode. Mode 0 shows every child, mode 1 only routes
   /// in use, and mode 2 only the routes the caller may use, as the asserts below show.
   /// </summary>
   private static TypicalRouteGroupItem[] Items(ITBPContract s, int group, int mode) =>
      s.GetTBPGroupChildItems(group, mode).ReadToEnumerable<TypicalRouteGroupItem>().ToArray();

   [Fact]
   public void TypicalRoutesAreKeptInGroupsChangedAndDeletedWithTheirGroup()
   {
      // Owner login and full name read later come from this row of user 1.
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов И. И.')");
      fixture.Call(1, sp =>
      {
         var s = sp.GetRequiredService<ITBPContract>();
         var top = (int)s.AddTBPGroup(0, "Конструкторские", 0);
         // The nested group is created with 1 as the last argument, and its group info later
         // reports its rights as derived.
         var nested = (int)s.AddTBPGroup(top, "Изменения", 1);
         var tp = Convert.ToInt32(s.CreateTypicalProcess("Извещение", 1, nested, false, true));
         // The draft is created with the last flag false, so mode 1 leaves it out until
         // ChangeStateTypicalProcess puts it in use.
         var draft = Convert.ToInt32(s.CreateTypicalProcess("Черновик", 1, nested, true, false));

         Assert.Equal([(nested, TypicalRouteGroupItemTypes.Group)], Items(s, top, 0).Select(i => (i.Id, i.Type)));
         Assert.Equal(["Извещение", "Черновик"], Items(s, nested, 0).Select(i => i.Name));
         // Only tp is in use at this point.
         Assert.Equal([tp], Items(s, nested, 1).Select(i => i.Id));
         var group = s.GetInfoAboutTBPGroup(nested).ReadToEnumerable<GetInfoAboutTBPGroupOutputDto>().Single();
         Assert.Equal(("Изменения", true, top), (group.Name, group.IsRightsDerived, group.ParentGroupId));

         // A value not given stays; the state of use changes on its own.
         s.UpdateTypicalProcess(tp, "Извещение об изменении", null, null, true, null);
         s.ChangeStateTypicalProcess(draft, 1);
         var info = s.GetInfoAboutTBP(tp).ReadToEnumerable<GetInfoAboutTBPOutputDto>().Single();
         // IsAutoNamed is true because the fourth argument of the update was true; the null
         // arguments kept their values.
         Assert.Equal(("Извещение об изменении", true, true, true, false), (info.Name, info.IsAutoNamed, info.CanUse, info.IsRightDerived, info.IsLocked));
         Assert.NotNull(info.LastChangedDate);
         // After the state change the draft is in use too, so mode 1 lists 2 routes.
         Assert.Equal(2, Items(s, nested, 1).Length);
         var listed = s.GetTypicalProcessList(0).ReadToEnumerable<FilterTypicalRouteModel>().Single(x => x.Id == tp);
         // CanRun is false for user 1 here, as no rights were granted on the route.
         Assert.Equal(("ivanov", "Иванов И. И.", false), (listed.OwnerLogin, listed.OwnerFullName, listed.CanRun));

         s.DelTypicalProc(draft);
         Assert.Empty(s.GetInfoAboutTBP(draft).ReadToEnumerable<GetInfoAboutTBPOutputDto>());
         // Deleting the top group also removes its nested group and the routes inside it.
         s.DelTBPGroup(top);
         Assert.Empty(s.GetInfoAboutTBP(tp).ReadToEnumerable<GetInfoAboutTBPOutputDto>());
         Assert.Empty(s.GetInfoAboutTBPGroup(nested).ReadToEnumerable<GetInfoAboutTBPGroupOutputDto>());
         return 0;
      });
   }

   [Fact]
   public void RightsGivenToAUnitAndARoleReachTheirUsersUntilTheRouteSetsItsOwn()
   {
      // Post 21 in unit 20 holds user 11; role 30 holds user 12; user 13 has neither.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (11, 11, 'u11'), (12, 12, 'u12'), (13, 13, 'u13');
         insert into md_types.org_units (id, id_parent, type, name) values (20, 0, 2, 'Отдел'), (21, 20, 1, 'Инженер');
         insert into md_types.position_users (id_position, id_user) values (21, 11);
         insert into md_types.groups (id, name) values (30, 'Нормоконтроль');
         insert into md_types.group_users (id_group, id_user) values (30, 12);
         """);
      // Runs as user 11, who reaches the route through his post in unit 20.
      fixture.Call(11, sp =>
      {
         var s = sp.GetRequiredService<ITBPContract>();
         var group = (int)s.AddTBPGroup(0, "Права", 0);
         var tp = Convert.ToInt32(s.CreateTypicalProcess("Согласование", 1, group, false, true));
         s.SetTBPAccessLevel(group, 0, 20, (int)SetTBPAccessLevelElementTypes.Unit, (int)TypicalRouteRights.Use);
         s.SetTBPAccessLevel(group, 0, 30, (int)SetTBPAccessLevelElementTypes.Role, (int)TypicalRouteRights.UseAndEdit);

         // Mode 0 lists the actors holding rights (unit 20 with Use, role 30 with Use and Edit);
         // none of the rights are the route's own.
         var actors = s.GetListRightOnTypicalProcess(0, tp).ReadToEnumerable<GetListRightOnTypicalProcessOutputDto>().ToList();
         Assert.Equal([(20, TypicalRoutesGroupRightElementTypes.Unit, true, false, false), (30, TypicalRoutesGroupRightElementTypes.Role, true, true, false)],
            actors.Select(a => (a.ElementId, a.Type, a.CanCreateAndRun, a.CanEdit, a.IsOwnRights)));
         // Mode 1 expands the actors into their users: user 11 through the unit and user 12
         // through the role.
         var users = s.GetListRightOnTBPGroup(1, group).ReadToEnumerable<GetListRightOnTBPGroupOutputDto>().ToList();
         Assert.Equal([(11, true, false, true), (12, true, true, true)], users.Select(u => (u.ElementId, u.CanCreateAndRun, u.CanEdit, u.IsOwnRights)));
         // Rights per user: 11 has 1 (Use), 12 has 2 (Use and Edit), and 13, with no post or role,
         // has 0.
         Assert.Equal([1, 2, 0], new[] { 11, 12, 13 }.Select(u => Convert.ToInt32(s.GetActorRightOnBP(tp, u))));
         // Mode 2 lists tp because the unit's right reaches the caller.
         Assert.Equal([tp], Items(s, group, 2).Select(i => i.Id));

         // Its own rights (none yet) replace the group's; level 0 takes a right away.
         s.SetTBPItemRightDrv(tp, 1, 0);
         Assert.Equal(0, Convert.ToInt32(s.GetActorRightOnBP(tp, 12)));
         Assert.Empty(Items(s, group, 2));
         // Level 0 removes the role's right on the group, so only unit 20 is left in the mode 0
         // list.
         s.SetTBPAccessLevel(group, 0, 30, (int)SetTBPAccessLevelElementTypes.Role, 0);
         Assert.Single(s.GetListRightOnTBPGroup(0, group).ReadToEnumerable<GetListRightOnTBPGroupOutputDto>());
         return 0;
      });
   }

   [Fact]
   public void TypicalRoutesAreFoundByThePostsThatExecuteTheirStages()
   {
      // Post 41 belongs to role 42 and executes a stage of both routes, but only route 40 is
      // typical.
      fixture.Database.Execute("""
         insert into md_types.org_units (id, id_parent, type, name) values (41, 0, 1, 'Технолог');
         insert into md_types.groups (id, name) values (42, 'Технологи');
         insert into md_types.position_groups (id_position, id_group) values (41, 42);
         insert into dt_wf.routes (id, name, is_typical, wf_state) values (40, 'Техпроцесс', 1, 1), (43, 'Процесс по нему', 0, 0);
         insert into dt_wf.stages (id_route) values (40), (43);
         insert into dt_wf.stage_executors (id_stage, id_role) select id, 41 from dt_wf.stages where id_route in (40, 43);
         """);
      var (byPost, byRole) = fixture.Call(1, sp =>
      {
         var s = sp.GetRequiredService<ITBPContract>();
         return (s.GetTBPForPosition(41).ReadToEnumerable<GetTypicalRoutesByPostOutputDto>().ToList(),
            s.GetTBPForRole(42).ReadToEnumerable<GetTypicalRoutesByRoleOutputDto>().ToList());
      });
      // Only typical route 40 is found, both by the post and through its role.
      Assert.Equal((40, "Техпроцесс", true), (Assert.Single(byPost).Id, byPost[0].Name, byPost[0].CanUse));
      Assert.Equal(40, Assert.Single(byRole).Id);
   }

   [Fact]
   public void TheRepositoriesKeepDescriptionsReadTheGroupTreeAndFilterTypicalRoutesByTheirActors()
   {
      fixture.Database.Execute("insert into md_types.org_units (id, id_parent, type, name) values (50, 0, 1, 'Архивариус')");
      var (group, route, tree, filtered) = fixture.Call(1, sp =>
      {
         var s = sp.GetRequiredService<ITBPContract>();
         var groups = sp.GetRequiredService<TypicalRoutesGroupRepository>();
         var routes = sp.GetRequiredService<TypicalRouteRepository>();
         // The repositories return results whose Value holds the created group or route.
         var top = groups.Create("Архив", "Хранение", null).Value.Id;
         var nested = groups.Create("Архив: списание", null, top).Value.Id;
         var tp = routes.Create(new CreateTypicalProcessInputDto { Name = "Списание", ParentGroupId = nested, Description = "Акт", IsEnabled = true }).Value;
         routes.Create(new CreateTypicalProcessInputDto { Name = "Выдача", ParentGroupId = nested });
         // Only the description changes; the name "Архив" stays, as the first assert shows.
         groups.Update(top, new UpdateGroupOfTypicalProcessInputDto { NewDescription = "Архив предприятия" });
         // The post gets Use directly on the route, and the route then switches to its own rights.
         s.SetTBPAccessLevel(tp.Id, 1, 50, (int)SetTBPAccessLevelElementTypes.Post, (int)TypicalRouteRights.Use);
         s.SetTBPItemRightDrv(tp.Id, 1, 0);
         // Filter keeps routes whose actors collection has an entry with actorId equal to 50.
         var filter = JsonSerializer.Deserialize<QueryFilter>("""
            {"$type":"property","name":"actors","filter":{"$type":"collection","operator":0,
               "filter":{"$type":"property","name":"actorId","filter":{"$type":"int","value":50,"operator":0}}}}
            """, new JsonSerializerOptions(JsonSerializerDefaults.Web));
         return (groups.GetById(top).Value, tp, groups.GetAllGroups().Single(g => g.Id == top), routes.FilterTypicalProcesses(filter));
      });
      Assert.Equal(("Архив", "Архив предприятия"), (group.Name, group.Description));
      Assert.Equal(("Списание", "Акт", true), (route.Name, route.Description, route.CanUse));
      // The top group holds one nested group, whose NestedGroups lists both routes sorted by name.
      var nestedGroup = Assert.Single(tree.NestedGroups);
      Assert.Equal(["Выдача", "Списание"], nestedGroup.NestedGroups.Select(i => i.Name));
      // Only the route with post 50 among its actors passes the filter.
      Assert.Equal("Списание", Assert.Single(filtered).Name);
   }

   [Fact]
   public void AGroupThatIsNotThereIsReported()
   {
      // A missing parent group 999 raises PdmException, and its message includes the id.
      var error = fixture.Call(1, sp => Assert.Throws<PdmException>(() => sp.GetRequiredService<ITBPContract>().AddTBPGroup(999, "Нет", 1)));
      Assert.Contains("999", error.Message);
   }
}
