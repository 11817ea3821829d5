/*
 * Row shape for one signer of a file: user id, login, full name, sign role, date and a numeric
 * sign type.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public class GetFileSignersOutputDto
{
	[Column("_USER_ID")]
	public int UserId { get; set; }

	[Column("_USER_NAME")]
	public string UserName { get; set; }

	[Column("_USER_FULLNAME")]
	public string UserFullName { get; set; }

	[Column("_ROLE")]
	public string Role { get; set; }

	[Column("_DATE")]
	public DateTime Date { get; set; }

	/// <summary>
	/// SignType is a plain int here, while SignerUserDto reads the same column into the SignTypes
	/// enum.
	/// </summary>
	[Column("_SIGN_TYPE")]
	public int SignType { get; set; }
}
