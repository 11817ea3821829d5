/*
 * Row shape for one signer of an object, with the same columns and types as
 * GetFileSignersOutputDto.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public class GetObjectSignersOutputDto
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
	/// SignType is an int here, unlike the SignTypes enum that SignerUserDto uses for the same
	/// column.
	/// </summary>
	[Column("_SIGN_TYPE")]
	public int SignType { get; set; }
}
