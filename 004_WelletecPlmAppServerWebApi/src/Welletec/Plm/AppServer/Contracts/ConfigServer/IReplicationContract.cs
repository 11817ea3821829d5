/*
 * Declares a WCF service contract of six operations, each parameterless or taking one string, and
 * each returning an untyped object that callers must cast. The contract imposes no call order
 * between them.
 */
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface IReplicationContract
    {
        [OperationContract]
        object DelAttributePool(string stName);

        [OperationContract]
        object DelStatePool(string stName);

        [OperationContract]
        object DelTypePool(string stName);

        [OperationContract]
        object EndLoadConf();

        [OperationContract]
        object GetOrgProperty(string stParam);

        [OperationContract]
        object SetLoadConf();
    }
}
