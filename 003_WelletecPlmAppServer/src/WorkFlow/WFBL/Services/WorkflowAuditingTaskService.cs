/*
 * Finds overdue stages in running business processes and moves them on by time limit. For each
 * active route it reads the start date, then checks every stage that is at work, in rework,
 * assigned or rejected. If the calendar data shows such a stage is overdue, it sends an
 * expired-task notification and then asks the mediator to start the next stage with a time-limit
 * transition. A failed route lookup or a missing start date throws PdmException 70103 and stops
 * the scan for all remaining routes.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteTasks;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Helpers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

/// <summary>
/// Сервис для обработки задач, связанных с аудитом workflow.
/// </summary>
public sealed class WorkflowAuditingTaskService
{
    private readonly RouteRepository _routeRepository;

    private readonly WorkflowNotificationService _workflowNotificationService;

    private readonly WorkflowMediator _workflowMediator;

    private readonly RouteItemRepository _routeItemRepository;

    private readonly WorkflowCalendarRepository _workflowCalendarRepository;
    
    public WorkflowAuditingTaskService(RouteRepository routeRepository, WorkflowNotificationService workflowNotificationService, WorkflowMediator workflowMediator, RouteItemRepository routeItemRepository, WorkflowCalendarRepository workflowCalendarRepository)
    {
        // Every dependency is required, so a null argument throws at construction rather than on
        // first use.
        _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
        _workflowNotificationService = workflowNotificationService ?? throw new ArgumentNullException(nameof(workflowNotificationService));
        _workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        _workflowCalendarRepository = workflowCalendarRepository ?? throw new ArgumentNullException(nameof(workflowCalendarRepository));
    }

    #region Методы

    /// <summary>
    /// Проверяет просроченые задачи и выполняет переход по продолжению
    /// </summary>
    /// <param name="ct">Токен отмены</param>
    public async Task AuditingTask(CancellationToken ct = default)
    {
        var dateBPStart = DateTime.MinValue;
        var listRoutes = _routeRepository.GetActiveBP();
        foreach (var route in listRoutes)
        {
            
            var routeId = route.Id;
            // The start date is taken from this per-route lookup, not from the active-route list
            // item.
            var routeInfoRes = _routeRepository.GetById(routeId);
            if (routeInfoRes.IsFailure)
            {
                throw new PdmException(70103, routeInfoRes.Error);
            }
            if (!routeInfoRes.Value.StartDate.HasValue)
            {
                throw new PdmException(70103, $"Бизнес-процесс с идентификатором \"{routeInfoRes.Value.Id}\" не имеет дату старта (запуска).");
            }
            // The start date is overwritten for each route, so all stages of this route are
            // measured from this route's own start.
            dateBPStart = routeInfoRes.Value.StartDate.Value;


            var listStages = _routeItemRepository.GetStagesOfBP(routeId);

            foreach (var stage in listStages)
            {
                switch (stage.State)
                {
                    case RouteItemStates.AtWork:
                    case RouteItemStates.Rework:
                    case RouteItemStates.Assigned:
                    case RouteItemStates.RejectedWork:
                    {
                        // If CollectInfo returns false, the stage is skipped with no notification
                        // and no transition.
                        if (_workflowCalendarRepository.CollectInfo(routeId, stage.Id, stage.Type, dateBPStart, out var term, out var dates, out var calendar))
                        {
                            if (WorkflowCalendarDatesHelper.CheckStageOverDue(term, dates, calendar))
                            {
                                // The notification goes out before the transition command, so it
                                // is sent even if the command later fails.
                                _workflowNotificationService.SendNotification(WorkflowNotificationTypes.nt7_TaskExpired, routeId, stage.Id, 0, "");
                                var command = new StartNextStageInternalCommand(routeId, stage.Id, StagesTransitionTypes.TimeLimit);
                                // Each command is awaited inside the loop, so stages are processed
                                // one at a time and an exception here ends the whole scan; ct is
                                // used only by this call.
                                await _workflowMediator.SendAsync(command, ct);
                            }
                        }
                        
                        break;
                    }
                    default:
                        // Any other stage state is ignored, and the loop moves to the next stage.
                        continue;
                }
            }
        }
    }
    #endregion
}
