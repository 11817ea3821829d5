/*
 * Checks user replacement through the contract as user 1. The first test lists the possible
 * deputies and rights of a missing user, then hands a chosen stage and process to a deputy. It
 * checks the tasks on both sides and the replacement lists, then drops the replacement and checks
 * that everything returns. The second test checks that replacements for the same user or an
 * unknown user are refused.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ContractsB;

/// <summary> A missing user's replacement, as the program's IUserReplacementContract makes and drops it. </summary>
public sealed class UserReplacementSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void TheChosenStagesAndProcessesGoToTheDeputyAndComeBackWhenTheReplacementIsDropped()
   {
      // ivanov executes stages 1 and 2 and owns process 1; petrov stands in for him.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов И. И.'), (2, 2, 'petrov', 'Петров П. П.');
         insert into dt_wf.routes (id, name, id_owner) values (1, 'Согласование', 1);
         insert into dt_wf.stages (id, id_route, state, task) values (1, 1, 2, 'Проверить'), (2, 1, 3, 'Подписать');
         insert into dt_wf.stage_executors (id_stage, id_user) values (1, 1), (2, 1);
         """);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IUserReplacementContract>();
         // The missing user is never offered as his own deputy.
         var deputies = system.GetAltUsersForMissingUser("ivanov").ReadToEnumerable<GetAltUsersForMissingUserOutputDto>().Select(u => u.UserLogin).ToList();
         Assert.Contains("petrov", deputies);
         Assert.DoesNotContain("ivanov", deputies);
         // The rights list the stage tasks first and the route after them, each with its own type.
         Assert.Equal([(1, UserReplacementRightObjectTypes.RouteTask), (2, UserReplacementRightObjectTypes.RouteTask), (1, UserReplacementRightObjectTypes.Route)],
            system.GetRightListOfMissingUser("ivanov").ReadToEnumerable<UserReplacementRightOutputDto>().Select(r => (r.Id, r.Type)));
         // The start is the OLE zero date and there is no end date. Only stage 1 and route 1 are
         // passed, so stage 2 stays with the missing user.
         var created = system.CreateUserReplacement("ivanov", "petrov", DateTime.FromOADate(0), null, null, [1], [1]);
         Assert.True(created.Success);
         // A right's description is the stage's task text, or the route's name for a process.
         Assert.Equal(["Проверить", "Согласование"],
            system.GetRightListOfReplacement(created.ReplacementId, null).ReadToEnumerable<UserReplacementRightOutputDto>().Select(r => r.Description));

         // After the replacement the missing user keeps only stage 2, and the deputy gets stage 1.
         // The filter argument is accepted as either null or an empty string.
         Assert.Equal([2], system.GetWFTasksOfUser("ivanov", null).ReadToEnumerable<GetWFTasksOfUserOutputDto>().Select(t => t.Id));
         Assert.Equal([1], system.GetWFTasksOfUser("petrov", "").ReadToEnumerable<GetWFTasksOfUserOutputDto>().Select(t => t.Id));
         Assert.Equal("Согласование", Assert.Single(system.GetBProcOfUser("petrov", null).ReadToEnumerable<GetBProcOfUserOutputDto>()).Description);
         var info = Assert.Single(system.GetReplListForUser("ivanov", true).ReadToEnumerable<UserReplacementForUserOutputDto>());
         // EndDate is null because no end date was given at creation.
         Assert.Equal((created.ReplacementId, "petrov", (DateTime?)null), (info.ReplacementId, info.DeputyUserLogin, info.EndDate));

         Assert.True(system.DropUserReplacement(created.ReplacementId).Success);
         // Dropping the replacement returns stage 1 to the missing user.
         Assert.Equal([1, 2], system.GetWFTasksOfUser("ivanov", null).ReadToEnumerable<GetWFTasksOfUserOutputDto>().Select(t => t.Id));
         Assert.Empty(system.GetReplacementInfo(created.ReplacementId).ReadToEnumerable<UserReplacementInfoOutputDto>());
         return 0;
      });
   }

   [Fact]
   public void AReplacementOfAnUnknownOrTheSameUserIsRefusedAndNothingIsMade()
   {
      // The insert ignores conflicts, so rerunning it against the shared database does nothing.
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name) values (3, 3, 'sidorov') on conflict do nothing");
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IUserReplacementContract>();
         // The names differ only in case and are still refused as the same user, with exactly one
         // error message.
         var same = system.CreateUserReplacement("sidorov", "SIDOROV", DateTime.Now, null, null, null, null);
         Assert.False(same.Success);
         Assert.Equal(UserReplacementMessageType.Error, Assert.Single(same.Messages).Type);
         // A deputy name with no matching user fails the check.
         Assert.False(system.CheckUserReplacement("sidorov", "nobody", null, null, null, null).Success);
         Assert.Empty(system.GetReplListForUser("sidorov", true).ReadToEnumerable<UserReplacementForUserOutputDto>());
         // Checking a drop of a replacement id that doesn't exist fails.
         Assert.False(system.CheckDropUserReplacement(999).Success);
         return 0;
      });
   }
}
