/*
 * Output of a rights query: roles, posts and units together (0, the default), or users (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum TypicalRoutesOrGroupRightsOutputModes
    {
        [Display(Name = "Роли, должности и ОП")]
        Roles_And_Posts_And_Units,

        Users
    }
}
