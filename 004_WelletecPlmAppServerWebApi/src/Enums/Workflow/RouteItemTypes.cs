using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    /// <summary>
    /// Explicit numbers with 3 unused; several enums copy these values.
    /// </summary>
    public enum RouteItemTypes
    {
        Operation = 0,
        Stage = 1,
        SubFlow = 2,
        InlineProcess = 3,
        AutoOperationCondition = 4,
        AutoOperation = 5,
        AutoOperationWait = 6,
        MultiTask = 7,
        SimpleTask = 8,

        // The names the workflow business logic (003 WorkFlow/WFBL) gives the same types; Return
        // and LogicalOperationStage are the other two rollback targets beside Stage (types 1, 2, 7,
        // as RouteItemsSystem rolls back to).
        RootItem = Operation,
        Activity = Stage,
        Task = Stage,
        SubProcess = SubFlow,
        Subflow = SubFlow,
        Return = SubFlow,
        ExclusiveGateway = AutoOperationCondition,
        OperationWaiting = AutoOperationWait,
        AutoOperationWaitComplect = AutoOperationWait,
        Multitask = MultiTask,
        LogicalOperationStage = MultiTask
    }
}
