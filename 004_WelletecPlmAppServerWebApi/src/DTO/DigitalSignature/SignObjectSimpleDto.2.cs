/*
 * Input for a simple object signature, naming only the sign role.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class SignObjectSimpleDto
{
	public string SignRoleName { get; set; }
}
