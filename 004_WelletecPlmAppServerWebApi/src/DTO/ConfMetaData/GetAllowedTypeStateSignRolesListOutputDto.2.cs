/*
 * Row shape for one allowed sign role: its id and its name, each paired with a named column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetAllowedTypeStateSignRolesListOutputDto
{
	[Column("_SIGNROLE_ID")]
	public int SignRoleId { get; set; }

	[Column("_SIGNROLE_NAME")]
	public string SignRoleName { get; set; }
}
