/*
 * Adds process and stage event handlers through the event handler contract inside one user session
 * and checks how the lists read them back. Rows for a route, a stage of it and an operation
 * description are inserted directly. Two process handlers are added, the first is deleted and
 * another is added, and one stage handler is added. Both lists are then read as models.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.WorkflowJoin;

/// <summary> The event handlers of processes and stages (WorkFlow's IEventHandlerContract of the program), as the workflow logic reads them. </summary>
public sealed class EventHandlerTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void HandlersOfAProcessAndOfItsStageAreListedApartInTheOrderOfTheirEvent()
   {
      // Fixed ids that the inserts and the contract calls refer to; the operation's name is what
      // each handler row reports as its name.
      const int route = 501, stage = 502, check = 503;
      fixture.Database.Execute($"insert into dt_wf.routes (id, name) values ({route}, 'Согласование'); insert into dt_wf.stages (id, id_route) values ({stage}, {route}); " +
         $"insert into dt_wf.oper_descr (id, name, type) values ({check}, 'Проверка', 1)");
      var (process, ofStage) = fixture.Call(1, sp =>
      {
         var handlers = sp.GetRequiredService<IEventHandlerContract>();
         var first = handlers.AddBPEventHandler(route, check, (int)WorkflowRouteHandlerCodes.Change, (int)WorkflowHandlerTypes.Before);
         handlers.AddBPEventHandler(route, check, (int)WorkflowRouteHandlerCodes.Change, (int)WorkflowHandlerTypes.Before);
         handlers.AddStageEventHandler(stage, check, (int)WorkflowStageHandlerCodes.Coordinated, (int)WorkflowHandlerTypes.After);
         // Deleting the first process handler leaves the second at order 2, and the next one added
         // takes order 3, so orders are neither renumbered nor reused.
         handlers.DeleteEventHandler(first);
         handlers.AddBPEventHandler(route, check, (int)WorkflowRouteHandlerCodes.Change, (int)WorkflowHandlerTypes.Before);
         return (handlers.GetBPHandlerList(route).ReadToEnumerable<WorkflowRouteHandler>().ToList(),
            handlers.GetStageHandlerList(stage).ReadToEnumerable<RouteStageHandler>().ToList());
      });

      Assert.Equal([(WorkflowRouteHandlerCodes.Change, WorkflowHandlerTypes.Before, 2), (WorkflowRouteHandlerCodes.Change, WorkflowHandlerTypes.Before, 3)],
         process.Select(h => (h.Code, h.Type, h.Order)));
      Assert.All(process, h => Assert.Equal(("Проверка", check), (h.Name, h.DescriptionOperationId)));
      var handler = Assert.Single(ofStage);
      // The stage handler counts its order separately from the process handlers, starting at 1.
      Assert.Equal((WorkflowStageHandlerCodes.Coordinated, WorkflowHandlerTypes.After, 1), (handler.Code, handler.Type, handler.OrderNumber));
   }
}
