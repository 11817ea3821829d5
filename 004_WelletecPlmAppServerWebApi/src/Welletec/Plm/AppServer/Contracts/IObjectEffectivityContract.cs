/*
 * WCF service contract for object effectivity records. Writes and deletes take single int ids,
 * while both reads take their ids packed into one string.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IObjectEffectivityContract
    {
        [OperationContract]
        int SetEffectivity(int id, int idObject, int idNode, int idRoot);

        [OperationContract]
        void DeleteEffectivity(int id);

        [OperationContract]
        TableResult GetEffectivity(string ids);

        [OperationContract]
        TableResult GetEffectivityHistory(string ids);
    }
}
