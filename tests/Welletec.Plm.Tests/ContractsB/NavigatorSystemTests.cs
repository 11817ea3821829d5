/*
 * Seeds a route with four stages, then counts unreceived stages through the navigator contract, as
 * user 1 and then as user 2. The count covers stages given to the user directly or through a post
 * he holds. Marking stages received is kept per user.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.Navigator;
using Welletec.Plm.AppServer.WebApi.Enums.Navigator;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ContractsB;

/// <summary> The navigator's count of the stages given to the session's user and not yet received. </summary>
public sealed class NavigatorSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void StagesGivenToTheUserOrHisRoleCountUntilHeMarksThemReceived()
   {
      // Stage 1 given to user 1, stage 2 to his post, stage 3 done, stage 4 given to user 2.
      fixture.Database.Execute("""
         insert into dt_wf.routes (id, name) values (1, 'Согласование');
         insert into md_types.users (id, id_actor, name) values (1, 1, 'ivanov'), (2, 2, 'petrov');
         insert into md_types.org_units (id, type, name) values (1, 1, 'Проверяющий');
         insert into md_types.position_users (id_position, id_user) values (1, 1);
         insert into dt_wf.stages (id, id_route, state) values (1, 1, 2), (2, 1, 3), (3, 1, 4), (4, 1, 2);
         insert into dt_wf.stage_executors (id_stage, id_user, id_role) values (1, 1, null), (2, null, 1), (3, 1, null), (4, 2, null);
         """);
      var (before, after, supr) = fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<INavigatorContract>();
         // The All mode returns one row per type, Supr first and then WorkFlow. User 1's WorkFlow
         // count of 2 is stages 1 and 2: stage 3 is done and stage 4 belongs to another user.
         var before = system.GetUnreceivedTasksQuant((int)GetUnreceivedTasksQuantOutputModes.All).ReadToEnumerable<GetUnreceivedTasksQuantOutputDto>().ToList();
         // Stage 4 isn't user 1's, but it is marked for him anyway. The last check shows that this
         // mark leaves user 2's count alone.
         system.SetReceivedStages([1, 4], 1);
         // 2 - 1 = 1: stage 1 is now received, and stage 2 still counts through the post.
         return (before, system.GetUnreceivedTasksQuant((int)GetUnreceivedTasksQuantOutputModes.WorkFlow).ReadToEnumerable<GetUnreceivedTasksQuantOutputDto>().ToList(),
            system.GetUnreceivedTasksQuant((int)GetUnreceivedTasksQuantOutputModes.Supr).ReadToEnumerable<GetUnreceivedTasksQuantOutputDto>().ToList());
      });

      Assert.Equal([(UnreceivedTaskQuantityTypes.Supr, 0), (UnreceivedTaskQuantityTypes.WorkFlow, 2)], before.Select(q => (q.Type, q.Quantity)));
      Assert.Equal(1, Assert.Single(after).Quantity);
      Assert.Equal(0, Assert.Single(supr).Quantity);
      // The mark is the user's own: stage 4 stays unreceived for user 2.
      Assert.Equal(1, fixture.Call(2, sp => sp.GetRequiredService<INavigatorContract>().GetUnreceivedTasksQuant(2)
         .ReadToEnumerable<GetUnreceivedTasksQuantOutputDto>().Single().Quantity));
   }
}
