/*
 * WCF service contract that runs an event handler with its context and parameters under a
 * millisecond timeout, declaring EventHandlerFault as its fault type.
 */
using System;
using System.ServiceModel;

namespace Welletec.Plm.AppServerNativeHost.Contracts
{
    [ServiceContract]
    public interface IEventHandlerContract
    {
        [OperationContract]
        [FaultContract(typeof(EventHandlerFault))]
        void Execute(EventHandler handler, Guid handlerClsid, EventContext context, EventParameter[] parameters, int millisecondsTimeout);
    }
}
