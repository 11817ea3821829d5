using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    /// <summary>
    /// An object made by CreateVersion/CreateCopy, handed back to CompleteVersionCreation or
    /// RollbackVersionCreation; no caller reads a member of it yet.
    /// </summary>
    [DataContract]
    public class NewObjectProperties
    {
    }
}
