/*
 * Row shape for a sign role held by a user: id, name, icon bytes and IsSingle.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public class GetSignRolesByUserOutputDto
{
	[Column("_ROLE_ID")]
	public int RoleId { get; set; }

	[Column("_ROLE")]
	public string Role { get; set; }

	[Column("_ICON")]
	public byte[] Icon { get; set; }

	/// <summary>
	/// IsSingle is an int here but a bool in SignRoleDto for the same column.
	/// </summary>
	[Column("_IS_SINGLE")]
	public int IsSingle { get; set; }
}
