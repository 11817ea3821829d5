/*
 * Scope for distributing version privileges by stage: the main route object (0), objects attached
 * to the route (1), or to a stage (2).
 */
using System.ComponentModel;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum VersionPrivilegesByStagesAccessDistributionTypes
    {
        [Description("Основной маршрут")]
        RouteMainObject = 0,

        [Description("Объекты прикрепленные к маршруту")]
        ObjectsAttachedToRoute = 1,

        [Description("Объекты прикрепленные к этапу")]
        ObjectsAttachedToStage = 2
    }
}
