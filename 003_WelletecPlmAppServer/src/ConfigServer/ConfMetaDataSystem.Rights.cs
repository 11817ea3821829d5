/*
 * Roles' rights and related configuration are read and written through DbLoodsmanSession
 * procedures, most of them CONF_ ones, on db. Many write procedures serve both adding and
 * removing: a trailing boolean chooses delete. Document codes use an operation code instead. Reads
 * return a TableResult built from MethodResult. Measurement reads are the exception: they are
 * fetched as a table and given unit names from _measurements before serializing. Object-typed list
 * and icon arguments are converted by Text and Icon before they reach the procedure.
 */
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Result = Welletec.Plm.DbAccess.Result;

namespace Welletec.Plm.AppServer.ConfigServer
{
   /// <summary>
   /// The rights of roles on types, states, attributes and transitions, the sign roles, markers, document codes, tools,
   /// qualifications and overrides of attributes (Database/metadataconf2.sql, typeoverrides.sql, workflowsignroles.sql).
   /// </summary>
   internal partial class ConfMetaDataSystem
   {
      #region The permission to delete inherited (typical) classes and links

      /// <summary>
      /// Database properties are read as a list, with 0 as the first argument, on every access. The
      /// result is true only if a property named AllowDeleteInheritedElements has the text exactly
      /// "1". A missing property, or any other value such as "0" or "true", gives false.
      /// </summary>
      public bool CanDeleteInheritedElements =>
         DbLoodsmanSession.COMM_GetDBPropertiesEx(db, 0, Result.List).Any(p => p._PARAMNAME == "AllowDeleteInheritedElements" && p._PARAMVALUE == "1");

      /// <summary>
      /// The getter above reads the setting back from the database properties, so no cached value
      /// needs updating here.
      /// </summary>
      public void AllowDeleteInheritedElements(bool allow) => DbLoodsmanSession.CONF_AllowDeleteInheritedElements(db, allow);

      #endregion

      #region The rights on state transitions and the sign roles they need

      /// <summary>
      /// One procedure both adds and removes a transition's obligatory sign role: false as the last
      /// argument adds the role.
      /// </summary>
      public void AddObligateStateTransSignRole(int inIdTrans, string stSignRole) =>
         DbLoodsmanSession.CONF_SetObligateStateTransSignRole(db, inIdTrans, stSignRole, false);

      /// <summary>
      /// This takes a transition id, like the add method, and calls the same procedure with the
      /// delete flag true.
      /// </summary>
      public void DelObligateTypeStateSignRole(int inIdTrans, string stSignRole) =>
         DbLoodsmanSession.CONF_SetObligateStateTransSignRole(db, inIdTrans, stSignRole, true);

      /// <summary>
      /// CONF_GetObligateSignRoles takes either a transition id or a type id. Here the type is
      /// null, so the roles the transition requires come back.
      /// </summary>
      public TableResult GetObligateStateTransSignRoles(int inIdStateTrans) =>
         DbLoodsmanSession.CONF_GetObligateSignRoles(db, inIdStateTrans, null, MethodResult);

      /// <summary>
      /// This looks up by role name the transitions the role may take. The method below does the
      /// reverse: for one transition id, the roles.
      /// </summary>
      public TableResult GetRightsOnStateTransition(string stRoleName) => DbLoodsmanSession.CONF_GetRightsOnStateTransition(db, stRoleName, MethodResult);

      public TableResult GetStateTransitionRoles(int inIdTransition) => DbLoodsmanSession.CONF_GetStateTransitionRoles(db, inIdTransition, MethodResult);

      /// <summary>
      /// The object result is the constant 1 whenever the call returns. The procedure's own outcome
      /// is not read.
      /// </summary>
      public object SetRightsOnStateTransition(string stRoleName, int inIdTransition, int inAllow)
      {
         DbLoodsmanSession.CONF_SetRightsOnStateTransition(db, stRoleName, inIdTransition, inAllow);
         return 1;
      }

      /// <summary>
      /// Role ids are used here, while the other transition-rights methods take a role name.
      /// </summary>
      public void CopyRoleStateTransitionsRights(int sourceRoleId, int destinationRoleId) =>
         DbLoodsmanSession.CONF_CopyRoleStateTransitionsRights(db, sourceRoleId, destinationRoleId);

      #endregion

      #region Sign roles

