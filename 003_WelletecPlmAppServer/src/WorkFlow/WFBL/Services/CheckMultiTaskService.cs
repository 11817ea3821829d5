/*
 * Resolves what happens when a route item in multi-task mode reaches a decision. It reads the
 * decision stored for the item, then completes the item, rolls the route back to an earlier origin
 * item, or marks the item refused. State changes are not made directly but sent as commands
 * through the workflow mediator. Reads go through the route items contract and the route item
 * repository. A rollback is only sent after the auto operation on the return line reports success.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services
{
    /// <summary>
    /// Сервис проверки многозадачности
    /// </summary>
    public sealed class CheckMultiTaskService
    {
        /// <summary>
        /// Supplies the stored decision, the item state after validation, and the stages on a
        /// return path.
        /// </summary>
        private readonly IRouteItemsContract _routeItemsContract;
        /// <summary>
        /// Dispatches the state-change and rollback commands, and each send is awaited.
        /// </summary>
        private readonly WorkflowMediator _workflowMediator;
        private readonly RouteItemRepository _routeItemRepository;
        private readonly AutoOperationExecutorService _autoOperationExecutorService;


        /// <summary>
        /// ctoк
        /// </summary>
        /// <param name="routeItemsContract"></param>
        /// <param name="workflowMediator"></param>
        /// <param name="routeItemRepository"></param>
        /// <param name="autoOperationExecutorService"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public CheckMultiTaskService(
            IRouteItemsContract routeItemsContract,
            WorkflowMediator workflowMediator,
            RouteItemRepository routeItemRepository,
            AutoOperationExecutorService autoOperationExecutorService
            )
        {
            // Each dependency is checked here, so a missing one fails at construction instead of
            // in the middle of a decision.
            _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
            _workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
            _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
            _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
        }



        /// <summary>
        /// Обработка многозадачности
        /// </summary>
        /// <param name="routeId"></param>
        /// <param name="routeItemId"></param>
        /// <param name="message"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public async Task<int> CheckMultiTask(int routeId, int routeItemId, string message, CancellationToken ct = default)
        {
            // Последовательность действий соответствует алгоритму
            var decision = (MultiTaskDecisions)_routeItemsContract.GetMultiTaskDecisionResult(routeItemId);
            // The decision's own integer value is the default result, so the Return and Complete
            // branches and any decision outside the switch return it unchanged.
            int newCountTask = (int)decision;

            switch (decision)
            {
                // Валидация этапа в режиме многозадачности
                case MultiTaskDecisions.IsValidationStage:
                    var validationStage = new SetTaskStateInternalCommand(
                        routeId,
                        routeItemId,
                        RouteItemStates.Complete,
                        message,
                        true);

                    // The command is awaited before the state is read, so the check below sees the
                    // state the command left.
                    await _workflowMediator.SendAsync(validationStage, ct);
                    var state = _routeItemsContract.GetItemState(routeItemId);

                    // If the item is not Complete after the command, the result becomes -1 instead
                    // of the decision value.
                    if ((RouteItemStates)state != RouteItemStates.Complete)
                    {
                        newCountTask = -1;
                    }

                    break;

                // положительное решение по возвращению
                case MultiTaskDecisions.Return:
                    // Only the first next item linked with the Origin sequence type is taken as
                    // the return target; further matches are ignored, and no match leads to
                    // refusal below.
                    GetNextItemsDto nextItemData = _routeItemRepository.GetNextItems(routeItemId).FirstOrDefault(x => x.SequenceType == RouteItemSequenceTypes_V2.Origin);

                    if (nextItemData != null)
                    {
                        // A null IsActive counts as inactive, so the return is refused.
                        bool canReturn =  nextItemData.IsActive.HasValue && nextItemData.IsActive.Value;
                        
                        // Only stage, logical-operation stage and return items accept a return; an
                        // active item of any other type is treated like an inactive one and leads
                        // to refusal.
                        canReturn = canReturn && 
                            (nextItemData.Type == RouteItemTypes.Stage 
                            || nextItemData.Type == RouteItemTypes.LogicalOperationStage
                            || nextItemData.Type == RouteItemTypes.Return);

                        // Если разрешен возврат на активную автооперацию, то выполняем ее
                        if (canReturn)
                        {
                            // Runs the auto operation on the line from this item back to the
                            // target before any rollback is sent.
                            var execResult = await _autoOperationExecutorService.ExecuteAutoOperationOnReturnLine(routeId, routeItemId, nextItemData.Id, ct);

                            // When the auto operation reports false, no command is sent, the
                            // item's state is left as it was, and the method still returns the
                            // decision value.
                            if (execResult)
                            {
                                // Carries the operation ids of the stages between the current item
                                // and the target, joined by GetReturnedTasks.
                                var backStage = new RollBackStagesCommand(
                                    routeId,
                                    routeItemId,
                                    nextItemData.Id,
                                    GetReturnedTasks(routeItemId, nextItemData.Id),
                                    message
                                    );
                                await _workflowMediator.SendAsync(backStage, ct);
                            }
                        }
                        else
                        {
                            // A target that is inactive or of a non-returnable type ends the
                            // current item with Refusal instead of a rollback.
                            var endVal = new SetTaskStateInternalCommand(
                            routeId,
                            routeItemId,
                            RouteItemStates.Refusal,
                            message,
                            true
                            );
                            await _workflowMediator.SendAsync(endVal, ct);
                        }

                    }
                    else
                    {
                        // With no origin item to go back to, the item is refused the same way.
                        var endVal = new SetTaskStateInternalCommand(
                            routeId,
                            routeItemId,
                            RouteItemStates.Refusal,
                            message,
                            true
                            );
                        await _workflowMediator.SendAsync(endVal, ct);
                    }

                    break;

                // Положительное решение по завершению 
                case MultiTaskDecisions.Complete:
                    // Complete needs no action here; only the decision value is returned.
                    break;
            }

            return newCountTask;
        }

        /// <summary>
        /// Получить id операций всех этапов по результату функции и WFGetStagesOnPath
        /// </summary>
        /// <returns></returns>
        private string GetReturnedTasks(int startId, int finishId)
        {
            
            // Reads the stages on the path from startId to finishId and keeps only each one's
            // OperationId, in the order they are read.
            var result = _routeItemsContract.GetStagesOnPath(startId, finishId).ReadToEnumerable<GetStagesOnPathOutputDto>()
                .Select(x => x.OperationId)
                .ToList();  

            // Ids 12 and 15 become "12;15"; an empty path gives an empty string.
            return string.Join(';', result);
        }
    }
}
