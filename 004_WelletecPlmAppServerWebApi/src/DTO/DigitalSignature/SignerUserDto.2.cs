/*
 * Row shape for a user who signed: id, login, full name, role, date, and sign type as the
 * SignTypes enum.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class SignerUserDto
{
	[Column("_USER_ID")]
	public int Id { get; set; }

	[Column("_USER_NAME")]
	public string Login { get; set; }

	[Column("_USER_FULLNAME")]
	public string FullName { get; set; }

	[Column("_ROLE")]
	public string SignRoleName { get; set; }

	[Column("_DATE")]
	public DateTime SignedDate { get; set; }

	/// <summary>
	/// Despite its name, SignRoleType holds the _SIGN_TYPE column as SignTypes.
	/// </summary>
	[Column("_SIGN_TYPE")]
	public SignTypes SignRoleType { get; set; }
}
