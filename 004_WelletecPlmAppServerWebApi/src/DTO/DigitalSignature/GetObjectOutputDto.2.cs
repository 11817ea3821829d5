/*
 * Holds only the signature content bytes paired with the _CONTENT column.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class GetObjectOutputDto
{
	[Column("_CONTENT")]
	public byte[] SignContent { get; set; }
}
