/*
 * A role as an id and a name, read from the _ID_ROLE and _ROLENAME columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetStateTransitionRolesOutputDto
{
    [Column("_ID_ROLE")]
    public int RoleId { get; set; }

    [Column("_ROLENAME")]
    public string RoleName { get; set; }
}
