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
        SimpleTask = 8
    }
}
