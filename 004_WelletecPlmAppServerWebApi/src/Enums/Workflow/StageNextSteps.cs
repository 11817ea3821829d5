/*
 * How far a stage moves on: none (0), one stage (1), or several stages (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum StageNextSteps
    {
        None = 0,

        [Display(Name = "На один этап")]
        One,

        [Display(Name = "На несколько этапов")]
        Several
    }
}
