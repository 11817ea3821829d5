/*
 * Full details of one signature: enum type and content version, validity, the signer's login, name
 * and role, the date, and the certificate's issuer, expiry, serial number, chain status and raw
 * bytes.
 */
using System.ComponentModel.DataAnnotations;

using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class SignInfoDto
{
	[Column("_SIGN_TYPE")]
	public SignTypes SignType { get; set; }

	[Column("_SIGN_VERSION")]
	public SignContentVersions SignVersion { get; set; }

	[Column("_IS_VALID")]
	public bool IsValid { get; set; }

	/// <summary>
	/// The _USER_NAME column fills UserLogin, and _ROLE below fills SignRoleName.
	/// </summary>
	[Column("_USER_NAME")]
	public string UserLogin { get; set; }

	[Column("_USER_FULLNAME")]
	public string UserFullName { get; set; }

	[Column("_ROLE")]
	public string SignRoleName { get; set; }

	[Column("_DATE")]
	public DateTime SignDate { get; set; }

	[Column("_ISSUER_NAME")]
	public string IssuerName { get; set; }

	/// <summary>
	/// ValidDate is nullable, so it can hold no expiry date at all.
	/// </summary>
	[Column("_VALID_TO")]
	public DateTime? ValidDate { get; set; }

	[Column("_SERIAL_NUMBER")]
	public string SerialNumber { get; set; }

	[Column("_CHAIN_STATUS")]
	public CertificateChainStatusFlags ChainStatus { get; set; }

	[Column("_CERTIFICATE")]
	public byte[] Certificate { get; set; }
}
