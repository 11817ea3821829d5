/*
 * Declares the WCF operations for client event handlers and their bindings to types. A handler is
 * created from a name, an int type and a byte[] body, then addressed by an int handler id.
 * Bindings join a type name, an event name and a slot name to one handler id, and the type queries
 * read those bindings back.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface IClientEventsContract
    {
        [OperationContract]
        int CreateClientEventHandler(string name, int type, byte[] body);

        [OperationContract]
        void RenameClientEventHandler(int handlerId, string newName);

        [OperationContract]
        void UpdateClientEventHandler(int handlerId, byte[] newBody);

        [OperationContract]
        void DeleteClientEventHandler(int handlerId);

        [OperationContract]
        TableResult GetClientEventHandler(int handlerId);

        /// <summary>
        /// includeBody lets a caller list handlers without sending every byte[] body.
        /// </summary>
        [OperationContract]
        TableResult GetAllClientEventHandlers(bool includeBody);

        /// <summary>
        /// DeleteTypeClientEventHandler takes the same three names without the handler id.
        /// </summary>
        [OperationContract]
        void SetTypeClientEventHandler(string typeName, string eventName, string slotName, int handlerId);

        [OperationContract]
        void DeleteTypeClientEventHandler(string typeName, string eventName, string slotName);

        [OperationContract]
        TableResult GetClientEventHandlerTypes(int handlerId);

        [OperationContract]
        TableResult GetTypeClientEvents(string typeName);

        [OperationContract]
        TableResult GetAllTypeClientEventHandlers();
    }
}