      /// <summary>
      /// false adds the sign role to the type and state named by text. The delete counterpart below
      /// passes true to the same procedure.
      /// </summary>
      public void AddAllowedTypeStateSignRole(string stTypeName, string stStateName, string stSignRole) =>
         DbLoodsmanSession.CONF_SetAllowedTypeStateSignRole(db, stTypeName, stStateName, stSignRole, false);

      /// <summary>
      /// false links the role to the group. RemoveSignRoleFromGroup passes true. Both return the
      /// procedure's own result.
      /// </summary>
      public object AddSignRoleForGroup(int inGroupId, int inRoleId) => DbLoodsmanSession.CONF_SetSignRoleForGroup(db, inGroupId, inRoleId, false);

      /// <summary>
      /// This is the only caller that passes setIcon true. The image goes through Icon first, and
      /// the name and single flag are passed null.
      /// </summary>
      public object ChangeSignRoleIcon(int inRoleId, object imgIcon) => UpdateSignRole(inRoleId, null, true, Icon(imgIcon), null, false);

      /// <summary>
      /// Only isSingle is given; UpdateSignRole's result of 1 is dropped because this method is
      /// void.
      /// </summary>
      public void ChangeSignRoleIsSingle(int inIdRole, int isSingle) => UpdateSignRole(inIdRole, null, false, null, isSingle, false);

      /// <summary>
      /// Creation returns the procedure's int result. The icon is converted the same way as in
      /// ChangeSignRoleIcon.
      /// </summary>
      public int CreateSignRole(string stRoleName, object imgIcon, int isSingle) => DbLoodsmanSession.CONF_CreateSignRole(db, stRoleName, Icon(imgIcon), isSingle);

      public void DelAllowedTypeStateSignRole(string stTypeName, string stStateName, string stSignRole) =>
         DbLoodsmanSession.CONF_SetAllowedTypeStateSignRole(db, stTypeName, stStateName, stSignRole, true);

      /// <summary>
      /// Deletion is UpdateSignRole with delete true and all other fields null or false. Like
      /// rename and the icon change, it returns 1.
      /// </summary>
      public object DeleteSignRole(int inRoleId) => UpdateSignRole(inRoleId, null, false, null, null, true);

      public TableResult GetAllowedTypeStateSignRolesList(int inIdType, int inIdState) =>
         DbLoodsmanSession.CONF_GetAllowedTypeStateSignRolesList(db, inIdType, inIdState, MethodResult);

      /// <summary>
      /// This is the same procedure as the transition query, with the transition null and the type
      /// id given.
      /// </summary>
      public TableResult GetObligateTypeSignRoles(int inIdType) => DbLoodsmanSession.CONF_GetObligateSignRoles(db, null, inIdType, MethodResult);

      public TableResult GetSignRoleGroups(int inRoleId) => DbLoodsmanSession.CONF_GetSignRoleGroups(db, inRoleId, MethodResult);

      /// <summary> The digital signature's own list of the sign roles. </summary>
      public TableResult GetSignRoles() => DbLoodsmanSession.SIGN_GetSignRoles(db, null, MethodResult);

      public TableResult GetSignRolesForGroup(int inGroupId) => DbLoodsmanSession.CONF_GetSignRolesForGroup(db, inGroupId, MethodResult);

      public object RemoveSignRoleFromGroup(int inGroupId, int inRoleId) => DbLoodsmanSession.CONF_SetSignRoleForGroup(db, inGroupId, inRoleId, true);

      /// <summary>
      /// Only the name is non-null, and setIcon stays false.
      /// </summary>
      public object RenameSignRole(int inRoleId, string stNewRoleName) => UpdateSignRole(inRoleId, stNewRoleName, false, null, null, false);

      /// <summary>
      /// One writer serves rename, icon, single flag and delete. It returns 1 so the
      /// object-returning callers can hand it straight back.
      /// </summary>
      private int UpdateSignRole(int id, string name, bool setIcon, byte[] icon, int? isSingle, bool delete)
      {
         DbLoodsmanSession.CONF_UpdateSignRole(db, id, name, setIcon, icon, isSingle, delete);
         return 1;
      }

      #endregion

      #region The access of roles and users to types, states and attributes

      /// <summary>
      /// The role is named by text in GROUP_NAME; the type and state are also named by text, not by
      /// id.
      /// </summary>
      public void DeleteRoleTypeStateAccess(string TYPE_NAME, string STATE_NAME, string GROUP_NAME) =>
         DbLoodsmanSession.CONF_DeleteRoleTypeStateAccess(db, TYPE_NAME, STATE_NAME, GROUP_NAME);

