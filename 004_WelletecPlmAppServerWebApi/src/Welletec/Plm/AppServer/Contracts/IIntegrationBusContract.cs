/*
 * Declares a single WCF operation that returns deleted links for an array of ids and a link-type
 * string, with an untyped deleteTime value.
 */
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IIntegrationBusContract
    {
        [OperationContract]
        TableResult GetDeletedLinks(int[] ids, string linkTypes, object deleteTime);
    }
}
