/*
 * Declares WCF operations that read attribute, state and type groups and that grant and revoke
 * group rights on attributes, states and types, plus one report update.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;



namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface INotSupportedContract
    {
        [OperationContract()]
        TableResult GetAttrGroups(int inIdAttr);
        [OperationContract()]
        TableResult GetGroupAttrs(int inIdGroup);
        [OperationContract()]
        TableResult GetGroupStates(int inIdGroup);
        /// <summary>
        /// Takes a bool boIsDoc beside the group id; it is the only read here with a second
        /// argument.
        /// </summary>
        [OperationContract()]
        TableResult GetGroupTypes(int inIdGroup, bool boIsDoc);
        [OperationContract()]
        TableResult GetStateGroups(int inIdState);
        [OperationContract()]
        TableResult GetTypeGroups(int inIdType);
        /// <summary>
        /// Granting takes one access level for attributes, but a default level, a maximum level and
        /// a create flag for states and types. The Revoke counterparts take only group and target
        /// names.
        /// </summary>
        [OperationContract()]
        object GrantRightsForAttr(string stGroup, string stAttr, int inAccess);
        [OperationContract()]
        object GrantRightsForState(string stGroup, string stState, int inDefAccess, int inMaxAccess, bool biCanCreate);
        [OperationContract()]
        object GrantRightsForType(string stGroup, string stType, int inDefAccess, int inMaxAccess, bool biCanCreate);
        [OperationContract()]
        object RevokeRightsForAttr(string stGroup, string stAttr);
        [OperationContract()]
        object RevokeRightsForState(string stGroup, string stState);
        [OperationContract()]
        object RevokeRightsForType(string stGroup, string stType);
        /// <summary>
        /// Every argument except the name and procedure name is typed object.
        /// </summary>
        [OperationContract()]
        object UpdateReport(object inId, string stName, string stProcName, object stParams);
    }
}
