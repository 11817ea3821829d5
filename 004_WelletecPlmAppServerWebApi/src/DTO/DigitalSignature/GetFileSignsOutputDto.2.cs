/*
 * Row shape for one stored file signature: the signature bytes plus an int sign type and an int
 * content version.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public class GetFileSignsOutputDto
{
	[Column("_SIGN")]
	public byte[] Sign { get; set; }

	[Column("_SIGN_TYPE")]
	public int SignType { get; set; }

	/// <summary>
	/// SignVersion is an int here; the load DTOs use the SignContentVersions enum for it.
	/// </summary>
	[Column("_SIGN_VERSION")]
	public int SignVersion { get; set; }
}
