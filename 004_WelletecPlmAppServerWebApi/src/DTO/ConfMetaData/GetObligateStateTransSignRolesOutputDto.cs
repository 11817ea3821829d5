/*
 * One sign role as an id and a name; GetObligateTypeSignRolesOutputDto maps the same two columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetObligateStateTransSignRolesOutputDto
{
    [Column("_SIGNROLE_ID")]
    public int SignRoleId { get; set; }

    [Column("_SIGNROLE_NAME")]
    public string SignRoleName { get; set; }
}
