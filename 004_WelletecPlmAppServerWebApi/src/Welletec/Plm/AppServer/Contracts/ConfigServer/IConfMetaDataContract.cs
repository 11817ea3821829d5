/*
 * Declares the WCF contract for configuration metadata: types, attributes, links, states and their
 * transitions, sign roles, document codes, markers, per-type overrides, qualifications and role
 * access rights. Every Get operation returns a TableResult, while mutations return object, int or
 * nothing. Many older operations are paired with an Ex form that returns int or void and adds
 * alias and description arguments. WCF exposes only members that carry OperationContract, so the
 * inherited-element property and its setter are reachable only through an implementation held in
 * process.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface IConfMetaDataContract
    {
        /// <summary>
        /// Whether inherited (typical) classes and links may be deleted from the metadata.
        /// </summary>
        bool CanDeleteInheritedElements { get; }

        /// <summary>
        /// Allows (true) or forbids (false) deleting inherited classes and links.
        /// </summary>
        void AllowDeleteInheritedElements(bool allow);

        /// <summary>
        /// DelAllowedTypeStateSignRole takes the same three names to remove the entry, while
        /// GetAllowedTypeStateSignRolesList looks entries up by type and state ids instead.
        /// </summary>
        [OperationContract]
        void AddAllowedTypeStateSignRole(string stTypeName, string stStateName, string stSignRole);

        /// <summary>
        /// A document code is keyed by code, name and type name together: DelDocCode needs all
        /// three, and UpdDocCode finds the entry by old code and old name.
        /// </summary>
        [OperationContract]
        void AddDocCode(string stCode, string stName, string stTypeName);

        [OperationContract]
        object AddLinkAttr(string stParent, string stChild, string stLink, string stAttr);

        /// <summary>
        /// Obligatory sign roles hang on a state transition given by its int id;
        /// DelObligateTypeStateSignRole takes that same transition id and role name.
        /// </summary>
        [OperationContract]
        void AddObligateStateTransSignRole(int inIdTrans, string stSignRole);

        [OperationContract]
        object AddSignRoleForGroup(int inGroupId, int inRoleId);

        /// <summary>
        /// UpdStateTransition takes the same four arguments, and DelStateState identifies the
        /// transition by the three names alone.
        /// </summary>
        [OperationContract]
        object AddStateState(string stType, string stPrevState, string stNextState, int inTransSignRole);

        [OperationContract]
        object AddTypeAttr(string stType, string stAttr, bool biObligatory, string stRule);

        [OperationContract]
        object AddTypeHierarchy(string stParent, string stChild);

        /// <summary>
        /// AddTypeLinkEx takes these values under new names, adds int actions for version and copy
        /// creation, and returns int instead of object.
        /// </summary>
        [OperationContract]
        object AddTypeLink(string stParent, string stChild, string stLink, bool biQuantity, int inMultLink, bool biTransRight);

        [OperationContract]
        object AddTypeState(string stType, string stState, bool biVersioning, int inAllowedSignRoles);

        [OperationContract]
        object ChangeSignRoleIcon(int inRoleId, object imgIcon);

        /// <summary>
        /// isSingle is an int here and in CreateSignRole, not a bool.
        /// </summary>
        [OperationContract]
        void ChangeSignRoleIsSingle(int inIdRole, int isSingle);

        /// <summary>
        /// Returns an int, while icon, rename, delete and group operations address a role by an int
        /// inRoleId; SetRightsOnStateTransition and GetRightsOnStateTransition take the role name.
        /// </summary>
        [OperationContract]
        int CreateSignRole(string stRoleName, object imgIcon, int isSingle);

        [OperationContract]
        void DelAllowedTypeStateSignRole(string stTypeName, string stStateName, string stSignRole);

        [OperationContract]
        object DelAttribute(string stName);

        [OperationContract]
        void DelDocCode(string stCode, string stName, string stTypeName);

        [OperationContract]
        object DeleteLink(string stName);

        /// <summary>
        /// In WCF, parameter names become message part names, so these upper-case names are part of
        /// the wire format; renaming them changes what clients must send.
        /// </summary>
        [OperationContract]
        void DeleteRoleTypeStateAccess(string TYPE_NAME, string STATE_NAME, string GROUP_NAME);

        [OperationContract]
        object DeleteSignRole(int inRoleId);

        [OperationContract]
        object DelLinkAttr(string stParent, string stChild, string stLink, string stAttr);

        [OperationContract]
        void DelObligateTypeStateSignRole(int inIdTrans, string stSignRole);

        [OperationContract]
        object DelState(string stName);

        [OperationContract]
        object DelStateState(string stType, string stPrevState, string stNextState);

        [OperationContract]
        object DelType(string stName);

        [OperationContract]
        object DelTypeAttr(string stType, string stAttr);

        [OperationContract]
        object DelTypeHierarchy(string stParent, string stChild);

        [OperationContract]
        object DelTypeLink(string stParent, string stChild, string stLink);

        [OperationContract]
        object DelTypeState(string stType, string stState);

        [OperationContract]
        TableResult GetAllowedTypeStateSignRolesList(int inIdType, int inIdState);

        [OperationContract]
        TableResult GetAllTypeLinks(int inId);

        [OperationContract]
        TableResult GetAllTypeParents(int inId);

        [OperationContract]
        TableResult GetAttrLinks(int inId);

        [OperationContract]
        TableResult GetAttrs();

        [OperationContract]
        TableResult GetAttrTypes(int inIdAttr, bool boIsDoc);

        /// <summary>
        /// GetNotAttrTypeTypes takes exactly the same four arguments.
        /// </summary>
        [OperationContract]
        TableResult GetAttrTypeTypes(int inIdAttr, string stLinkName, bool boParentIsDoc, bool boChildIsDoc);

        /// <summary>
        /// An explicit Name fixes the wire action, so renaming the C# method leaves clients working
        /// but changing Name does not; eight more operations here carry a Config_ name.
        /// </summary>
        [OperationContract(Name = "Config_GetDocCodes")]
        TableResult GetDocCodes(int inTypeId);

        [OperationContract(Name = "Config_GetLinks")]
        TableResult GetLinks();

        [OperationContract]
        TableResult GetNotAttrTypeTypes(int inIdAttr, string stLinkName, bool boParentIsDoc, bool boChildIsDoc);

        [OperationContract(Name = "Config_GetObligateStateTransSignRoles")]
        TableResult GetObligateStateTransSignRoles(int inIdStateTrans);

        [OperationContract]
        TableResult GetObligateTypeSignRoles(int inIdType);

        [OperationContract]
        TableResult GetRightsOnStateTransition(string stRoleName);

        [OperationContract]
        TableResult GetRoleTypeAccess(string GroupName, string TypeName);

        [OperationContract]
        TableResult GetSignRoleGroups(int inRoleId);

        [OperationContract(Name = "Config_GetSignRoles")]
        TableResult GetSignRoles();

        [OperationContract]
        TableResult GetSignRolesForGroup(int inGroupId);

        /// <summary>
        /// GetStatePrevStates takes the same type and state ids.
        /// </summary>
        [OperationContract(Name = "Config_GetStateNextStates")]
        TableResult GetStateNextStates(int inIdType, int inIdState);

        [OperationContract(Name = "Config_GetStatePrevStates")]
        TableResult GetStatePrevStates(int inIdType, int inIdState);

        [OperationContract]
        TableResult GetStates();

        [OperationContract]
        TableResult GetStateTransitionRoles(int inIdTransition);

        [OperationContract(Name = "Config_GetStateTransitions")]
        TableResult GetStateTransitions();

        [OperationContract]
        TableResult GetStateTypes(int inIdState, bool boIsDoc);

        [OperationContract]
        TableResult GetTools();

        [OperationContract]
        TableResult GetTypeAttrDocs(int inIdTypeAttr);

        [OperationContract]
        TableResult GetTypeAttrs(int inIdType);

        [OperationContract]
        TableResult GetTypes();

        [OperationContract]
        TableResult GetTypesHierarchy(bool boIsDoc);

        [OperationContract]
        TableResult GetTypeStateACL(string TypeName, string StateName);

        [OperationContract]
        TableResult GetTypeStates(int inIdType);

        [OperationContract]
        TableResult GetTypeTools(int inIdType);

        [OperationContract]
        TableResult GetTypeTypeAttrs(int inIdParent, int inIdChild, string stLinkName);

        [OperationContract]
        TableResult GetTypeTypeDocs(int inIdTypeType);

        [OperationContract]
        TableResult GetTypeTypes(int inIdType, bool boIsDoc, string stLinkName);

        [OperationContract]
        TableResult GetUserTypeAccess(string UserName, string TypeName);

        /// <summary>
        /// NewAttributeEx drops inDefAccess, adds alias and description, and returns int instead of
        /// object; both pass the value list as object.
        /// </summary>
        [OperationContract]
        object NewAttribute(string stName, int inType, string stDefValue, string stSource, string stMethod, object txtList, int inDefAccess, bool biOnlyListItems, int inSystem );
        
        [OperationContract]
        int NewAttributeEx(string name, int type, string defValue, string source, string method, object txtList, bool onlyListItems, int system, string alias, string description);

        /// <summary>
        /// NewLinkEx keeps these parameters, adds alias and description, and returns int.
        /// </summary>
        [OperationContract(Name = "Config_NewLink")]
        object NewLink(string stName, int inType, string stInverseName, object imgIcon, object inOrder);

        [OperationContract(Name = "Config_NewLinkEx")]
        int NewLinkEx(string name, int type, string inverseName, object icon, object order, string alias, string description);

        /// <summary>
        /// NewStateEx has no biSaveHistory parameter, and UpdateStateEx likewise drops it from
        /// UpdateState.
        /// </summary>
        [OperationContract]
        object NewState(string stName, object imgIcon, bool biSaveHistory);

        [OperationContract]
        int NewStateEx(string name, object icon, string alias, string description);

        /// <summary>
        /// NewTypeEx drops inViewerID and adds alias and description, and UpdateTypeEx differs from
        /// UpdateType the same way; the Ex forms spell the abstract flag p_abstract.
        /// </summary>
        [OperationContract]
        object NewType(string stName, string stKeyAttr, bool biAbstract, bool biNoVersions, bool biDocument, bool biCanBeProject, object imgIcon, string stParent, string stState, int inViewerID);

        [OperationContract]
        int NewTypeEx(string name, string keyAttr, bool p_abstract, bool noVersions, bool document, bool canBeProject, object icon, string parent, string state, string alias, string description);

        [OperationContract]
        object RemoveSignRoleFromGroup(int inGroupId, int inRoleId);

        [OperationContract]
        object RenameSignRole(int inRoleId, string stNewRoleName);

        [OperationContract]
        object SetRightsOnStateTransition(string stRoleName, int inIdTransition, int inAllow);

        /// <summary>
        /// Access levels are sbyte here, and the role is named by a group name;
        /// SetRoleTypeStateAccessEx is the short-level form.
        /// </summary>
        [OperationContract]
        void SetRoleTypeStateAccess(string TYPE_NAME, string STATE_NAME, string GROUP_NAME, sbyte DEF_LEVEL, sbyte MAX_LEVEL, bool CANCREATE);

        /// <summary>
        /// Every argument after the two names is object except biOnlyListItems and inSystem;
        /// UpdateAttributeEx has the same shape without inDefAccess and returns nothing.
        /// </summary>
        [OperationContract]
        object UpdateAttribute(string stName, string stNewName, object inType, object stDefValue, object stSource, object stMethod, object txtList, object inDefAccess, bool biOnlyListItems, int inSystem);
        
        [OperationContract]
        void UpdateAttributeEx(string name, string newName, object type, object defValue, object source, object method, object txtList, bool onlyListItems, int system, string alias, string description);

        /// <summary>
        /// biUpdateIcon travels with the icon argument here, in UpdateState and UpdateType, and in
        /// their Ex forms.
        /// </summary>
        [OperationContract]
        object UpdateLink(string stName, string stNewName, object stInverseName, object inOrder, object imgIcon, bool biUpdateIcon);
        
        [OperationContract]
        void UpdateLinkEx(string name, string newName, object inverseName, object order, object icon, bool updateIcon, string alias, string description);

        [OperationContract]
        object UpdateState(string stName, string stNewName, object imgIcon, bool biSaveHistory, bool biUpdateIcon);
        
        [OperationContract]
        void UpdateStateEx(string name, string newName, object icon, bool updateIcon, string alias, string description);

        [OperationContract]
        object UpdateType(string stName, string stNewName, string stKeyAttr, bool biAbstract, bool biNoVersions, bool biCanBeProject, object imgIcon, string stState, bool biUpdateIcon, int inViewerID);

        [OperationContract]
        void UpdateTypeEx(string name, string newName, string keyAttr, bool p_abstract, bool noVersions, bool canBeProject, object icon, string state, bool updateIcon, string alias, string description);

        [OperationContract]
        void UpdDocCode(string stOldCode, string stOldName, string stNewCode, string stNewName, string stTypeName);

        [OperationContract]
        void UpdStateTransition(string stTypeName, string stPrevState, string stNextState, int inTransSignRole);

        /// <summary>
        /// Copy flags are set per type and attribute name, one for creating a version and one for
        /// creating a copy; SetTypeLinkAttributeCopyOptions does the same for an attribute on a
        /// parent, child and link-type triple.
        /// </summary>
        [OperationContract]
        void SetTypeAttributeCopyOptions(string typeName, string attributeName, bool copyOnCreateVersion, bool copyOnCreateCopy);

        /// <summary>
        /// AddTypeLinkEx2 takes these same leading arguments and adds isStructural and isOrdered.
        /// </summary>
        [OperationContract]
        int AddTypeLinkEx(string parentTypeName, string childTypeName, string linkTypeName, bool isQuantity, int multiplicityRule, bool isTransferRights, int actionOnCreateVersion, int actionOnCreateCopy);

        [OperationContract]
        void SetTypeLinkAttributeCopyOptions(string parentTypeName, string childTypeName, string linkTypeName, string attributeName, bool copyOnCreateVersion, bool copyOnCreateCopy);

        [OperationContract]
        TableResult GetMarkers();

        /// <summary>
        /// A marker definition is addressed by name in DelMarker, UpdateMarker and
        /// GetMarkerElements; its values attach to elements given by an int id and an int
        /// elementType.
        /// </summary>
        [OperationContract]
        int NewMarker(string name, int type, string defaultValue, object list, bool onlyListItems, string alias, string description);

        [OperationContract]
        void DelMarker(string name);

        [OperationContract]
        void UpdateMarker(string name, string newName, string defaultValue, object list, bool onlyListItems, string alias, string description);

        /// <summary>
        /// Stores a string value and raw byte content for one element and returns an int; the Del,
        /// Upd and GetMarkerContent operations take an id together with the same elementType.
        /// </summary>
        [OperationContract]
        int AddMarkerForElement(string markerName, int elementId, int elementType, string markerValue, byte[] markerContent);

        [OperationContract]
        void DelMarkerForElement(int id, int elementType);

        [OperationContract]
        void UpdMarkerForElement(int id, int elementType, string markerValue, byte[] markerContent);

        [OperationContract]
        TableResult GetMarkerElements(string markerName, int elementType);

        [OperationContract]
        TableResult GetElementMarkers(int elementId, int elementType);

        [OperationContract]
        TableResult GetMarkerContent(int id, int elementType);

        /// <summary>
        /// Type-attribute overrides are keyed by type and attribute names; each override has a
        /// measurement variant keyed additionally by measureCode with a biDefault flag, and every
        /// Set has matching Delete and Get operations.
        /// </summary>
        [OperationContract]
        void SetOverrideTypeAndAttribute(string typeName, string attrName, string defValue, object list, bool onlylistitems, string description);

        [OperationContract]
        void DeleteOverrideTypeAndAttribute(string typeName, string attrName);

        [OperationContract]
        TableResult GetOverrideTypeAndAttribute(string typeName, string attrName);

        [OperationContract]
        void SetOverrideTypeAndAttributeMeasurement(string typeName, string attrName, string measureCode, bool biDefault);

        [OperationContract]
        void DeleteOverrideTypeAndAttributeMeasurement(string typeName, string attrName, string measureCode);

        [OperationContract]
        TableResult GetOverrideTypeAndAttributeMeasurement(string typeName, string attrName);

        /// <summary>
        /// Link-attribute overrides follow the type-attribute ones but are keyed by an int
        /// type-and-type id instead of a type name.
        /// </summary>
        [OperationContract]
        void SetOverrideTypesAndLinkAttrs(int inIdTypeAndType, string attrName, string defValue, object list, bool onlylistitems, string description);

        [OperationContract]
        void DeleteOverrideTypeAndLinkAttr(int inIdTypeAndType, string attrName);

        [OperationContract]
        TableResult GetOverrideTypeAndLinkAttr(int inIdTypeAndType, string attrName);

        [OperationContract]
        void SetOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName, string measureCode, bool biDefault);

        [OperationContract]
        void DeleteOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName, string measureCode);

        [OperationContract]
        TableResult GetOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName);

        /// <summary>
        /// Takes role ids, whereas SetRightsOnStateTransition names the role.
        /// </summary>
        [OperationContract]
        void CopyRoleStateTransitionsRights(int sourceRoleId, int destinationRoleId);

        /// <summary>
        /// Differs from SetRoleTypeStateAccess by short instead of sbyte levels, a role name
        /// instead of a group name, and an added canDelete flag.
        /// </summary>
        [OperationContract]
        void SetRoleTypeStateAccessEx(string typeName, string stateName, string roleName, short defaultLevel, short maxLevel, bool canCreate, bool canDelete);

        /// <summary>
        /// As AddTypeLinkEx, plus the structural and ordered flags of the link.
        /// </summary>
        [OperationContract]
        int AddTypeLinkEx2(string parentTypeName, string childTypeName, string linkTypeName, bool isQuantity, int multiplicityRule, bool isTransferRights, int actionOnCreateVersion, int actionOnCreateCopy, bool isStructural, bool isOrdered);

        /// <summary>
        /// Qualifications are keyed by type and qualification names; GetTypeQualifications takes no
        /// filter.
        /// </summary>
        [OperationContract]
        void SetTypeQualification(string typeName, string qualificationName);

        [OperationContract]
        void DeleteTypeQualification(string typeName, string qualificationName);

        [OperationContract]
        TableResult GetTypeQualifications();

        /// <summary>
        /// DeleteRoleTypeStateAttrAccess takes the same keys without the short level.
        /// </summary>
        [OperationContract]
        void SetRoleTypeStateAttrAccess(string typeName, string stateName, string roleName, string attributeName, short accessLevel);

        [OperationContract]
        void DeleteRoleTypeStateAttrAccess(string typeName, string stateName, string roleName, string attributeName);

        /// <summary>
        /// The link is identified by parent type, child type and link type names before state, role
        /// and attribute; the delete form takes the same six names.
        /// </summary>
        [OperationContract]
        void SetRoleTypeStateLinkAttrAccess(string parentTypeName, string childTypeName, string linkType, string stateName, string roleName, string attributeName, short accessLevel);

        [OperationContract]
        void DeleteRoleTypeStateLinkAttrAccess(string parentTypeName, string childTypeName, string linkType, string stateName, string roleName, string attributeName);

        /// <summary>
        /// Takes only a type name, unlike the setters, which also need state and role.
        /// </summary>
        [OperationContract]
        TableResult GetRoleTypeStateRights(string typeName);

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an order out of range and ArgumentException for an unknown link type.
        /// </summary>
        [OperationContract]
        void UpdateLinkOrder(string linkTypeName, int newOrder);
    }
}
