/*
 * Appointed access levels, with the same codes as AccessLevels (0 to 3).
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum AppointedAccessLevels
	{
		None = 0,
		Read = 1,
		ReadAndWrite = 2,
		FullAccess = 3
	}
}
