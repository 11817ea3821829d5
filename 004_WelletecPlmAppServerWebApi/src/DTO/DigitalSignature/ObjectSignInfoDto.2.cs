/*
 * Row shape naming an object version and the enum sign type and content version of its signature.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class ObjectSignInfoDto
{
	/// <summary>
	/// The _ID_OBJECT column fills a property named VersionId.
	/// </summary>
	[Column("_ID_OBJECT")]
	public int VersionId { get; set; }

	[Column("_SIGN_TYPE")]
	public SignTypes SignType { get; set; }

	[Column("_SIGN_VERSION")]
	public SignContentVersions SignVersion { get; set; }
}
