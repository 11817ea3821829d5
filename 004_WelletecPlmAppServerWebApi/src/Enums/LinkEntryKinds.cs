/*
 * A link entry is either generic (0) or discrete (1).
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum LinkEntryKinds
	{
		Generic = 0,
		Discrete = 1
	}
}
