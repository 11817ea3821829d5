/*
 * Input for a strong object signature: the signature bytes and a sign role name.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class SignObjectStrongDto
{
	public byte[] SignBody { get; set; }

	public string SignRoleName { get; set; }
}
