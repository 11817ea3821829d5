/*
 * Serializable fault payload holding a reason and a message, plus a factory that wraps it in a
 * typed WCF FaultException for throwing across a service boundary.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welletec.Plm.AppServerNativeHost.Contracts
{
    [DataContract]
    public class EventHandlerFault
    {
        [DataMember]
        public EventHandlerFaultReason Reason { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// The message defaults to null when it is omitted.
        /// </summary>
        public static FaultException<EventHandlerFault> Create(EventHandlerFaultReason reason, string message = null) =>
            new FaultException<EventHandlerFault>(new EventHandlerFault
            {
                Reason = reason,
                Message = message
            });
    }
}
