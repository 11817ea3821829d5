/*
 * Serializable message pairing a user-replacement message type with its text.
 */
namespace Welletec.Plm.AppServer.Contracts;

using System.Runtime.Serialization;

[DataContract]
public class UserReplacementMessage
{
    [DataMember]
    public UserReplacementMessageType Type { get; set; }

    [DataMember]
    public string Message { get; set; }
}
