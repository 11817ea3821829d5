using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.ConfigServer
{
   /// <summary>
   /// The members of IConfMetaDataContract whose data the metadata tables do not keep or whose rows the code does not
   /// show: error 9000.
   /// </summary>
   internal partial class ConfMetaDataSystem
   {
      #region The permission to delete inherited (typical) classes and links

      // Which classes and links are inherited is not kept in the metadata.

      public bool CanDeleteInheritedElements => Error.ThrowMethodNotSupported();

      public void AllowDeleteInheritedElements(bool allow) => Error.ThrowMethodNotSupported();

      #endregion

      #region The rights on state transitions and the sign roles they need

      // No table keeps which roles may make a transition or must sign it.

      public void AddObligateStateTransSignRole(int inIdTrans, string stSignRole) => Error.ThrowMethodNotSupported();

      public void DelObligateTypeStateSignRole(int inIdTrans, string stSignRole) => Error.ThrowMethodNotSupported();

      public TableResult GetObligateStateTransSignRoles(int inIdStateTrans) => Error.ThrowMethodNotSupported();

      public TableResult GetRightsOnStateTransition(string stRoleName) => Error.ThrowMethodNotSupported();

      public TableResult GetStateTransitionRoles(int inIdTransition) => Error.ThrowMethodNotSupported();

      public object SetRightsOnStateTransition(string stRoleName, int inIdTransition, int inAllow) => Error.ThrowMethodNotSupported();

      public void CopyRoleStateTransitionsRights(int sourceRoleId, int destinationRoleId) => Error.ThrowMethodNotSupported();

      #endregion

      #region Sign roles

      // No table keeps them, nor what their icon, single flag and groups mean to signing.

      public void AddAllowedTypeStateSignRole(string stTypeName, string stStateName, string stSignRole) => Error.ThrowMethodNotSupported();

      public object AddSignRoleForGroup(int inGroupId, int inRoleId) => Error.ThrowMethodNotSupported();

      public object ChangeSignRoleIcon(int inRoleId, object imgIcon) => Error.ThrowMethodNotSupported();

      public void ChangeSignRoleIsSingle(int inIdRole, int isSingle) => Error.ThrowMethodNotSupported();

      public int CreateSignRole(string stRoleName, object imgIcon, int isSingle) => Error.ThrowMethodNotSupported();

      public void DelAllowedTypeStateSignRole(string stTypeName, string stStateName, string stSignRole) => Error.ThrowMethodNotSupported();

      public object DeleteSignRole(int inRoleId) => Error.ThrowMethodNotSupported();

      public TableResult GetAllowedTypeStateSignRolesList(int inIdType, int inIdState) => Error.ThrowMethodNotSupported();

      public TableResult GetObligateTypeSignRoles(int inIdType) => Error.ThrowMethodNotSupported();

      public TableResult GetSignRoleGroups(int inRoleId) => Error.ThrowMethodNotSupported();

      public TableResult GetSignRoles() => Error.ThrowMethodNotSupported();

      public TableResult GetSignRolesForGroup(int inGroupId) => Error.ThrowMethodNotSupported();

      public object RemoveSignRoleFromGroup(int inGroupId, int inRoleId) => Error.ThrowMethodNotSupported();

      public object RenameSignRole(int inRoleId, string stNewRoleName) => Error.ThrowMethodNotSupported();

      #endregion

      #region The access of roles and users to types, states and attributes

      // No table keeps it (the access by effectivity type is ConfigEffectivitySystem's).

      public void DeleteRoleTypeStateAccess(string TYPE_NAME, string STATE_NAME, string GROUP_NAME) => Error.ThrowMethodNotSupported();

      public TableResult GetRoleTypeAccess(string GroupName, string TypeName) => Error.ThrowMethodNotSupported();

      public TableResult GetTypeStateACL(string TypeName, string StateName) => Error.ThrowMethodNotSupported();

      public TableResult GetUserTypeAccess(string UserName, string TypeName) => Error.ThrowMethodNotSupported();

      public void SetRoleTypeStateAccess(string TYPE_NAME, string STATE_NAME, string GROUP_NAME, sbyte DEF_LEVEL, sbyte MAX_LEVEL, bool CANCREATE) => Error.ThrowMethodNotSupported();

      public void SetRoleTypeStateAccessEx(string typeName, string stateName, string roleName, short defaultLevel, short maxLevel, bool canCreate, bool canDelete) => Error.ThrowMethodNotSupported();

      public void SetRoleTypeStateAttrAccess(string typeName, string stateName, string roleName, string attributeName, short accessLevel) => Error.ThrowMethodNotSupported();

      public void DeleteRoleTypeStateAttrAccess(string typeName, string stateName, string roleName, string attributeName) => Error.ThrowMethodNotSupported();

      public void SetRoleTypeStateLinkAttrAccess(string parentTypeName, string childTypeName, string linkType, string stateName, string roleName, string attributeName, short accessLevel) => Error.ThrowMethodNotSupported();

      public void DeleteRoleTypeStateLinkAttrAccess(string parentTypeName, string childTypeName, string linkType, string stateName, string roleName, string attributeName) => Error.ThrowMethodNotSupported();

      public TableResult GetRoleTypeStateRights(string typeName) => Error.ThrowMethodNotSupported();

      #endregion

      #region Document codes and tools

      // No table keeps them.

      public void AddDocCode(string stCode, string stName, string stTypeName) => Error.ThrowMethodNotSupported();

      public void DelDocCode(string stCode, string stName, string stTypeName) => Error.ThrowMethodNotSupported();

      public TableResult GetDocCodes(int inTypeId) => Error.ThrowMethodNotSupported();

      public TableResult GetTools() => Error.ThrowMethodNotSupported();

      public TableResult GetTypeTools(int inIdType) => Error.ThrowMethodNotSupported();

      public void UpdDocCode(string stOldCode, string stOldName, string stNewCode, string stNewName, string stTypeName) => Error.ThrowMethodNotSupported();

      #endregion

      #region Markers of elements

      // Their element types and contents are not shown by the code.

      public TableResult GetMarkers() => Error.ThrowMethodNotSupported();

      public int NewMarker(string name, int type, string defaultValue, object list, bool onlyListItems, string alias, string description) => Error.ThrowMethodNotSupported();

      public void DelMarker(string name) => Error.ThrowMethodNotSupported();

      public void UpdateMarker(string name, string newName, string defaultValue, object list, bool onlyListItems, string alias, string description) => Error.ThrowMethodNotSupported();

      public int AddMarkerForElement(string markerName, int elementId, int elementType, string markerValue, byte[] markerContent) => Error.ThrowMethodNotSupported();

      public void DelMarkerForElement(int id, int elementType) => Error.ThrowMethodNotSupported();

      public void UpdMarkerForElement(int id, int elementType, string markerValue, byte[] markerContent) => Error.ThrowMethodNotSupported();

      public TableResult GetMarkerElements(string markerName, int elementType) => Error.ThrowMethodNotSupported();

      public TableResult GetElementMarkers(int elementId, int elementType) => Error.ThrowMethodNotSupported();

      public TableResult GetMarkerContent(int id, int elementType) => Error.ThrowMethodNotSupported();

      #endregion

      #region The overrides of type and link attributes and of their measurements

      // Their columns are not shown by the code.

      public void SetOverrideTypeAndAttribute(string typeName, string attrName, string defValue, object list, bool onlylistitems, string description) => Error.ThrowMethodNotSupported();

      public void DeleteOverrideTypeAndAttribute(string typeName, string attrName) => Error.ThrowMethodNotSupported();

      public TableResult GetOverrideTypeAndAttribute(string typeName, string attrName) => Error.ThrowMethodNotSupported();

      public void SetOverrideTypeAndAttributeMeasurement(string typeName, string attrName, string measureCode, bool biDefault) => Error.ThrowMethodNotSupported();

      public void DeleteOverrideTypeAndAttributeMeasurement(string typeName, string attrName, string measureCode) => Error.ThrowMethodNotSupported();

      public TableResult GetOverrideTypeAndAttributeMeasurement(string typeName, string attrName) => Error.ThrowMethodNotSupported();

      public void SetOverrideTypesAndLinkAttrs(int inIdTypeAndType, string attrName, string defValue, object list, bool onlylistitems, string description) => Error.ThrowMethodNotSupported();

      public void DeleteOverrideTypeAndLinkAttr(int inIdTypeAndType, string attrName) => Error.ThrowMethodNotSupported();

      public TableResult GetOverrideTypeAndLinkAttr(int inIdTypeAndType, string attrName) => Error.ThrowMethodNotSupported();

      public void SetOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName, string measureCode, bool biDefault) => Error.ThrowMethodNotSupported();

      public void DeleteOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName, string measureCode) => Error.ThrowMethodNotSupported();

      public TableResult GetOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName) => Error.ThrowMethodNotSupported();

      #endregion

      #region Qualifications (required attribute sets) of types

      // The attributes they list are not part of the calls.

      public void SetTypeQualification(string typeName, string qualificationName) => Error.ThrowMethodNotSupported();

      public void DeleteTypeQualification(string typeName, string qualificationName) => Error.ThrowMethodNotSupported();

      public TableResult GetTypeQualifications() => Error.ThrowMethodNotSupported();

      #endregion
   }
}
