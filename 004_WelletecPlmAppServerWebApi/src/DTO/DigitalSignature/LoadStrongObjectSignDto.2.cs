/*
 * Input for loading a strong object signature: only its content version and signature bytes, with
 * no signer list.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class LoadStrongObjectSignDto
{
	public SignContentVersions SignVersion { get; set; }

	public byte[] SignBody { get; set; }
}
