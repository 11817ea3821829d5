/*
 * Groups route items: auto operations (0), stages or multitasks (1), subflows (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum RouteItemGroupTypes
    {
        AutoOperation = 0,

        StageOrMultiTask,

        SubFlow
    }
}
