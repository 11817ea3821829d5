/*
 * Row with a role id and name plus an integer IsAdmin field, tagged with their column names.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class GetStructureStateTransitRolesOutputDto
    {
        [Column("_ID_ROLE")]
        public int IdRole { get; set; }

        [Column("_ROLENAME")]
        public string RoleName { get; set; } = null!;

        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }
    }
}
