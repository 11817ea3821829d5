/*
 * Declares a per-post check by id that answers with a success-or-failure Result.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.AccessSSO
{
    public interface IAccessSSOPost
    {
        Result CheckDoNotSyncSSOByPost(int id);
    }
}
