/*
 * Same shape as LoadSimpleFileSignDto, but for an object signature: content version, signature
 * bytes and the signer list.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class LoadSimpleObjectSignDto
{
	public SignContentVersions SignVersion { get; set; }

	public byte[] SignBody { get; set; }

	public ObjectSignerForLoadDto[] Signers { get; set; }

	/// <summary>
	/// Signer record with the same fields as FileSignerForLoadDto.
	/// </summary>
	public sealed class ObjectSignerForLoadDto
	{
		public string Login { get; set; }
		public string FullName { get; set; }
		public string SignRoleName { get; set; }
		public DateTime SignDate { get; set; }
	}
}
