/*
 * Manages client event handlers and their bindings to types by passing each call to a
 * DbLoodsmanSession routine with the inherited db session. A handler is stored as a name, an int
 * type and a byte[] body, and is then referred to by the int id that creation returns. A binding
 * ties a type name, event name and slot name to a handler id. Mutating methods return nothing, and
 * query methods return the routine's TableResult built with MethodResult.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer; 

internal class ClientEventsSystem : ServiceComponentBase, IClientEventsContract
{
    public ClientEventsSystem(DbSessionProvider dbSessionProvider) : base(dbSessionProvider) { }

    /// <summary>
    /// Returns the int produced by the routine; the rename, update, delete and binding methods take
    /// this as handlerId.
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
    /// includeBody is passed through unchanged, so the routine decides whether handler bodies
    /// appear in the table.
    /// </summary>
    public TableResult GetAllClientEventHandlers(bool includeBody)
    {
        return DbLoodsmanSession.GetAllClientEventHandlers(db, includeBody, MethodResult);
    }

    public void SetTypeClientEventHandler(string typeName, string eventName, string slotName, int handlerId)
    {
        DbLoodsmanSession.SetTypeClientEventHandler(db, typeName, eventName, slotName, handlerId);
    }

    /// <summary>
    /// A binding is identified by the same type, event and slot names used in
    /// SetTypeClientEventHandler; no handler id is needed to remove it.
    /// </summary>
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
