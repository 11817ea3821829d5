/*
 * One sign role as an id and a name, read from the _SIGNROLE_ID and _SIGNROLE_NAME columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetObligateTypeSignRolesOutputDto
{
    [Column("_SIGNROLE_ID")]
    public int SignRoleId { get; set; }

    [Column("_SIGNROLE_NAME")]
    public string SignRoleName { get; set; }
}
