/*
 * Defines project submission options as a serializable flags enum: the values are distinct bits,
 * so Finalize | ContinueCurrentWork gives 3, and None, at 0, sets no bit.
 */
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts
{
    [DataContract]
    [System.Flags]
    public enum ProjectSubmitOptions
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Finalize = 1,
        [EnumMember]
        ContinueCurrentWork = 2
    }
}
