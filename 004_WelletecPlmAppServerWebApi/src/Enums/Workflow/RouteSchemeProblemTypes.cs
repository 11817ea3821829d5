/*
 * Severity of a route scheme problem: error (0, the default) or warning (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum RouteSchemeProblemTypes
    {
        [Display(Name = "Ошибки")]
        Error,

        [Display(Name = "Предупреждения")]
        Warning
    }
}
