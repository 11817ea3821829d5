using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Отвечает за внешние объекты.
    /// </summary>
    [ServiceContract]
    public interface IExternalObjectsContract
    {
        /// <summary>
        /// Unbinding is by binding id, while binding is by type and server names.
        /// </summary>
        [OperationContract()]
        object UnBindServerFromType(int bindId);
        [OperationContract()]
        object UnMapPDMAttr(string stType, string stAttr);
        /// <summary>
        /// Several numbered variants exist; each later one takes more fields, such as stateSource,
        /// or switches to names or class ids, and returns void instead of object.
        /// </summary>
        [OperationContract()]
        object BindServerToType(string stType, string stServer, string boClass, string productSource);
        /// <summary>
        /// Same as BindServerToType, with a state source field added.
        /// </summary>
        [OperationContract()]
        void BindServerToType2(string stType, string stServer, string boClass, string productSource,
                                      string stateSource);
        [OperationContract()]
        object DelBOServer(string stName);
        [OperationContract()]
        TableResult GetBOServers();
        [OperationContract()]
        TableResult GetTypesBO();
        [OperationContract()]
        object UpdateServerToTypeBound(int bindId, string boClass, string productSource);
        [OperationContract()]
        void UpdateServerToTypeBound2(int bindId, string boClass, string productSource, string stateSource);
        /// <summary>
        /// Renaming and updating the connection go through one call, so every field has to be sent
        /// again even when only the name changes.
        /// </summary>
        [OperationContract()]
        object UpdateBOServer(string stName, string stNewName, string stServer, string stClient, string stVersion, int inOptions, string connectionString);
        [OperationContract()]
        object NewBOServer(string stName,string stServer, string stClient, string stVersion, int inOptions, string connectionString);
        /// <summary>
        /// Attribute mappings are keyed by type and attribute names here and by class id in
        /// MapPDMAttrToBOAttr2.
        /// </summary>
        [OperationContract()]
        object MapPDMAttrToBOAttr(string stType, string stAttr, string stObject);
        [OperationContract()]
        void AddTypeStateBOState(string stType, string state, string boState);
        /// <summary>
        /// The old external state identifies which mapping to replace, so it has to match an
        /// existing entry exactly.
        /// </summary>
        [OperationContract()]
        void UpdateTypeStateBOState(string stType, string state, string oldBoState, string newBoState);
        [OperationContract()]
        void DelTypeStateBOState(string stType, string state, string boState);
        [OperationContract()]
        TableResult GetTypeStateBOStates(string stType, string state);
        [OperationContract()]
        void MapPDMAttrToBOAttr2(int classId, string attrName, string boAttr);
        [OperationContract()]
        void UnMapPDMAttr2(int classId, string attrName);
        [OperationContract()]
        void BindServerToType3(string typeName, string serverName);
        /// <summary>
        /// node is set only through this call and the type server class calls.
        /// </summary>
        [OperationContract()]
        void UpdateServerToTypeBound3(string typeName, string serverName, string node);
        [OperationContract()]
        void UnBindServerFromType3(string typeName, string serverName);
        [OperationContract()]
        void AddTypeStateBOState2(int classId, string stateName, string boState);
        [OperationContract()]
        void UpdateTypeStateBOState2(int classId, string stateName, string oldBoState, string newBoState);
        [OperationContract()]
        void DelTypeStateBOState2(int classId, string stateName, string boState);
        [OperationContract()]
        TableResult GetClassStateBOStates(int classId, string stateName);
        [OperationContract()]
        TableResult GetClassAttrs(int classId);
        /// <summary>
        /// Returns the new class id used by the class-based calls below.
        /// </summary>
        [OperationContract()]
        int AddTypeServerClass(string typeName, string serverName, string className, string boClass, string productSource, string stateSource, string node);
        [OperationContract()]
        void UpdateTypeServerClass(int classId, string className, string boClass, string productSource, string stateSource, string node);
        [OperationContract()]
        void DeleteTypeServerClass(int classId);
        [OperationContract()]
        TableResult GetTypeServer(string typeName);
        [OperationContract()]
        TableResult GetTypeClassBOLinks(int classId);
        [OperationContract()]
        TableResult GetClassBOLinkAttrs(int linkBOId);
        /// <summary>
        /// Returns the link mapping id that the link attribute calls take as linkBOId.
        /// </summary>
        [OperationContract()]
        int MapClassBOLink(int classId, int typesLinkId, string linkBOCode, string quantityBOCode);
        [OperationContract()]
        void UnMapClassBOLink(int classId, int typesLinkId);
        [OperationContract()]
        void MapClassBOLinkAttr(int linkBOId, string attrName, string attrLinkBOCode);
        [OperationContract()]
        void UnMapClassBOLinkAttr(int linkBOId, string attrName);
    }
}
