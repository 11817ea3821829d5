/*
 * Follows a process through IBPContract on the workflow fixture's database: creating one from a
 * typical route and checking it, listing processes by owner, auditor, completion, search text and
 * object, and taking and freeing a lock. Each fixture.Call runs its calls as the given user id, so
 * owner, auditor and other users see the same data differently.
 */
using System.Data;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;
using ProcessStates = AppServer.Contracts.Enums.Workflow.ProcessStates;

namespace Welletec.Plm.Tests.BPSystem;

/// <summary> The course of a process: made from a typical route, started, listed, locked and completed. </summary>
public sealed class BPSystemProcessTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void ProcessMadeFromTypicalRouteTakesItsStagesTaskAndScheme()
   {
      // Typical route 20: stage 201 with an executor, stage 202 without, and the arrows start → 201 → 202.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (21, 21, 'sidorov');
         insert into dt_wf.routes (id, name, is_typical, wf_state, task, xml_image) values (20, 'Типовой', 1, 1, 'Проверить', '<route/>');
         insert into dt_wf.stages (id, id_route, task) values (201, 20, 'Проверка'), (202, 20, 'Утверждение');
         insert into dt_wf.stage_executors (id_stage, id_user) values (201, 21);
         insert into dt_wf.route_item_seq (id_route, id_first, id_second, seq_type) values (20, null, 201, 0), (20, 201, 202, 0);
         """);
      var (route, errors, before, xml, state) = fixture.Call(21, sp =>
      {
         var bp = sp.GetRequiredService<IBPContract>();
         // The new process copies typical route 20 with new ids for its stages and takes the
         // caller, 21, as owner; it is made Active before it is checked.
         var id = (int)bp.CreateNewProcessBy("main", 0, "Проверка вала", 20);
         bp.SetStateOfProcess(id, (int)ProcessStates.Active);
         // Only the copy of stage 202 lacks an executor; the previous items of that copy are read
         // to show that the arrow between the stages was copied too.
         var errors = bp.CheckCorrectnessProcessEx(id).ReadToEnumerable<CheckCorrectnessProcessExOutputDto>().ToList();
         return (bp.GetInfoAboutRoute(id).ReadToEnumerable<GetInfoAboutRouteOutputDto>().Single(), errors,
            sp.GetRequiredService<IRouteItemsContract>().GetPrevItems(errors[0].ItemId).ToDataTable().AsEnumerable().Select(r => r.Field<string>("_TASK")).ToList(),
            (string)bp.GetXMLImageOnProcess(id, false), (ProcessStates)bp.GetStateOfProcess(id));
      });

      // The process keeps the typical route's id and task text but is not itself typical.
      Assert.Equal((21, 20, "Проверить", false), (route.OwnerId, route.TypicalRouteId, route.TaskText, route.IsTypical));
      Assert.NotNull(route.StartDate);
      // The scheme XML is copied from the typical route as it was stored.
      Assert.Equal(("<route/>", ProcessStates.Active), (xml, state));
      // The copy of stage 202 has no executor.
      var error = Assert.Single(errors);
      Assert.Equal((2, route.Id), (error.Code, error.RouteId));
      Assert.NotEqual(202, error.ItemId);
      // The arrow 201 → 202 joins the copies.
      Assert.Equal(["Проверка"], before);
   }

   [Fact]
   public void ListsShowTheUsersOwnAuditedAndCompletedProcesses()
   {
      // User 31 owns 30 (running, no stage: a warning), 31 (completed) and the typical 33; user 32 owns 32, audited by 31.
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (31, 31, 'orlov'), (32, 32, 'volkov');
         insert into dt_wf.routes (id, name, id_owner, wf_state, is_typical, date_stop) values
            (30, 'Первый', 31, 1, 0, null), (31, 'Второй', 31, 3, 0, localtimestamp), (32, 'Третий', 32, 1, 0, null), (33, 'Типовой', 31, 1, 1, null);
         insert into dt_wf.auditors (id_route, id_user) values (32, 31);
         """);
      fixture.Database.Execute("insert into dt_wf.route_docs (id_route, id_version) values (32, 35); update dt_wf.routes set pdm_id = 35 where id in (31, 33)");
      var (initial, auditing, finished, found, onObject) = fixture.Call(31, sp =>
      {
         var bp = sp.GetRequiredService<IBPContract>();
         // The initial list leaves out completed 31 and typical 33, so only 30 remains.
         return (bp.GetInitialProcessList2(true).ReadToEnumerable<GetRoutesOutputDto>().ToList(),
            bp.GetAuditingProcessList2(false).ReadToEnumerable<GetRoutesOutputDto>().Select(r => r.Id).ToList(),
            bp.GetFinishedRoutes((int)CompleteProcessesFilter.Initiator, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1))
               .ReadToEnumerable<GetCompletedRoutesOutputDto>().Select(r => r.Id).ToList(),
            bp.FindBProcesses("ТРЕТ", [(int)ProcessStates.Active], 0, DateTime.FromOADate(0), DateTime.FromOADate(0))
               .ReadToEnumerable<GetRoutesOutputDto>().Select(r => r.Id).ToList(),
            bp.GetProcessListByObjectEx(35, "").ReadToEnumerable<GetRoutesOutputDto>().Select(r => r.Id).ToList());
      });

      Assert.Equal((30, true), (Assert.Single(initial).Id, initial[0].HasWarnings));
      Assert.Equal([32], auditing);
      // Only 31 has a stop time inside the window.
      Assert.Equal([31], finished);
      Assert.Equal([32], found);
      // Object 35: the main object of 31 (and of the typical 33), attached to 32.
      Assert.Equal([31, 32], onObject);
   }

   [Fact]
   public void LockIsTheLockersUntilHeFreesIt()
   {
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name) values (41, 41, 'zaitsev'), (42, 42, 'lisin');
         insert into dt_wf.routes (id, name, id_owner) values (40, 'Блокируемый', 41);
         """);
      // User 41 takes the lock; the lambda returns 0 only because Call expects a result.
      fixture.Call(41, sp => { sp.GetRequiredService<IBPContract>().LockBProcess(40, 1); return 0; });

      var (seen, refused) = fixture.Call(42, sp =>
      {
         var bp = sp.GetRequiredService<IBPContract>();
         // User 42 sees who holds the lock, and his attempt to free it with 0 throws.
         return (bp.GetBPIsLocked(40).ReadToEnumerable<GetBPIsLockedOutputDto>().Single(), Record.Exception(() => bp.LockBProcess(40, 0)));
      });
      Assert.Equal((RouteLockedVariants.LockedFromOtherUser, "zaitsev"), (seen.RouteLockedVariant, seen.UserLoginWhoLocked));
      Assert.NotNull(refused);

      var freed = fixture.Call(41, sp =>
      {
         var bp = sp.GetRequiredService<IBPContract>();
         // When the holder frees the lock, the route is free for everyone.
         bp.LockBProcess(40, 0);
         return bp.GetBPIsLocked(40).ReadToEnumerable<GetBPIsLockedOutputDto>().Single().RouteLockedVariant;
      });
      Assert.Equal(RouteLockedVariants.RouteIsFree, freed);
   }
}
