/*
 * Kinds of right holder for a typical route group: user (0), post, unit and role, the last three
 * sharing codes 1 to 3 with SetTBPAccessLevelElementTypes.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{

    public enum TypicalRoutesGroupRightElementTypes
    {
        User = 0,

        [Display(Name = "Должность")]
        Post,

        [Display(Name = "ОП")]
        Unit,

        [Display(Name = "Роль")]
        Role
    }
}
