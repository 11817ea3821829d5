/*
 * A role as an id and a name, read from _ROLE_ID and _ROLE.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetSignRolesForGroupOutputDto
{
    [Column("_ROLE_ID")]
    public int RoleId { get; set; }

    [Column("_ROLE")]
    public string Role { get; set; }
}
