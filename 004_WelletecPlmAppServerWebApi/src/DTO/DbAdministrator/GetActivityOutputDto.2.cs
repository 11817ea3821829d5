/*
 * Row shape for one user session: user id, login and full name, host and computer name, a session
 * Guid, and two timestamps.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DbAdministrator;

public class GetActivityOutputDto
{
	[Column("_ID_USER")]
	public int IdUser { get; set; }

	[Column("_NAME")]
	public string Name { get; set; }

	[Column("_FULLNAME")]
	public string FullName { get; set; }

	[Column("_HOST")]
	public string Host { get; set; }

	[Column("_UTC_DATE")]
	public DateTime UtcDate { get; set; }

	[Column("_COMP_NAME")]
	public string ComputerName { get; set; }

	/// <summary>
	/// SessionId is a Guid here, whereas KillSessionsInputDto sends session ids as strings.
	/// </summary>
	[Column("_SESSION_ID")]
	public Guid SessionId { get; set; }

	[Column("_LAST_LOGIN_DATE")]
	public DateTime LastLoginDate { get; set; }
}
