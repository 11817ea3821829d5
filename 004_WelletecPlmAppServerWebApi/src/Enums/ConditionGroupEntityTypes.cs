/*
 * Kind of entity in a condition group: type, attribute, state or link type.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum ConditionGroupEntityTypes
	{
		Type = 0,
		Attribute = 1,
		State = 2,
		LinkType = 3
	}
}