      public TableResult GetRoleTypeAccess(string GroupName, string TypeName) => DbLoodsmanSession.CONF_GetRoleTypeAccess(db, GroupName, TypeName, MethodResult);

      public TableResult GetTypeStateACL(string TypeName, string StateName) => DbLoodsmanSession.CONF_GetTypeStateACL(db, TypeName, StateName, MethodResult);

      public TableResult GetUserTypeAccess(string UserName, string TypeName) => DbLoodsmanSession.CONF_GetUserTypeAccess(db, UserName, TypeName, MethodResult);

      /// <summary>
      /// Levels arrive as sbyte and canDelete is passed null. SetRoleTypeStateAccessEx below takes
      /// short levels and an explicit canDelete for the same procedure.
      /// </summary>
      public void SetRoleTypeStateAccess(string TYPE_NAME, string STATE_NAME, string GROUP_NAME, sbyte DEF_LEVEL, sbyte MAX_LEVEL, bool CANCREATE) =>
         DbLoodsmanSession.CONF_SetRoleTypeStateAccess(db, TYPE_NAME, STATE_NAME, GROUP_NAME, DEF_LEVEL, MAX_LEVEL, CANCREATE, null);

      public void SetRoleTypeStateAccessEx(string typeName, string stateName, string roleName, short defaultLevel, short maxLevel, bool canCreate, bool canDelete) =>
         DbLoodsmanSession.CONF_SetRoleTypeStateAccess(db, typeName, stateName, roleName, defaultLevel, maxLevel, canCreate, canDelete);

      /// <summary>
      /// The access level of one attribute for a role on a type in a state, all named by text.
      /// DeleteRoleTypeStateAttrAccess removes the same entry.
      /// </summary>
      public void SetRoleTypeStateAttrAccess(string typeName, string stateName, string roleName, string attributeName, short accessLevel) =>
         DbLoodsmanSession.CONF_SetRoleTypeStateAttrAccess(db, typeName, stateName, roleName, attributeName, accessLevel);

      public void DeleteRoleTypeStateAttrAccess(string typeName, string stateName, string roleName, string attributeName) =>
         DbLoodsmanSession.CONF_DeleteRoleTypeStateAttrAccess(db, typeName, stateName, roleName, attributeName);

      /// <summary>
      /// This is the link-attribute form: the parent type, child type and link type take the place
      /// of the single type name.
      /// </summary>
      public void SetRoleTypeStateLinkAttrAccess(string parentTypeName, string childTypeName, string linkType, string stateName, string roleName, string attributeName, short accessLevel) =>
         DbLoodsmanSession.CONF_SetRoleTypeStateLinkAttrAccess(db, parentTypeName, childTypeName, linkType, stateName, roleName, attributeName, accessLevel);

      public void DeleteRoleTypeStateLinkAttrAccess(string parentTypeName, string childTypeName, string linkType, string stateName, string roleName, string attributeName) =>
         DbLoodsmanSession.CONF_DeleteRoleTypeStateLinkAttrAccess(db, parentTypeName, childTypeName, linkType, stateName, roleName, attributeName);

      public TableResult GetRoleTypeStateRights(string typeName) => DbLoodsmanSession.CONF_GetRoleTypeStateRights(db, typeName, MethodResult);

      #endregion

      #region Document codes and tools

      /// <summary>
      /// CONF_SetDocCode takes an operation code: 0 adds, 1 updates and 2 deletes. Add and delete
      /// pass null for the new code and name. The type name goes first, although it is the last
      /// parameter here.
      /// </summary>
      public void AddDocCode(string stCode, string stName, string stTypeName) => DbLoodsmanSession.CONF_SetDocCode(db, stTypeName, stCode, stName, null, null, 0);

      public void DelDocCode(string stCode, string stName, string stTypeName) => DbLoodsmanSession.CONF_SetDocCode(db, stTypeName, stCode, stName, null, null, 2);

      /// <summary>
      /// Document codes are read by type id, while they are written by type name.
      /// </summary>
      public TableResult GetDocCodes(int inTypeId) => DbLoodsmanSession.CONF_GetDocCodes(db, inTypeId, MethodResult);

      public TableResult GetTools() => DbLoodsmanSession.CONF_GetTools(db, MethodResult);

