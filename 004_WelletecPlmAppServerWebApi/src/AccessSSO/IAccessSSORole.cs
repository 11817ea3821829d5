/*
 * Declares a role check that can be called by numeric id or by name, returning a Result.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.AccessSSO
{
    public interface IAccessSSORole
    {
        Result CheckDoNotSyncSSOByRole(int id);
        Result CheckDoNotSyncSSOByRole(string name);
    }
}
