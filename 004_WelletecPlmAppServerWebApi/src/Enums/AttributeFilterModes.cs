/*
 * Attribute filter: all (0), only simple (1) or only system (2).
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum AttributeFilterModes
	{
		All = 0,
		OnlySimple = 1,
		OnlySystem = 2
	}
}