      /// <summary>
      /// The tools of one type by its id. GetTools above lists them without a type filter.
      /// </summary>
      public TableResult GetTypeTools(int inIdType) => DbLoodsmanSession.CONF_GetTypeTools(db, inIdType, MethodResult);

      /// <summary>
      /// Operation 1 is given the old code and name to find the entry, and the new ones to write.
      /// </summary>
      public void UpdDocCode(string stOldCode, string stOldName, string stNewCode, string stNewName, string stTypeName) =>
         DbLoodsmanSession.CONF_SetDocCode(db, stTypeName, stOldCode, stOldName, stNewCode, stNewName, 1);

      #endregion

      #region Markers of elements

      public TableResult GetMarkers() => DbLoodsmanSession.CONF_GetMarkers(db, MethodResult);

      /// <summary>
      /// The list argument is an object turned into text by Text, with its parameter name passed
      /// along. The procedure's int result is returned.
      /// </summary>
      public int NewMarker(string name, int type, string defaultValue, object list, bool onlyListItems, string alias, string description) =>
         DbLoodsmanSession.CONF_NewMarker(db, name, type, defaultValue, Text(list, nameof(list)), onlyListItems, alias, description);

      public void DelMarker(string name) => DbLoodsmanSession.CONF_DelMarker(db, name);

      /// <summary>
      /// newName renames the marker in the same call that writes its other fields.
      /// </summary>
      public void UpdateMarker(string name, string newName, string defaultValue, object list, bool onlyListItems, string alias, string description) =>
         DbLoodsmanSession.CONF_UpdateMarker(db, name, newName, defaultValue, Text(list, nameof(list)), onlyListItems, alias, description);

      /// <summary>
      /// elementType tells which kind of element elementId names. The value goes as text and the
      /// content as bytes.
      /// </summary>
      public int AddMarkerForElement(string markerName, int elementId, int elementType, string markerValue, byte[] markerContent) =>
         DbLoodsmanSession.CONF_AddMarkerForElement(db, markerName, elementId, elementType, markerValue, markerContent);

      /// <summary>
      /// Removal uses the update procedure with null value and content and the delete flag true. It
      /// takes the same id UpdMarkerForElement does.
      /// </summary>
      public void DelMarkerForElement(int id, int elementType) => DbLoodsmanSession.CONF_UpdMarkerForElement(db, id, elementType, null, null, true);

      public void UpdMarkerForElement(int id, int elementType, string markerValue, byte[] markerContent) =>
         DbLoodsmanSession.CONF_UpdMarkerForElement(db, id, elementType, markerValue, markerContent, false);

      /// <summary>
      /// These read in both directions: the elements carrying a marker, then the markers on an
      /// element, then one entry's content.
      /// </summary>
      public TableResult GetMarkerElements(string markerName, int elementType) =>
         DbLoodsmanSession.CONF_GetMarkerElements(db, markerName, elementType, MethodResult);

      public TableResult GetElementMarkers(int elementId, int elementType) => DbLoodsmanSession.CONF_GetElementMarkers(db, elementId, elementType, MethodResult);

      public TableResult GetMarkerContent(int id, int elementType) => DbLoodsmanSession.CONF_GetMarkerContent(db, id, elementType, MethodResult);

      #endregion

      #region The overrides of type and link attributes and of their measurements

      /// <summary>
      /// Attribute overrides on a type and on a link both write through a procedure whose last
      /// argument false sets the default, list, only-list flag and description.
      /// </summary>
      public void SetOverrideTypeAndAttribute(string typeName, string attrName, string defValue, object list, bool onlylistitems, string description) =>
         DbLoodsmanSession.CONF_SetOverrideTypeAndAttribute(db, typeName, attrName, defValue, Text(list, nameof(list)), onlylistitems, description, false);

      /// <summary>
      /// Deleting passes nulls, false and the delete flag true to the same procedure.
      /// </summary>
      public void DeleteOverrideTypeAndAttribute(string typeName, string attrName) =>
         DbLoodsmanSession.CONF_SetOverrideTypeAndAttribute(db, typeName, attrName, null, null, false, null, true);

      public TableResult GetOverrideTypeAndAttribute(string typeName, string attrName) =>
         DbLoodsmanSession.CONF_GetOverrideTypeAndAttribute(db, typeName, attrName, MethodResult);

