using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    /// <summary>
    /// Same names and numbers as RouteMultitaskDecisionTypes: None 0, Complete 1, Rejected 2.
    /// </summary>
    public enum MultiTaskDecisions
    {
        None = 0,

        [Display(Name = "Согласовать")]
        Complete,

        [Display(Name = "На доработку")]
        Rejected
    }
}
