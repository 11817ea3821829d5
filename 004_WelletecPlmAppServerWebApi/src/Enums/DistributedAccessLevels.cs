/*
 * Distributed access has only two levels: None (0) and Read (1).
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum DistributedAccessLevels
	{
		None = 0,
		Read = 1
	}
}
