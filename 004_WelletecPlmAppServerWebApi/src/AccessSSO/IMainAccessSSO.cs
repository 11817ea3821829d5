/*
 * Declares two checks with no arguments, one for the database and one for the app server, each
 * returning a Result.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.AccessSSO
{
    public interface IMainAccessSSO
    {
        Result CheckDoNotSyncSSOByDatabase();
        Result CheckDoNotSyncSSOByAppServer();
    }
}
