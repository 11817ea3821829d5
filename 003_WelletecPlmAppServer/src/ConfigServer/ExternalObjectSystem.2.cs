/*
 * Configures how item types map to BO servers: the server records, type-to-server bindings, server
 * classes, and attribute, state and link mappings, all written through database calls on the
 * shared session. Every supported write is followed by MetaCacheSystem.UpdateCache() so the cached
 * metadata reflects the change. Reads go straight to the database, except GetTypeServer, which
 * first checks the cached types. NewBOServer, DelBOServer and the name-based attribute and state
 * mapping methods only call Error.ThrowMethodNotSupported and make no database call. Their
 * classId-based variants, ending in 2, do the work instead. BindServerToType and the
 * UpdateServerToTypeBound pair are built from the other database calls used here.
 */
using System;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class ExternalObjectSystem : ServiceComponentBase, IExternalObjectsContract
    {
        /// <summary>
        /// Required dependency: the constructor rejects null with ArgumentNullException, because
        /// GetTypeServer and every supported write use it.
        /// </summary>
        private MetaCacheSystem MetaCacheSystem { get; }

        public ExternalObjectSystem(DbSessionProvider dbSessionProvider, MetaCacheSystem metaCacheSystem)
            : base(dbSessionProvider)
        {
            MetaCacheSystem = metaCacheSystem ?? throw new ArgumentNullException(nameof(metaCacheSystem));
        }

        public object NewBOServer(string stName, string stServer, string stClient, string stVersion, int inOptions, string connectionString)
        {
            // Makes no database call. The method's result is whatever
            // Error.ThrowMethodNotSupported yields.
            return Error.ThrowMethodNotSupported(nameof(NewBOServer));
        }

        public object UpdateBOServer(string stName, string stNewName, string stServer, string stClient, string stVersion, int inOptions, string connectionString)
        {
            DbLoodsmanSession.CED_UpdateBOServer(db, stName, stVersion, inOptions, connectionString);
            MetaCacheSystem.UpdateCache();

            return 1;
        }

        public object DelBOServer(string stName)
        {
            return Error.ThrowMethodNotSupported(nameof(DelBOServer));
        }

        public TableResult GetBOServers()
        {
            return DbLoodsmanSession.CVI_GetBOServers(db, MethodResult);
        }

        public TableResult GetTypesBO()
        {
            return DbLoodsmanSession.CVI_GetTypesBO(db, MethodResult);
        }

        public TableResult GetTypeServer(string typeName)
        {
            // Scans the cached type map linearly, looking for an exact match with ==, which is
            // case-sensitive.
            var type = MetaCacheSystem.Types.Values.FirstOrDefault(x => x.Name == typeName);
            // An unknown type name returns an empty TableResult without querying the database, so
            // the caller gets no rows instead of an error.
            if (type == null)
            {
                return new TableResult(null);
            }

            return DbLoodsmanSession.MD_GetServerNameForType(db, typeName, MethodResult);
        }

        public object MapPDMAttrToBOAttr(string stType, string stAttr, string stObject)
        {
            return Error.ThrowMethodNotSupported(nameof(MapPDMAttrToBOAttr));
        }

        public void MapPDMAttrToBOAttr2(int classId, string attrName, string boAttr)
        {
            DbLoodsmanSession.CED_MapPDMAttrToBOAttr(db, classId, attrName, boAttr);
            MetaCacheSystem.UpdateCache();
        }

        public object UnMapPDMAttr(string stType, string stAttr)
        {
            return Error.ThrowMethodNotSupported(nameof(UnMapPDMAttr));
        }

        public void UnMapPDMAttr2(int classId, string attrName)
        {
            DbLoodsmanSession.CED_UnMapPDMAttr(db, classId, attrName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Delegates with a null state source, then returns the fixed 1.
        /// </summary>
        public object BindServerToType(string type, string server, string boClass, string productSource)
        {
            BindServerToType2(type, server, boClass, productSource, null);

            return 1;
        }

        public void BindServerToType2(string type, string server, string boClass, string productSource, string stateSource)
        {
            // Runs in two steps. First it binds the server to the type. Then it adds a server
            // class for that pair, using boClass both as the class name and as the BO class, with
            // no node. The cache is refreshed once, after both steps.
            DbLoodsmanSession.CED_BindServerToType(db, type, server);
            DbLoodsmanSession.CED_AddTypeServerClass(db, type, server, boClass, boClass, productSource, stateSource, null);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Binds only. Unlike BindServerToType2, it adds no server class.
        /// </summary>
        public void BindServerToType3(string typeName, string serverName)
        {
            DbLoodsmanSession.CED_BindServerToType(db, typeName, serverName);
            MetaCacheSystem.UpdateCache();
        }

        public object UpdateServerToTypeBound(int bindId, string boClass, string productSource)
        {
            // Loads every BO type row and picks the one whose _ID equals bindId, so that its
            // caption, state and class node are carried into the update. SingleOrDefault returns
            // null when no row matches, and in that case null is sent for those three fields.
            var type = DbLoodsmanSession.CVI_GetTypesBO(db, Result.List).SingleOrDefault(x => x._ID == bindId);
            DbLoodsmanSession.CED_UpdateTypeServerClass(db, bindId, type?._CAPTION, boClass, productSource, type?._STATE, type?._CLASS_NODE);
            MetaCacheSystem.UpdateCache();

            return 1;
        }

        public void UpdateServerToTypeBound2(int bindId, string boClass, string productSource, string stateSource)
        {
            // Uses the same lookup as UpdateServerToTypeBound. The state here comes from
            // stateSource instead of the row's existing _STATE, while the caption and class node
            // are still carried over.
            var type = DbLoodsmanSession.CVI_GetTypesBO(db, Result.List).SingleOrDefault(x => x._ID == bindId);
            DbLoodsmanSession.CED_UpdateTypeServerClass(db, bindId, type?._CAPTION, boClass, productSource, stateSource, type?._CLASS_NODE);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Finds the binding by type and server name instead of by bindId, and sends a new node
        /// value.
        /// </summary>
        public void UpdateServerToTypeBound3(string typeName, string serverName, string node)
        {
            DbLoodsmanSession.CED_UpdateServerToTypeBound(db, typeName, serverName, node);
            MetaCacheSystem.UpdateCache();
        }

        public object UnBindServerFromType(int bindId)
        {
            // bindId is passed to the same database call that DeleteTypeServerClass gives its
            // classId.
            DbLoodsmanSession.CED_DeleteTypeServerClass(db, bindId);
            MetaCacheSystem.UpdateCache();

            return 1;
        }

        public void UnBindServerFromType3(string typeName, string serverName)
        {
            DbLoodsmanSession.CED_UnBindServerFromType(db, typeName, serverName);
            MetaCacheSystem.UpdateCache();
        }

        public void AddTypeStateBOState(string type, string state, string boState)
        {
            Error.ThrowMethodNotSupported(nameof(AddTypeStateBOState));
        }

        public void AddTypeStateBOState2(int classId, string stateName, string boState)
        {
            DbLoodsmanSession.CED_AddTypeStateBOState(db, classId, stateName, boState);
            MetaCacheSystem.UpdateCache();
        }

        public void UpdateTypeStateBOState(string type, string state, string oldBoState, string newBoState)
        {
            Error.ThrowMethodNotSupported(nameof(UpdateTypeStateBOState));
        }

        public void UpdateTypeStateBOState2(int classId, string stateName, string oldBoState, string newBoState)
        {
            DbLoodsmanSession.CED_UpdTypeStateBOState(db, classId, stateName, oldBoState, newBoState);
            MetaCacheSystem.UpdateCache();
        }

        public void DelTypeStateBOState(string type, string state, string boState)
        {
            Error.ThrowMethodNotSupported(nameof(DelTypeStateBOState));
        }

        public void DelTypeStateBOState2(int classId, string stateName, string boState)
        {
            DbLoodsmanSession.CED_DelTypeStateBOState(db, classId, stateName, boState);
            MetaCacheSystem.UpdateCache();
        }

        public TableResult GetTypeStateBOStates(string type, string state)
        {
            return Error.ThrowMethodNotSupported(nameof(GetTypeStateBOStates));
        }

        /// <summary>
        /// The classId-based read of BO states for a class state. GetTypeStateBOStates above makes
        /// no database call.
        /// </summary>
        public TableResult GetClassStateBOStates(int classId, string stateName)
        {
            return DbLoodsmanSession.CED_GetClassStateBOStates(db, classId, stateName, MethodResult);
        }

        public TableResult GetClassAttrs(int classId)
        {
            return DbLoodsmanSession.CED_GetClassAttrs(db, classId, MethodResult);
        }

        public int AddTypeServerClass(string typeName, string serverName, string className, string boClass, string productSource, string stateSource, string node)
        {
            // The int result of the database call is returned after the cache refresh.
            var result = DbLoodsmanSession.CED_AddTypeServerClass(db, typeName, serverName, className, boClass, productSource, stateSource, node);
            MetaCacheSystem.UpdateCache();

            return result;
        }

        public void UpdateTypeServerClass(int classId, string className, string boClass, string productSource, string stateSource, string node)
        {
            // Sends the class name, BO class, product source, state source and node together for
            // the given classId.
            DbLoodsmanSession.CED_UpdateTypeServerClass(db, classId, className, boClass, productSource, stateSource, node);
            MetaCacheSystem.UpdateCache();
        }

        public void DeleteTypeServerClass(int classId)
        {
            DbLoodsmanSession.CED_DeleteTypeServerClass(db, classId);
            MetaCacheSystem.UpdateCache();
        }

        public TableResult GetTypeClassBOLinks(int classId)
        {
            return DbLoodsmanSession.CED_GetTypeClassBOLinks(db, classId, MethodResult);
        }

        public TableResult GetClassBOLinkAttrs(int linkBOId)
        {
            return DbLoodsmanSession.CED_GetClassBOLinkAttrs(db, linkBOId, MethodResult);
        }

        public int MapClassBOLink(int classId, int typesLinkId, string linkBOCode, string quantityBOCode)
        {
            // Both codes are trimmed of surrounding whitespace before they are sent. A null code
            // passes through as null because of ?.
            var result = DbLoodsmanSession.CED_MapClassBOLink(db, classId, typesLinkId, linkBOCode?.Trim(), quantityBOCode?.Trim());
            MetaCacheSystem.UpdateCache();

            return result;
        }

        public void UnMapClassBOLink(int classId, int typesLinkId)
        {
            DbLoodsmanSession.CED_UnMapClassBOLink(db, classId, typesLinkId);
            MetaCacheSystem.UpdateCache();
        }

        public void MapClassBOLinkAttr(int linkBOId, string attrName, string attrLinkBOCode)
        {
            // The BO code is trimmed in the same way as the codes in MapClassBOLink.
            DbLoodsmanSession.CED_MapClassBOLinkAttr(db, linkBOId, attrName, attrLinkBOCode?.Trim());
            MetaCacheSystem.UpdateCache();
        }

        public void UnMapClassBOLinkAttr(int linkBOId, string attrName)
        {
            DbLoodsmanSession.CED_UnMapClassBOLinkAttr(db, linkBOId, attrName);
            MetaCacheSystem.UpdateCache();
        }
    }
}
