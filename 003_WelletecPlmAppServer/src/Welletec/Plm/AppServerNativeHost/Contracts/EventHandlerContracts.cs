/*
 * WCF contract that runs an event handler with a millisecond timeout. Failures surface as
 * EventHandlerFault, and EventHandlerFaultReason lists the error, timeout and abort cases.
 */
using System;
using System.ServiceModel;

namespace Welletec.Plm.AppServerNativeHost.Contracts
{
    [ServiceContract]
    public interface IEventHandlerContract
    {
        [OperationContract, FaultContract(typeof(EventHandlerFault))]
        void Execute(EventHandler handler, Guid handlerClsid, EventContext context, EventParameter[] parameters,
            int millisecondsTimeout);
    }

    public enum EventHandlerFaultReason
    {
        Error, Timeout, AbortExecution
    }
}
