/*
 * Row for one role tied to a structure state transition: the role id and name, plus an integer
 * admin flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class GetStructureStateTransitRolesOutputDto
{
    [Column("_ID_ROLE")]
    public int IdRole { get; set; }
    
    [Column("_ROLENAME")]
    public string RoleName { get; set; }
    
    [Column("_IS_ADMIN")]
    public int IsAdmin { get; set; }
}