      /// <summary>
      /// CONF_SetOverrideMeasurement takes either a type name or a type-link id, with the other
      /// null. biDefault is passed through as given.
      /// </summary>
      public void SetOverrideTypeAndAttributeMeasurement(string typeName, string attrName, string measureCode, bool biDefault) =>
         DbLoodsmanSession.CONF_SetOverrideMeasurement(db, typeName, null, attrName, measureCode, biDefault, false);

      /// <summary>
      /// Deleting one measure of the attribute passes biDefault false and the delete flag true.
      /// </summary>
      public void DeleteOverrideTypeAndAttributeMeasurement(string typeName, string attrName, string measureCode) =>
         DbLoodsmanSession.CONF_SetOverrideMeasurement(db, typeName, null, attrName, measureCode, false, true);

      /// <summary>
      /// This goes through Measurements so the result carries the default unit names.
      /// </summary>
      public TableResult GetOverrideTypeAndAttributeMeasurement(string typeName, string attrName) => Measurements(typeName, null, attrName);

      /// <summary>
      /// inIdTypeAndType names the type-to-type link whose attribute is overridden, in place of a
      /// type name.
      /// </summary>
      public void SetOverrideTypesAndLinkAttrs(int inIdTypeAndType, string attrName, string defValue, object list, bool onlylistitems, string description) =>
         DbLoodsmanSession.CONF_SetOverrideTypesAndLinkAttrs(db, inIdTypeAndType, attrName, defValue, Text(list, nameof(list)), onlylistitems, description, false);

      public void DeleteOverrideTypeAndLinkAttr(int inIdTypeAndType, string attrName) =>
         DbLoodsmanSession.CONF_SetOverrideTypesAndLinkAttrs(db, inIdTypeAndType, attrName, null, null, false, null, true);

      public TableResult GetOverrideTypeAndLinkAttr(int inIdTypeAndType, string attrName) =>
         DbLoodsmanSession.CONF_GetOverrideTypeAndLinkAttr(db, inIdTypeAndType, attrName, MethodResult);

      /// <summary>
      /// This is the link form of the measurement override: the type name is null and the link id
      /// is given.
      /// </summary>
      public void SetOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName, string measureCode, bool biDefault) =>
         DbLoodsmanSession.CONF_SetOverrideMeasurement(db, null, inIdTypeAndType, attrName, measureCode, biDefault, false);

      public void DeleteOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName, string measureCode) =>
         DbLoodsmanSession.CONF_SetOverrideMeasurement(db, null, inIdTypeAndType, attrName, measureCode, false, true);

      public TableResult GetOverrideTypeAndLinkAttrMeasurement(int inIdTypeAndType, string attrName) => Measurements(null, inIdTypeAndType, attrName);

      /// <summary> The measures of an attribute of the type or the link, with the names of their default units (the MDM classifier's). </summary>
      private TableResult Measurements(string type, int? typeLink, string attr)
      {
         // The rows are fetched as a table, not through MethodResult, so a column can be added
         // before they are serialized.
         var table = DbLoodsmanSession.CONF_GetOverrideMeasurement(db, type, typeLink, attr, Result.Table);
         // The added column exists, typed as string, even when no rows come back.
         table.Columns.Add("_DEFAULT_UNIT_NAME", typeof(string));
         // Each row's _DEFAULT_UNIT_CODE is looked up in _measurements. A code with a unit gets
         // that unit's name; a code with no unit found gets DBNull. The object cast lets ?? join a
         // string with DBNull.Value.
         foreach (DataRow row in table.Rows)
            row["_DEFAULT_UNIT_NAME"] = (object)_measurements.FindUnit(row.Field<string>("_DEFAULT_UNIT_CODE"))?.Name ?? System.DBNull.Value;
         // The extended table is turned into the same TableResult shape the other reads return.
         return MethodResultSerializer.SerializeTable(table);
      }

      #endregion

      #region Qualifications (required attribute sets) of types

      /// <summary>
      /// Set and delete share one procedure: the last argument true removes the qualification from
      /// the type.
      /// </summary>
      public void SetTypeQualification(string typeName, string qualificationName) => DbLoodsmanSession.CONF_SetTypeQualification(db, typeName, qualificationName, false);

      public void DeleteTypeQualification(string typeName, string qualificationName) => DbLoodsmanSession.CONF_SetTypeQualification(db, typeName, qualificationName, true);

      public TableResult GetTypeQualifications() => DbLoodsmanSession.CONF_GetTypeQualifications(db, MethodResult);

      #endregion
   }
}
