/*
 * Kinds of entity that a condition group can refer to, numbered 0 to 3.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums;

public enum ConditionGroupEntityTypes
{
	Type = 0,
	Attribute = 1,
	State = 2,
	LinkType = 3
}
