/*
 * Signing is allowed to all, prohibited or restricted, coded 0 to 2.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum AllowedSignRoleTypes
	{
		AllowedToAll = 0,
		Prohibited = 1,
		AllowedWithRestrictions = 2
	}
}
