/*
 * Serializable name/value pair; because Value is typed as object, the serializer must know its
 * runtime type.
 */
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServerNativeHost.Contracts
{
    [DataContract]
    public class EventParameter
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}
