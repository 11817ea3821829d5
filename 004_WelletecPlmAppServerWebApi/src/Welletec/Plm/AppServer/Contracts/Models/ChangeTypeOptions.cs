/*
 * A data contract enum whose single member, Default, is zero.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    [DataContract]
    public enum ChangeTypeOptions
    {
        [EnumMember]
        Default = 0,
    }
}
