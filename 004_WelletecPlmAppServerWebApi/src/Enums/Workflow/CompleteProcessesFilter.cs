/*
 * Filters completed processes by the user's role: all (0), initiator (1), auditor (2), or either
 * of the two (3), the last being 1 and 2 combined bitwise.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum CompleteProcessesFilter
    {
        [Display(Name = "Все процессы")]
        All = 0,
        
        [Display(Name = "Процессы инициатором которых является пользователь")]
        Initiator = 1,

        [Display(Name = "Процессы в качестве аудитора которых является пользователь")]
        Auditor = 2,

        [Display(Name = "Процессы, где пользователь является инициатором или аудитором")]
        InitiatorOrAuditor = 3
    }
}
