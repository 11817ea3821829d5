/*
 * Entry kind in a typical route group tree: a group (0) or a single template (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum TypicalRouteGroupItemTypes
    {
        [Display(Name = "Группа")]
        Group = 0,

        [Display(Name = "Шаблон")]
        Single
    }
}
