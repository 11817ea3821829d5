/*
 * Declares checks that gate SSO sync at several levels: database, app server, user, role, unit,
 * parent unit and post. Each returns a CSharpFunctionalExtensions Result for its outcome. Users
 * can be checked by id or login, and roles by id or name.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.AccessSSO
{
	public interface IMainAccessSSO
	{
		Result CheckDoNotSyncSSOByDatabase();

		Result CheckDoNotSyncSSOByAppServer();
	}

	public interface IAccessSSOUser
	{
		Result CheckDoNotSyncSSOByUser(int id);

		Result CheckDoNotSyncSSOByUser(string login);
	}

	public interface IAccessSSORole
	{
		Result CheckDoNotSyncSSOByRole(int id);

		Result CheckDoNotSyncSSOByRole(string name);
	}

	public interface IAccessSSOUnit
	{
		Result CheckDoNotSyncSSOByUnit(int id);
		
		Result CheckDoNotSyncSSOByParentUnit(int id);
	}

	public interface IAccessSSOPost
	{
		Result CheckDoNotSyncSSOByPost(int id);
	}
}
