/*
 * Runs the active wait auto operations and moves each finished wait item on along its route. For
 * every operation from the auto operation repository, it executes the operation and sets the
 * item's state through the route items contract. It then sends a direct next-stage command through
 * the workflow mediator. A failed operation throws and stops the pass.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services
{
    /// <summary>
    /// Сервис мониторинга задач ожидания
    /// </summary>
    public sealed class MonitoringTaskWaitService
    {
        private readonly IRouteItemsContract _routeItemsContract;
        private readonly AutoOperationExecutorService _autoOperationExecutorService;
        private readonly WorkflowMediator _workflowMediator;
        private readonly AutoOperationRepository _autoOperationRepository;

        /// <param name="routeItemsContract"></param>
        /// <param name="autoOperationExecutorService"></param>
        /// <param name="workflowMediator"></param>
        /// <param name="autoOperationRepository"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public MonitoringTaskWaitService(
            IRouteItemsContract routeItemsContract,
            AutoOperationExecutorService autoOperationExecutorService,
            WorkflowMediator workflowMediator,
            AutoOperationRepository autoOperationRepository
            )
        {
            // Each dependency is checked here, so a missing one fails at construction instead of
            // during monitoring.
            _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
            _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
            _workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
            _autoOperationRepository = autoOperationRepository ?? throw new ArgumentNullException(nameof(autoOperationRepository));
        }



        /// <summary>
        /// Мониторинг задач ожидания
        /// </summary>
        /// <param name="ct"></param>
        /// <exception cref="PdmException"></exception>
        public async Task MonitoringTaskWait(CancellationToken ct = default)
        {
            // The list of wait operations is fetched at the start of each call.
            var taskList = _autoOperationRepository.GetActiveOperWaitList();

            foreach(var item in taskList)
            {
                // Each item is awaited in turn, so the operations run one after another, never in
                // parallel.
                var result = await _autoOperationExecutorService.ExecuteAutoOperationInternal(item.RouteId, item.Id, ct);

                if (!result)
                {
                    // Throwing ends the loop. Items handled earlier keep their new state and
                    // transition, and later items are not attempted in this call.
                    throw new PdmException(70107, $"Автооперация ожидания с идентификатором \"{item.Id}\" бизнес-процесса \"{item.RouteId}\" завершилась с отрицательным результатом");
                }

                // The item's state is written before the transition command is sent, so the
                // next-stage handling runs after the wait item's state has changed.
                _routeItemsContract.SetItemStateSimple(item.Id, 4, 0, 0, "");

                var endTask = new StartNextStageInternalCommand(
                    item.RouteId,
                    item.Id,
                    Enums.StagesTransitionTypes.Direct
                    );

                // The send is awaited before the next wait item is executed.
                await _workflowMediator.SendAsync(endTask, ct);

            }
        }
    }
}
