/*
 * Manages client event handlers stored through DbLoodsmanSession: creating one returns an integer
 * id, and that id then selects the handler for rename, body update, delete, lookup and binding.
 * SetTypeClientEventHandler binds a handler id to a type, event and slot triple.
 * DeleteTypeClientEventHandler removes a binding by that same triple and takes no id. Unlike
 * CardSystem, the mutating methods here return nothing, and queries return TableResult with
 * MethodResult.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using AppServer;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class ClientEventsSystem : ServiceComponentBase, IClientEventsContract
    {      
        public ClientEventsSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
            : base(dbSessionProvider, httpContextAccessor)
        {
        }

        /// <summary>
        /// Returns the id produced by the session call; callers need it for every later
        /// handler-level operation.
        /// </summary>
        public int CreateClientEventHandler(string name, int type, byte[] body)
        {
           return DbLoodsmanSession.CreateClientEventHandler(db, name, type, body);
        }


        public void RenameClientEventHandler(int handlerId, string newName)
        {
            DbLoodsmanSession.RenameClientEventHandler(db, handlerId, newName);
        }


        public void UpdateClientEventHandler(int handlerId, byte[] newBody)
        {
            DbLoodsmanSession.UpdateClientEventHandler(db, handlerId, newBody); 
        }


        public void DeleteClientEventHandler(int handlerId)
        {
            DbLoodsmanSession.DeleteClientEventHandler(db, handlerId);
        }


        public TableResult GetClientEventHandler(int handlerId)
        {
            return DbLoodsmanSession.GetClientEventHandler(db, handlerId, MethodResult);
        }


        /// <summary>
        /// includeBody is forwarded unchanged to the session call, which lets listings leave out
        /// the byte[] bodies.
        /// </summary>
        public TableResult GetAllClientEventHandlers(bool includeBody)
        {
            return DbLoodsmanSession.GetAllClientEventHandlers(db, includeBody, MethodResult); 
        }


        public void SetTypeClientEventHandler(string typeName, string eventName, string slotName, int handlerId)
        {
            DbLoodsmanSession.SetTypeClientEventHandler(db, typeName, eventName, slotName, handlerId); 
        }


        public void DeleteTypeClientEventHandler(string typeName, string eventName, string slotName)
        {
            DbLoodsmanSession.DeleteTypeClientEventHandler(db, typeName, eventName, slotName);
        }


        public TableResult GetClientEventHandlerTypes(int handlerId)
        {
            return DbLoodsmanSession.GetClientEventHandlerTypes(db, handlerId, MethodResult);
        }


        public TableResult GetTypeClientEvents(string typeName)
        {
            return DbLoodsmanSession.GetTypeClientEvents(db, typeName, MethodResult);
        }


        public TableResult GetAllTypeClientEventHandlers()
        {
            return DbLoodsmanSession.GetAllTypeClientEventHandlers(db, MethodResult);
        }
    }
}
