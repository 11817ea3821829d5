/*
 * Input for a strong file signature: the signature bytes and a sign role name.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class SignFileStrongDto
{
	public byte[] SignBody { get; set; }
	public string SignRoleName { get; set; }
}
