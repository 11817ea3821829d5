/*
 * Administers the metadata model: object types and their hierarchy, states and the transitions
 * between them, attributes, link types, and the links and link attributes allowed between types.
 * Each read passes straight to a CONF_ or CVI_ call on the database session and returns its table
 * through MethodResult. Each write runs its database call first and then reaches Changed, which
 * refreshes the shared MetaCacheSystem. If the call throws, Changed is never reached and the cache
 * keeps its previous contents. Loosely typed parameters go through the Text, Icon and Short
 * helpers before the call, and the legacy and "Ex" variants of a write share one database call.
 */
using System;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Measurements;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer
{
   /// <summary>
   /// The administration of the metadata (Database/metadataconf.sql): object types and their hierarchy, states,
   /// attributes, link types, the attributes and states of a type and the links allowed between types. Every write
   /// refreshes the metadata cache after the database call, so the cached types, states and attributes match the
   /// tables; the rights of roles, sign roles, markers and the rest are in ConfMetaDataSystem.Rights.cs.
   /// </summary>
   internal partial class ConfMetaDataSystem : ServiceComponentBase, IConfMetaDataContract
   {
      /// <summary>
      /// Shared cache of the metadata; every write method below refreshes it once its database call
      /// has completed.
      /// </summary>
      private readonly MetaCacheSystem _metaCache;
      private readonly MeasurementService _measurements;

      public ConfMetaDataSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor, MetaCacheSystem metaCacheSystem,
         MeasurementService measurements)
         : base(dbSessionProvider, httpContextAccessor)
      {
         _metaCache = metaCacheSystem;
         _measurements = measurements;
      }

      /// <summary> A write of the metadata, then the refresh of the cache; the write's result. </summary>
      private T Changed<T>(T result)
      {
         // The write's result has already been computed, because the argument is evaluated before
         // this body runs. So a refresh happens only after a database call that did not throw.
         _metaCache.UpdateCache();
         return result;
      }

      /// <summary>
      /// Form for writes whose database call returns nothing that is passed on.
      /// </summary>
      private void Changed() => _metaCache.UpdateCache();

      /// <summary>
      /// Converts a loosely typed parameter to a string through ConvertEx.CheckStringParameter,
      /// passing the parameter's name along with it.
      /// </summary>
      private static string Text(object value, string name) => ConvertEx.CheckStringParameter(value, name);

      /// <summary> An image given as bytes (or as Base64 text in JSON); no bytes, no image. </summary>
      private static byte[] Icon(object value) =>
         (value is JsonElement { ValueKind: JsonValueKind.String } json ? json.GetBytesFromBase64() : value) is byte[] { Length: > 0 } bytes ? bytes : null;

      /// <summary>
      /// Converts through the nullable-int check and then narrows to short, so a null parameter
      /// stays null.
      /// </summary>
      private static short? Short(object value, string name) => (short?)ConvertEx.CheckNullableIntParameter(value, name);

      #region Types

      public TableResult GetTypes() => DbLoodsmanSession.CVI_GetTypes(db, MethodResult);

      public TableResult GetTypesHierarchy(bool boIsDoc) => DbLoodsmanSession.CONF_GetTypesHierarchy(db, boIsDoc, MethodResult);

      /// <summary>
      /// Legacy creation: passes the viewer id and null for alias and description. NewTypeEx does
      /// the reverse and passes a null viewer with alias and description. The icon may come as
      /// bytes or as a Base64 JSON string, and no bytes, or an empty array, passes null.
      /// </summary>
      public object NewType(string stName, string stKeyAttr, bool biAbstract, bool biNoVersions, bool biDocument, bool biCanBeProject,
         object imgIcon, string stParent, string stState, int inViewerID) =>
         Changed(DbLoodsmanSession.CONF_NewType(db, stName, stKeyAttr, biAbstract, biNoVersions, biDocument, biCanBeProject,
            Icon(imgIcon), stParent, stState, inViewerID, null, null));

      public int NewTypeEx(string name, string keyAttr, bool p_abstract, bool noVersions, bool document, bool canBeProject, object icon,
         string parent, string state, string alias, string description) =>
         Changed(DbLoodsmanSession.CONF_NewType(db, name, keyAttr, p_abstract, noVersions, document, canBeProject, Icon(icon),
            parent, state, null, alias, description));

      /// <summary>
      /// The database call's result is not used, so a completed call always returns 1 and any
      /// failure reaches the caller as an exception. The same holds for every other method that
      /// returns Changed(1).
      /// </summary>
      public object UpdateType(string stName, string stNewName, string stKeyAttr, bool biAbstract, bool biNoVersions, bool biCanBeProject,
         object imgIcon, string stState, bool biUpdateIcon, int inViewerID)
      {
         DbLoodsmanSession.CONF_UpdateType(db, stName, stNewName, stKeyAttr, biAbstract, biNoVersions, biCanBeProject, Icon(imgIcon),
            stState, biUpdateIcon, inViewerID, null, null);
         return Changed(1);
      }

      /// <summary>
      /// Differs from UpdateType only in passing a null viewer id with alias and description, and
      /// in returning nothing.
      /// </summary>
      public void UpdateTypeEx(string name, string newName, string keyAttr, bool p_abstract, bool noVersions, bool canBeProject, object icon,
         string state, bool updateIcon, string alias, string description)
      {
         DbLoodsmanSession.CONF_UpdateType(db, name, newName, keyAttr, p_abstract, noVersions, canBeProject, Icon(icon), state,
            updateIcon, null, alias, description);
         Changed();
      }

      /// <summary>
      /// Removes the type through the database; the cache refresh afterwards drops it from the
      /// cached types.
      /// </summary>
      public object DelType(string stName)
      {
         DbLoodsmanSession.CONF_DelType(db, stName);
         return Changed(1);
      }

      /// <summary>
      /// Returns whatever the database returns for the new parent-child pair, after the refresh.
      /// </summary>
      public object AddTypeHierarchy(string stParent, string stChild) =>
         Changed(DbLoodsmanSession.CONF_AddTypeHierarchy(db, stParent, stChild));

      public object DelTypeHierarchy(string stParent, string stChild)
      {
         DbLoodsmanSession.CONF_DelTypeHierarchy(db, stParent, stChild);
         return Changed(1);
      }

      #endregion

      #region States

      public TableResult GetStates() => DbLoodsmanSession.CONF_GetStates(db, MethodResult);

      /// <summary>
      /// Legacy creation keeps the caller's history flag and passes null alias and description;
      /// NewStateEx below always passes false for the flag.
      /// </summary>
      public object NewState(string stName, object imgIcon, bool biSaveHistory) =>
         Changed(DbLoodsmanSession.CONF_NewState(db, stName, Icon(imgIcon), biSaveHistory, null, null));

      public int NewStateEx(string name, object icon, string alias, string description) =>
         Changed(DbLoodsmanSession.CONF_NewState(db, name, Icon(icon), false, alias, description));

      public object UpdateState(string stName, string stNewName, object imgIcon, bool biSaveHistory, bool biUpdateIcon)
      {
         // Any of the new name, icon or history flag may change here; biUpdateIcon is passed with
         // the icon so the call can tell whether the icon is to be written.
         DbLoodsmanSession.CONF_UpdateState(db, stName, stNewName, Icon(imgIcon), biSaveHistory, biUpdateIcon, null, null);
         return Changed(1);
      }

      public void UpdateStateEx(string name, string newName, object icon, bool updateIcon, string alias, string description)
      {
         // Passes null for the history flag, where NewStateEx passes false, so this variant never
         // sets that flag.
         DbLoodsmanSession.CONF_UpdateState(db, name, newName, Icon(icon), null, updateIcon, alias, description);
         Changed();
      }

      public object DelState(string stName)
      {
         DbLoodsmanSession.CONF_DelState(db, stName);
         return Changed(1);
      }

      /// <summary>
      /// Read by numeric id, whereas the writes of this region name types and states by their
      /// names.
      /// </summary>
      public TableResult GetTypeStates(int inIdType) => DbLoodsmanSession.CONF_GetTypeStates(db, inIdType, MethodResult);

      public TableResult GetStateTypes(int inIdState, bool boIsDoc) => DbLoodsmanSession.CONF_GetStateTypes(db, inIdState, boIsDoc, MethodResult);

      /// <summary>
      /// inAllowedSignRoles is passed unchanged as an int, while the transition methods below
      /// narrow their sign role to short.
      /// </summary>
      public object AddTypeState(string stType, string stState, bool biVersioning, int inAllowedSignRoles) =>
         Changed(DbLoodsmanSession.CONF_AddTypeState(db, stType, stState, biVersioning, inAllowedSignRoles));

      public object DelTypeState(string stType, string stState)
      {
         DbLoodsmanSession.CONF_DelTypeState(db, stType, stState);
         return Changed(1);
      }

      /// <summary>
      /// A transition of the type's objects between two states of the type (its own or inherited).
      /// </summary>
      public object AddStateState(string stType, string stPrevState, string stNextState, int inTransSignRole) =>
         Changed(DbLoodsmanSession.CONF_AddStateState(db, stType, stPrevState, stNextState, (short)inTransSignRole));

      public void UpdStateTransition(string stTypeName, string stPrevState, string stNextState, int inTransSignRole)
      {
         // Same narrowing of the sign role to short as in AddStateState; the pair of states and
         // the type name select the transition whose sign role is replaced.
         DbLoodsmanSession.CONF_UpdStateTransition(db, stTypeName, stPrevState, stNextState, (short)inTransSignRole);
         Changed();
      }

      /// <summary>
      /// Removes one transition, which is identified by the type and both of its states.
      /// </summary>
      public object DelStateState(string stType, string stPrevState, string stNextState)
      {
         DbLoodsmanSession.CONF_DelStateState(db, stType, stPrevState, stNextState);
         return Changed(1);
      }

      public TableResult GetStateTransitions() => DbLoodsmanSession.CONF_GetStateTransitions(db, MethodResult);

      /// <summary>
      /// The same database call serves both directions: true asks for the states reachable from
      /// inIdState, and GetStatePrevStates below passes false to ask for those leading to it.
      /// </summary>
      public TableResult GetStateNextStates(int inIdType, int inIdState) =>
         DbLoodsmanSession.CONF_GetStateNextStates(db, inIdType, inIdState, true, MethodResult);

      public TableResult GetStatePrevStates(int inIdType, int inIdState) =>
         DbLoodsmanSession.CONF_GetStateNextStates(db, inIdType, inIdState, false, MethodResult);

      #endregion

      #region Attributes

      public TableResult GetAttrs() => DbLoodsmanSession.CONF_GetAttrs(db, MethodResult);

      /// <summary>
      /// The numeric arguments are narrowed to short, the list-only flag becomes 1 or 0, and the
      /// list text is checked through Text. NewAttributeEx passes null for default access because
      /// it takes no such parameter.
      /// </summary>
      public object NewAttribute(string stName, int inType, string stDefValue, string stSource, string stMethod, object txtList,
         int inDefAccess, bool biOnlyListItems, int inSystem) =>
         Changed(DbLoodsmanSession.CONF_NewAttribute(db, stName, (short)inType, stDefValue, stSource, stMethod, Text(txtList, nameof(txtList)),
            (short)inDefAccess, biOnlyListItems ? 1 : 0, (short)inSystem, null, null));

      public int NewAttributeEx(string name, int type, string defValue, string source, string method, object txtList, bool onlyListItems,
         int system, string alias, string description) =>
         Changed(DbLoodsmanSession.CONF_NewAttribute(db, name, (short)type, defValue, source, method, Text(txtList, nameof(txtList)),
            null, onlyListItems ? 1 : 0, (short)system, alias, description));

      /// <summary>
      /// Type, default value, source, method, list and default access arrive as objects, so each
      /// can be null. Short and Text turn them into nullable values before the call, while the
      /// name, flag and system level are always passed.
      /// </summary>
      public object UpdateAttribute(string stName, string stNewName, object inType, object stDefValue, object stSource, object stMethod,
         object txtList, object inDefAccess, bool biOnlyListItems, int inSystem)
      {
         DbLoodsmanSession.CONF_UpdateAttribute(db, stName, stNewName, Short(inType, nameof(inType)), Text(stDefValue, nameof(stDefValue)),
            Text(stSource, nameof(stSource)), Text(stMethod, nameof(stMethod)), Text(txtList, nameof(txtList)),
            Short(inDefAccess, nameof(inDefAccess)), biOnlyListItems ? 1 : 0, (short)inSystem, null, null);
         return Changed(1);
      }

      /// <summary>
      /// Same conversions as UpdateAttribute, with null default access and with alias and
      /// description added.
      /// </summary>
      public void UpdateAttributeEx(string name, string newName, object type, object defValue, object source, object method, object txtList,
         bool onlyListItems, int system, string alias, string description)
      {
         DbLoodsmanSession.CONF_UpdateAttribute(db, name, newName, Short(type, nameof(type)), Text(defValue, nameof(defValue)),
            Text(source, nameof(source)), Text(method, nameof(method)), Text(txtList, nameof(txtList)), null, onlyListItems ? 1 : 0,
            (short)system, alias, description);
         Changed();
      }

      public object DelAttribute(string stName)
      {
         DbLoodsmanSession.CONF_DelAttribute(db, stName);
         return Changed(1);
      }

      public TableResult GetTypeAttrs(int inIdType) => DbLoodsmanSession.CONF_GetTypeAttrs(db, inIdType, MethodResult);

      public TableResult GetAttrTypes(int inIdAttr, bool boIsDoc) => DbLoodsmanSession.CONF_GetAttrTypes(db, inIdAttr, boIsDoc, MethodResult);

      /// <summary>
      /// stRule is passed through unchecked; the obligatory flag and the rule are stored for this
      /// one type-attribute pair.
      /// </summary>
      public object AddTypeAttr(string stType, string stAttr, bool biObligatory, string stRule) =>
         Changed(DbLoodsmanSession.CONF_AddTypeAttr(db, stType, stAttr, biObligatory, stRule));

      public object DelTypeAttr(string stType, string stAttr)
      {
         DbLoodsmanSession.CONF_DelTypeAttr(db, stType, stAttr);
         return Changed(1);
      }

      /// <summary>
      /// Sets per type attribute whether its value is copied when a version or a copy of an object
      /// is created.
      /// </summary>
      public void SetTypeAttributeCopyOptions(string typeName, string attributeName, bool copyOnCreateVersion, bool copyOnCreateCopy)
      {
         DbLoodsmanSession.CONF_SetTypeAttributeCopyOptions(db, typeName, attributeName, copyOnCreateVersion, copyOnCreateCopy);
         Changed();
      }

      #endregion

      #region Link types

      public TableResult GetLinks() => DbLoodsmanSession.CONF_GetLinks(db, MethodResult);

      /// <summary>
      /// The order is optional: a null inOrder passes null to the database, and any other value
      /// must pass the nullable-int check.
      /// </summary>
      public object NewLink(string stName, int inType, string stInverseName, object imgIcon, object inOrder) =>
         Changed(DbLoodsmanSession.CONF_NewLink(db, stName, inType, stInverseName, Icon(imgIcon),
            ConvertEx.CheckNullableIntParameter(inOrder, nameof(inOrder)), null, null));

      public int NewLinkEx(string name, int type, string inverseName, object icon, object order, string alias, string description) =>
         Changed(DbLoodsmanSession.CONF_NewLink(db, name, type, inverseName, Icon(icon),
            ConvertEx.CheckNullableIntParameter(order, nameof(order)), alias, description));

      /// <summary>
      /// The inverse name and order are objects so either may be left null; the icon is written
      /// only when biUpdateIcon is set, as with types and states.
      /// </summary>
      public object UpdateLink(string stName, string stNewName, object stInverseName, object inOrder, object imgIcon, bool biUpdateIcon)
      {
         DbLoodsmanSession.CONF_UpdateLink(db, stName, stNewName, Text(stInverseName, nameof(stInverseName)),
            ConvertEx.CheckNullableIntParameter(inOrder, nameof(inOrder)), Icon(imgIcon), biUpdateIcon, null, null);
         return Changed(1);
      }

      public void UpdateLinkEx(string name, string newName, object inverseName, object order, object icon, bool updateIcon, string alias,
         string description)
      {
         DbLoodsmanSession.CONF_UpdateLink(db, name, newName, Text(inverseName, nameof(inverseName)),
            ConvertEx.CheckNullableIntParameter(order, nameof(order)), Icon(icon), updateIcon, alias, description);
         Changed();
      }

      public object DeleteLink(string stName)
      {
         DbLoodsmanSession.CONF_DeleteLink(db, stName);
         return Changed(1);
      }

      /// <summary>
      /// Moves the link type to place newOrder (1 .. the number of link types); the others keep their sequence.
      /// </summary>
      public void UpdateLinkOrder(string linkTypeName, int newOrder)
      {
         // The database reports the outcome as a code: 1 means the link type was not found and 2
         // means newOrder is out of range. Both throw before Changed, so the cache is left as it
         // was. Any other code falls through to the refresh. For example, moving a link type to
         // place 0 makes the database return 2, and the exception carries 0 as the actual value.
         switch (DbLoodsmanSession.CONF_UpdateLinkOrder(db, linkTypeName, newOrder))
         {
            case 1: throw new ArgumentException($"Тип связи [{linkTypeName}] отсутствует в конфигурации.", nameof(linkTypeName));
            case 2: throw new ArgumentOutOfRangeException(nameof(newOrder), newOrder, "Порядок связи вне допустимого диапазона.");
         }
         Changed();
      }

      #endregion

      #region Links between types

      /// <summary>
      /// stLinkName narrows the result to one link type, and boIsDoc picks document or non-document
      /// types, as in the other boIsDoc reads.
      /// </summary>
      public TableResult GetTypeTypes(int inIdType, bool boIsDoc, string stLinkName) =>
         DbLoodsmanSession.CONF_GetTypeTypes(db, inIdType, boIsDoc, stLinkName, MethodResult);

      public TableResult GetAllTypeLinks(int inId) => DbLoodsmanSession.CONF_GetAllTypeLinks(db, inId, MethodResult);

      public TableResult GetAllTypeParents(int inId) => DbLoodsmanSession.CONF_GetAllTypeParents(db, inId, MethodResult);

      /// <summary>
      /// Defaults of 0 for both copy actions and false for structural and ordered; AddTypeLinkEx
      /// keeps the same two false flags. All three overloads end in AddTypeLinkEx2, the only one
      /// that calls the database, so the cache is refreshed once.
      /// </summary>
      public object AddTypeLink(string stParent, string stChild, string stLink, bool biQuantity, int inMultLink, bool biTransRight) =>
         AddTypeLinkEx2(stParent, stChild, stLink, biQuantity, inMultLink, biTransRight, 0, 0, false, false);

      public int AddTypeLinkEx(string parentTypeName, string childTypeName, string linkTypeName, bool isQuantity, int multiplicityRule,
         bool isTransferRights, int actionOnCreateVersion, int actionOnCreateCopy) =>
         AddTypeLinkEx2(parentTypeName, childTypeName, linkTypeName, isQuantity, multiplicityRule, isTransferRights, actionOnCreateVersion,
            actionOnCreateCopy, false, false);

      /// <summary>
      /// Returns the database's result for the new link between types after the refresh.
      /// </summary>
      public int AddTypeLinkEx2(string parentTypeName, string childTypeName, string linkTypeName, bool isQuantity, int multiplicityRule,
         bool isTransferRights, int actionOnCreateVersion, int actionOnCreateCopy, bool isStructural, bool isOrdered) =>
         Changed(DbLoodsmanSession.CONF_AddTypeLink(db, parentTypeName, childTypeName, linkTypeName, isQuantity, multiplicityRule,
            isTransferRights, actionOnCreateVersion, actionOnCreateCopy, isStructural, isOrdered));

      public object DelTypeLink(string stParent, string stChild, string stLink)
      {
         DbLoodsmanSession.CONF_DelTypeLink(db, stParent, stChild, stLink);
         return Changed(1);
      }

      /// <summary>
      /// Attributes of one link between types, identified by the parent and child type ids and the
      /// link name.
      /// </summary>
      public TableResult GetTypeTypeAttrs(int inIdParent, int inIdChild, string stLinkName) =>
         DbLoodsmanSession.CONF_GetTypeTypeAttrs(db, inIdParent, inIdChild, stLinkName, MethodResult);

      public TableResult GetAttrLinks(int inId) => DbLoodsmanSession.CONF_GetAttrLinks(db, inId, MethodResult);

      /// <summary>
      /// The trailing true asks for the type pairs that carry the attribute, and
      /// GetNotAttrTypeTypes passes false to ask for those that lack it.
      /// </summary>
      public TableResult GetAttrTypeTypes(int inIdAttr, string stLinkName, bool boParentIsDoc, bool boChildIsDoc) =>
         DbLoodsmanSession.CONF_GetAttrTypeTypes(db, inIdAttr, stLinkName, boParentIsDoc, boChildIsDoc, true, MethodResult);

      public TableResult GetNotAttrTypeTypes(int inIdAttr, string stLinkName, bool boParentIsDoc, bool boChildIsDoc) =>
         DbLoodsmanSession.CONF_GetAttrTypeTypes(db, inIdAttr, stLinkName, boParentIsDoc, boChildIsDoc, false, MethodResult);

      /// <summary> The document types that the attribute of a type (its _ID_TYPEATTR) determines. </summary>
      public TableResult GetTypeAttrDocs(int inIdTypeAttr) => DbLoodsmanSession.CONF_GetTypeAttrDocs(db, inIdTypeAttr, MethodResult);

      /// <summary> The document types that a link between types (its _ID_TYPETYPE) determines. </summary>
      public TableResult GetTypeTypeDocs(int inIdTypeType) => DbLoodsmanSession.CONF_GetTypeTypeDocs(db, inIdTypeType, MethodResult);

      /// <summary>
      /// The attribute is attached to the link identified by its parent, child and link names, the
      /// same key DelLinkAttr uses.
      /// </summary>
      public object AddLinkAttr(string stParent, string stChild, string stLink, string stAttr) =>
         Changed(DbLoodsmanSession.CONF_AddLinkAttr(db, stParent, stChild, stLink, stAttr));

      public object DelLinkAttr(string stParent, string stChild, string stLink, string stAttr)
      {
         DbLoodsmanSession.CONF_DelLinkAttr(db, stParent, stChild, stLink, stAttr);
         return Changed(1);
      }

      /// <summary>
      /// Link-level counterpart of SetTypeAttributeCopyOptions, for an attribute attached to a link
      /// between types.
      /// </summary>
      public void SetTypeLinkAttributeCopyOptions(string parentTypeName, string childTypeName, string linkTypeName, string attributeName,
         bool copyOnCreateVersion, bool copyOnCreateCopy)
      {
         DbLoodsmanSession.CONF_SetTypeLinkAttributeCopyOptions(db, parentTypeName, childTypeName, linkTypeName, attributeName,
            copyOnCreateVersion, copyOnCreateCopy);
         Changed();
      }

      #endregion
   }
}
