/*
 * Row shape for a sign role with id, name and icon bytes, and IsSingle read as a bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class SignRoleDto
{
	[Column("_ROLE_ID")]
	public int Id { get; set; }

	[Column("_ROLE")]
	public string Name { get; set; }

	[Column("_ICON")]
	public byte[] Icon { get; set; }

	[Column("_IS_SINGLE")]
	public bool IsSingle { get; set; }
}
