using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    /// <summary>
    /// Yes and No fill 2 and 3, so each RouteItemSequenceTypes value casts to the same-named member
    /// here; a member added after No would also get 4.
    /// </summary>
    public enum RouteItemSequenceTypes_V2
    {
        /// <summary>
        /// Прямое согласование
        /// </summary>
        [Display(Name = "Прямое")]
        Direct = 0,

        /// <summary>
        /// Обратное согласование
        /// </summary>
        [Display(Name = "Обратное")]
        Reverse,

        /// <summary>
        /// Согласовано
        /// </summary>
        [Display(Name = "Согласовано")]
        Yes,

        /// <summary>
        /// Нарушено
        /// </summary>
        [Display(Name = "Не согласовано")]
        No,

        /// <summary>
        /// Нарушение предельного срока этапа
        /// </summary>
        [Display(Name = "Нарушение предельного срока этапа")]
        TimeLimitViolation = 4,

        // The names the workflow business logic (003 WorkFlow/WFBL) gives the same links;
        // NoTransition is no link (-1, as SeqTypeCode.Unknown).
        Echo = Direct,
        Origin = Reverse,
        Insignificant = Yes,
        Significant = No,
        TimeLimit = TimeLimitViolation,
        NoTransition = -1
    }
}
