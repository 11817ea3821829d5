/*
 * Data contract that carries an authentication ticket as raw bytes and a check-out value as a
 * string.
 */
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServerNativeHost.Contracts
{
    [DataContract]
    public class EventContext
    {
        [DataMember]
        public byte[] AuthTicket { get; set; }

        [DataMember]
        public string CheckOut { get; set; }
    }
}
