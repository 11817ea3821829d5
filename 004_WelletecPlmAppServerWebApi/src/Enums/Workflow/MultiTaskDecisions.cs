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
        Rejected,

        // The names the workflow business logic (003 WorkFlow/WFBL) gives the same decisions;
        // IsValidationStage (every worker decided, the stage is to be completed) has no code above.
        Agreed = Complete,
        Completed = Complete,
        Performed = Complete,
        Return = Rejected,
        IsValidationStage
    }
}
