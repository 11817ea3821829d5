/*
 * Decision on a route multitask: none (0), approve (1), or send back for rework (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum RouteMultitaskDecisionTypes
    {
        None = 0,

        [Display(Name = "Согласовать")]
        Complete,

        [Display(Name = "На доработку")]
        Rejected
    }
}
