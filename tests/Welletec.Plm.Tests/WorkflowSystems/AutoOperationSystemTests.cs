/*
 * Exercises the auto-operation contract and the description repository inside user sessions on a
 * shared database. The first test creates an operation through the old insert-or-update call,
 * attaches a variable packet and links the operation to a typical and a non-typical route. It then
 * reads the descriptions, the typical routes that use the operation and the conditions. The second
 * test compares the old call with the create and update calls on an unknown type and on the
 * finishing flag.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations;
using Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Xunit;

namespace Welletec.Plm.Tests.WorkflowSystems;

/// <summary> The descriptions of auto-operations and conditions, as the program's AutoOperationSystem keeps them. </summary>
public sealed class AutoOperationSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void DescriptionsOfAutoOperationsAreListedWithTheirVariablesAndTypicalRoutes()
   {
      fixture.Database.Execute("insert into dt_wf.routes (id, name, is_typical, wf_state) values (1, 'Согласование', 1, 2), (2, 'Запуск', 0, 0)");
      var (list, routes, conditions) = fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IAutoOperationContract>();
         // Passed by ref as null, the insert-or-update call creates the operation and writes the
         // new id back; passing that id again updates the same operation.
         object id = null;
         system.InsUpdAutoOperation("Отправить", 1, 1, 0, "Route.Finish()", ref id);
         system.AddOperParams((int)id, "<DATAPACKET><ROWDATA><ROW _VARTYPE=\"Целое число\" _VARNAME=\"Срок\" _VALUE=\"5\" _READONLY=\"FALSE\"/></ROWDATA></DATAPACKET>");
         // Only route 1 is marked typical, so only it is listed among the typical routes that use
         // the operation.
         fixture.Database.Execute($"insert into dt_wf.oper_inst (id_oper_descr, id_route) values ({id}, 1), ({id}, 2)");
         var repository = sp.GetRequiredService<AutoOperationDescriptionsRepository>();
         return (repository.GetDescriptions(GetAutoOperationListModes.AutoOperation), system.GetOperDescrTBPList((int)id).ReadToEnumerable<GetOperDescrTBPListOutputDto>().ToList(),
            repository.GetDescriptions(GetAutoOperationListModes.Condition));
      });

      var operation = Assert.Single(list);
      Assert.Equal("Отправить", operation.Name);
      Assert.Equal("Route.Finish()", operation.Script);
      Assert.True(operation.IsAllowed);
      // The operation counts as finishing because the old path computes the flag from its script.
      Assert.True(operation.IsFinishing);
      var variable = Assert.Single(operation.Variables);
      Assert.Equal(("Срок", "5"), (variable.Name, variable.Value));
      Assert.Equal("Согласование", Assert.Single(routes).Name);
      Assert.Empty(conditions);
   }

   [Fact]
   public void UnknownTypesAndTheFinishingFlagFollowEachPathsRule()
   {
      var rows = fixture.Call(2, sp =>
      {
         var system = sp.GetRequiredService<IAutoOperationContract>();
         // The old path stores an unknown type as a condition and recomputes the flag from the script.
         object id = null;
         system.InsUpdAutoOperation("Проверка", 7, 1, 0, "route.finish", ref id);
         system.InsUpdAutoOperation("Проверка", 7, 0, 0, "Route.Next()", ref id);
         // Create rejects an unknown type before writing; Update never clears the flag.
         Assert.ThrowsAny<Exception>(() => system.CreateAutoOperation("Лишняя", 2, true, null, "", false));
         var created = system.CreateAutoOperation("Завершить", 1, true, null, "", true);
         system.UpdateAutoOperation(created, "Завершить", 1, false, null, "Route.Next()", false);
         // Access is granted apart from create and update, and the list then shows the operation
         // as allowed.
         system.SetOperAccessible(created, 1);
         return system.GetAutoOperationList(0).ReadToEnumerable<GetAutoOperationListOutputDto>()
            .Concat(system.GetAutoOperationList(1).ReadToEnumerable<GetAutoOperationListOutputDto>()).ToList();
      });

      // The first test's operation may remain in the shared database, so it is left out before
      // comparing.
      Assert.Equal(new[] { ("Проверка", false, false), ("Завершить", true, true) },
         rows.Where(r => r.Name != "Отправить").Select(r => (r.Name, r.IsFinishing, r.IsAllowed)));
   }
}
