/*
 * Data contract that pairs a raw byte body with a path string, both serialized as members.
 */
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServerNativeHost.Contracts
{
    [DataContract]
    public class EventHandler
    {
        [DataMember]
        public byte[] Body { get; set; }

        [DataMember]
        public string Path { get; set; }
    }
}
