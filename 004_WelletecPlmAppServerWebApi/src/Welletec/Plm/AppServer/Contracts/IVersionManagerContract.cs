/*
 * Declares the WCF operations that compare an initial and a new version id and check the system
 * settings, both returning a TableResult.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IVersionManagerContract
    {
        [OperationContract]
        TableResult VersionManage(int inInitialVersionId, int inNewVersionId);

        [OperationContract]
        TableResult CheckSystemSettings();

    }
}
