/*
 * Transition kinds between route items: direct (0), reverse (1) and stage time-limit violation
 * (4); 2 and 3 have no member here, while RouteItemSequenceTypes_V2 uses them for agreed and not
 * agreed.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum RouteItemSequenceTypes
    {
        [Display(Name = "Прямое")]
        Direct = 0,

        [Display(Name = "Обратное")]
        Reverse,

        /// <summary>
        /// Нарушение предельного срока этапа
        /// </summary>
        [Display(Name = "Нарушение предельного срока этапа")]
        TimeLimitViolation = 4
    }
}
