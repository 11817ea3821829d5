/*
 * States of a route item. The primary codes are 0 and 2 to 10, with 1 unassigned; the many aliases
 * below reuse those codes, so they compare equal, and Enum.ToString or Enum.GetName may return any
 * name that shares a value. Codes 11 to 16 hold further states.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum RouteItemStates
    {
        None = 0,

        [Display(Name = "Назначено")]
        Given = 2,

        [Display(Name = "Выполняется")]
        InProgress,

        [Display(Name = "Выполнено")]
        Complete,

        [Display(Name = "Приостановлено")]
        Suspended,

        [Display(Name = "Отклонено")]
        Rejected,

        [Display(Name = "Отложено")]
        Postponed,

        [Display(Name = "Отклонено с беком")]
        RejectedAndRollback,

        /// <summary>
        /// Code 9, shared with the alias Waiting.
        /// </summary>
        CompleteWithNoBranch,

        /// <summary>
        /// Code 10; StageStates gives its SuspendedAndProcessStopped the same number.
        /// </summary>
        SuspendedAndProcessStopped,

        // The names the workflow business logic (003 WorkFlow/WFBL) gives the same codes.
        NotStarted = None,
        rsReadyToStart = None,
        Started = Given,
        Assigned = Given,
        SignOn = Given,
        Ready = Given,
        Performing = InProgress,
        Performed = InProgress,
        AtWork = InProgress,
        Intermediate = InProgress,
        Agreed = Complete,
        Complited = Complete,
        Paused = Suspended,
        Refused = Rejected,
        Refusal = Rejected,
        Rework = Postponed,
        Return = RejectedAndRollback,
        Frozen = RejectedAndRollback,
        RejectedWork = RejectedAndRollback,
        Waiting = CompleteWithNoBranch,
        Canceled = SuspendedAndProcessStopped,
        Cancelled = SuspendedAndProcessStopped,

        // States the workflow business logic names that have no code among 0-10 above.
        Approval = 11,
        /// <summary>
        /// These take their values by counting on from Approval, 12 to 16, so inserting a member
        /// here renumbers every state after it.
        /// </summary>
        Approvingprocess,
        Agreement,
        Agreementprocess,
        rsFinishedWithError,
        rsRejectedWithError
    }
}
