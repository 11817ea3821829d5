/*
 * Stubs out the contract's config-server operations for groups, rights and reports. Each method
 * ignores its arguments and hands its own name to Error.ThrowMethodNotSupported, returning
 * whatever that call yields as its result, so no database work happens.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer;

/// <summary>
/// Holds no state of its own; anything shared comes from ServiceComponentBase.
/// </summary>
internal class NotSupported : ServiceComponentBase, INotSupportedContract
{
    /// <summary>
    /// Only forwards the session provider to the base class, which the stub methods never touch.
    /// </summary>
    public NotSupported(DbSessionProvider dbSessionProvider)
        : base(dbSessionProvider) { }

    // Методы интерфейса

    public TableResult GetAttrGroups(int inIdAttr) => Error.ThrowMethodNotSupported("GetAttrGroups");

    /// <summary>
    /// The string literal names the operation reported to the caller, so it must be kept in step if
    /// a method is renamed.
    /// </summary>
    public TableResult GetGroupAttrs(int inIdGroup) => Error.ThrowMethodNotSupported("GetGroupAttrs");

    public TableResult GetGroupStates(int inIdGroup) => Error.ThrowMethodNotSupported("GetGroupStates");

    public TableResult GetGroupTypes(int inIdGroup, bool boIsDoc) => Error.ThrowMethodNotSupported("GetGroupTypes");

    public TableResult GetStateGroups(int inIdState) => Error.ThrowMethodNotSupported("GetStateGroups");

    public TableResult GetTypeGroups(int inIdType) => Error.ThrowMethodNotSupported("GetTypeGroups");

    /// <summary>
    /// The grant and revoke stubs return object, so the helper's result must also convert to
    /// object, not only to TableResult.
    /// </summary>
    public object GrantRightsForAttr(string stGroup, string stAttr, int inAccess) => Error.ThrowMethodNotSupported("GrantRightsForAttr");

    public object GrantRightsForState(string stGroup, string stState, int inDefAccess, int inMaxAccess, bool biCanCreate) => Error.ThrowMethodNotSupported("GrantRightsForState");

    public object GrantRightsForType(string stGroup, string stType, int inDefAccess, int inMaxAccess, bool biCanCreate) => Error.ThrowMethodNotSupported("GrantRightsForType");

    public object RevokeRightsForAttr(string stGroup, string stAttr) => Error.ThrowMethodNotSupported("RevokeRightsForAttr");

    public object RevokeRightsForState(string stGroup, string stState) => Error.ThrowMethodNotSupported("RevokeRightsForState");

    public object RevokeRightsForType(string stGroup, string stType) => Error.ThrowMethodNotSupported("RevokeRightsForType");

    /// <summary>
    /// All four parameters, including the object-typed id and params, are ignored, so even null
    /// input leads to the same call.
    /// </summary>
    public object UpdateReport(object inId, string stName, string stProcName, object stParams) => Error.ThrowMethodNotSupported("UpdateReport");
}
