/*
 * Full-tree link direction codes: Down is 0 and Horizontal is 2.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum DynamicFullTreeLinkDirections
	{
		Down = 0,
		Horizontal = 2
	}
}
