/*
 * Orders access levels from None (0) up to FullAccess (3).
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum AccessLevels
	{
		None = 0,
		Read = 1,
		ReadAndWrite = 2,
		FullAccess = 3,
	}
}
