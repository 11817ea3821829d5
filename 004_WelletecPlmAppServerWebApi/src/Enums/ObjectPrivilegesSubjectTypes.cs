/*
 * Subject of an object privilege: user, post or unit, coded 0 to 2.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum ObjectPrivilegesSubjectTypes
	{
		User = 0,
		Post = 1,
		Unit = 2
	}
}
