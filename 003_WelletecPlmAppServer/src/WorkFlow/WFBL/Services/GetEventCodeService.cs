/*
 * Maps a route item's state change to the stage handler code for its auto operations. The code is
 * chosen by the new state and, in two cases, also by the item type or the old state. The method
 * keeps no state.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services
{
    /// <summary>
    /// Сервис определения кода автооперации
    /// </summary>
    public sealed class GetEventCodeService
    {
        /// <summary>
        /// Получить код автооперации
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="newState"></param>
        /// <param name="oldState"></param>
        /// <returns></returns>
        public WorkflowStageHandlerCodes GetEventCode(RouteItemTypes itemType, RouteItemStates newState, RouteItemStates oldState)
        {
            // Intermediate yields Examined for stage and logical-operation stage items, Consider
            // for return items and Unknown for others. Refusal after Return yields Unknown instead
            // of Refused, while Refusal from any other old state yields Refused. Any state not
            // listed maps to Unknown.
            return newState switch
            {
                RouteItemStates.Intermediate => (itemType == RouteItemTypes.Stage
                                                 || itemType == RouteItemTypes.LogicalOperationStage
                        ? WorkflowStageHandlerCodes.Examined
                        : itemType == RouteItemTypes.Return
                            ? WorkflowStageHandlerCodes.Consider
                            : WorkflowStageHandlerCodes.Unknown),
                RouteItemStates.Refusal => (oldState == RouteItemStates.Return
                        ? WorkflowStageHandlerCodes.Unknown
                        : WorkflowStageHandlerCodes.Refused),
                RouteItemStates.SignOn => WorkflowStageHandlerCodes.Consider,
                RouteItemStates.Complete => WorkflowStageHandlerCodes.Coordinated,
                RouteItemStates.Return => WorkflowStageHandlerCodes.RefusedAndReturned,
                _ => WorkflowStageHandlerCodes.Unknown,
            };
        }
    }
 }
