/*
 * Declares a user check that can be called by numeric id or by login string, returning a Result.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.AccessSSO
{
    public interface IAccessSSOUser
    {
        Result CheckDoNotSyncSSOByUser(int id);
        Result CheckDoNotSyncSSOByUser(string login);
    }
}
