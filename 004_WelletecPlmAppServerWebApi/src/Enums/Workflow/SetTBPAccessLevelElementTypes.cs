/*
 * Element kinds for setting TBP access level: post (1), unit (2), role (3); 0 has no member.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum SetTBPAccessLevelElementTypes
    {
        [Display(Name = "Должность")]
        Post = 1,

        [Display(Name = "ОП")]
        Unit,

        [Display(Name = "Роль")]
        Role
    }
}
