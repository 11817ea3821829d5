/*
 * Input for loading a simple file signature: its content version, the signature bytes, and the
 * signers, each with login, full name, role and date.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class LoadSimpleFileSignDto
{
	public SignContentVersions SignVersion { get; set; }
	public byte[] SignBody { get; set; }
	public FileSignerForLoadDto[] Signers { get; set; }

	/// <summary>
	/// Nested signer record; Signers has no initializer, so it is null unless set.
	/// </summary>
	public sealed class FileSignerForLoadDto
	{
		public string Login { get; set; }
		public string FullName { get; set; }
		public string SignRoleName { get; set; }
		public DateTime SignDate { get; set; }
	}
}
