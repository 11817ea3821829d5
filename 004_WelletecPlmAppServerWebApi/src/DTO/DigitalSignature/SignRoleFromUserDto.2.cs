/*
 * Like SignRoleDto, but paired with the _SIGNROLE_ID, _SIGNROLE_NAME and _SIGNROLE_ICON columns;
 * _IS_SINGLE still maps to a bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class SignRoleFromUserDto
{
	[Column("_SIGNROLE_ID")]
	public int Id { get; set; }

	[Column("_SIGNROLE_NAME")]
	public string Name { get; set; }

	[Column("_SIGNROLE_ICON")]
	public byte[] Icon { get; set; }

	[Column("_IS_SINGLE")]
	public bool IsSingle { get; set; }
}
