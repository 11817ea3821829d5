/*
 * Declares Result-returning checks, one for a unit id and one for a parent unit id.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.AccessSSO
{
    public interface IAccessSSOUnit
    {
        Result CheckDoNotSyncSSOByUnit(int id);

        Result CheckDoNotSyncSSOByParentUnit(int id);
    }
}
