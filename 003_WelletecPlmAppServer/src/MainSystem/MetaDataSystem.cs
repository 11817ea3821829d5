using System.Data;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The metadata of the database the client's session is connected to, as the client reads it (Database/metadatasystem.sql,
   /// on the md_types tables that ConfigServer/ConfMetaDataSystem writes): the logged-in user, the users and user groups,
   /// the types, states, attributes and link types, the links between types and their attributes and measures, the use
   /// cases and input templates, and the database as a whole (GetInfoAboutCurrentBase).
   /// </summary>
   public class MetaDataSystem : ServiceComponentBase, IMetaDataContract
   {
      private readonly IMeasuresContract _measures;

      public MetaDataSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor, IMeasuresContract measures)
         : base(dbSessionProvider, httpContextAccessor)
      {
         _measures = measures;
      }

      /// <summary>
      /// The id of the logged-in user; PdmException 100300 when the session is not connected.
      /// </summary>
      private int CurrentUserId
      {
         get
         {
            var credential = ClientSession?.UserCredential;
            if (credential == null)
               Error.ThrowConnectNotEstab();
            return credential.UserId;
         }
      }

      #region The users

      /// <summary>
      /// The logged-in user: id, name, full name, profile, its id, and the user's folders.
      /// </summary>
      public DataTable GetUserInfo()
      {
         // The user first: a session without one fails with 100300 before its database session is asked for.
         var userId = CurrentUserId;
         return DbLoodsmanSession.MD_GetUserInfo(db, userId, Result.Table);
      }

      public TableResult GetInfoAboutCurrentUser()
      {
         var userId = CurrentUserId;
         return DbLoodsmanSession.MD_GetUserInfo(db, userId, MethodResult);
      }

      public TableResult GetUserList() => DbLoodsmanSession.MD_GetUserList(db, MethodResult);

      public TableResult GetUserGroupList() => DbLoodsmanSession.MD_GetUserGroupList(db, MethodResult);

      #endregion

      #region The attributes

      /// <summary>
      /// The attributes by mode: 0 all, 1 those that are not system, 2 the system ones.
      /// </summary>
      public TableResult GetAttributeList2(int mode) => DbLoodsmanSession.MD_GetAttributeList2(db, mode, MethodResult);

      #endregion

      #region The types, states and links

      /// <summary>
      /// The id of the type of that name; PdmException 60 for none.
      /// </summary>
      private int TypeId(string typeName)
      {
         var id = DbLoodsmanSession.MD_GetTypeId(db, typeName);
         return id != 0 ? id : Error.ThrowTypeNotFound(typeName);
      }

      public TableResult GetTypeList() => DbLoodsmanSession.MD_GetTypeList(db, MethodResult);

      public TableResult GetTypeListEx() => DbLoodsmanSession.MD_GetTypeList(db, MethodResult);

      public TableResult GetStateList() => DbLoodsmanSession.CONF_GetStates(db, MethodResult);

      public TableResult GetLinkList() => DbLoodsmanSession.CONF_GetLinks(db, MethodResult);

      public TableResult GetLinkListEx() => DbLoodsmanSession.MD_GetLinkListEx(db, MethodResult);

      /// <summary>
      /// Modes: 2 and 3 the type's states, 4 and 11 its links from either side, 6 the proxies that edit the document type,
      /// 9 its classes of the external model, 10 its attributes bound to that model, 12 its attributes, 13 these in each
      /// of its states; the other modes answer error 209.
      /// </summary>
      public TableResult GetInfoAboutType(string stTypeName, int mode) =>
         mode is 2 or 3 or 4 or 6 or 9 or 10 or 11 or 12 or 13
            ? DbLoodsmanSession.MD_GetInfoAboutType(db, TypeId(stTypeName), mode, MethodResult)
            : Error.ThrowNotSupportedMode(mode);

      /// <summary>
      /// Modes: 1 the attribute, 2 its measures (the measure system's), 3 and 4 the measures that types and links between
      /// types override of it, with their default units; the other modes answer error 209.
      /// </summary>
      public TableResult GetInfoAboutAttribute(string stAttrName, int mode) => mode switch
      {
         1 => DbLoodsmanSession.MD_GetInfoAboutAttribute(db, stAttrName, mode, MethodResult),
         2 => _measures.GetAttrEntitys(DbLoodsmanSession.MD_GetAttrId(db, stAttrName)),
         3 or 4 => WithUnits(DbLoodsmanSession.MD_GetInfoAboutAttribute(db, stAttrName, mode, Result.Table)),
         _ => Error.ThrowNotSupportedMode(mode),
      };

      /// <summary>
      /// The rows with the name, designation and basic flag of their default units (the measure system's, from the MDM
      /// classifier); null for a row without a known unit.
      /// </summary>
      private TableResult WithUnits(DataTable table)
      {
         table.Columns.Add("_DEFAULT_UNIT_NAME", typeof(string));
         table.Columns.Add("_DEFAULT_UNIT_DESIGNATION", typeof(string));
         table.Columns.Add("_DEFAULT_UNIT_IS_BASIC", typeof(bool));
         foreach (DataRow row in table.Rows)
         {
            var code = row.Field<string>("_DEFAULT_UNIT_CODE");
            var unit = string.IsNullOrEmpty(code) ? null : _measures.GetUnit(code).ToDataTable().AsEnumerable().FirstOrDefault();
            if (unit != null)
               (row["_DEFAULT_UNIT_NAME"], row["_DEFAULT_UNIT_DESIGNATION"], row["_DEFAULT_UNIT_IS_BASIC"]) = (unit["_NAME"], unit["_DESIGNATION"], unit["_IS_BASIC"]);
         }
         return MethodResultSerializer.SerializeTable(table);
      }

      /// <summary>
      /// Modes: 0 all attributes of the links, 1 those that are not system, 2 the system ones, 3 all in each state of the
      /// parent type; unknown names give no rows, the other modes answer error 209.
      /// </summary>
      public TableResult GetLinkAttrForTypes2(string parentType, string childType, string linkType, int mode) =>
         mode is >= 0 and <= 3
            ? DbLoodsmanSession.MD_GetLinkAttrForTypes2(db, parentType, childType, linkType, mode, MethodResult)
            : Error.ThrowNotSupportedMode(mode);

      /// <summary>
      /// The measures of the links between two types (the measure system's); unknown names give no rows.
      /// </summary>
      public TableResult GetMeasureListForLink(string stParentType, string stChildType, string stLinkType) =>
         _measures.GetTypeTypeEntitys(DbLoodsmanSession.MD_GetTypeId(db, stParentType), DbLoodsmanSession.MD_GetTypeId(db, stChildType),
            stLinkType);

      public TableResult GetStateTransitions() => DbLoodsmanSession.CONF_GetStateTransitions(db, MethodResult);

      public TableResult GetStateNextStates(int idType, int idState) =>
         DbLoodsmanSession.CONF_GetStateNextStates(db, idType, idState, true, MethodResult);

      public TableResult GetStatePrevStates(int idType, int idState) =>
         DbLoodsmanSession.CONF_GetStateNextStates(db, idType, idState, false, MethodResult);

      public TableResult GetTypeStateAccess2(int idType, int idState) =>
         DbLoodsmanSession.MD_GetTypeStateAccess2(db, idType, idState, MethodResult);

      public TableResult GetObligateStateTransSignRoles(int inIdStateTrans) => DbLoodsmanSession.CONF_GetObligateSignRoles(db, inIdStateTrans, null, MethodResult);

      public TableResult GetDocCodes(int typeId) => DbLoodsmanSession.CONF_GetDocCodes(db, typeId, MethodResult);

      #endregion

      #region The database

      /// <summary>
      /// The common properties of the database (group 0).
      /// </summary>
      public DataTable GetDatabaseProperties() => DbLoodsmanSession.COMM_GetDBPropertiesEx(db, 0, Result.Table);

      /// <summary>
      /// Modes: 1 the database's properties, 2 the versions in the user's work projects, 3 his user sets, 4 the user
      /// groups, 5 the users, 6 the types, 7 the states, 8 the attributes, 9 the link types, 10 the reports, 11 the types
      /// with their states, 12 the report templates, 21 the user's work projects (CheckOutSystem's), 51 the users with
      /// their groups, 61 the types with their parents; the other modes answer error 209.
      /// </summary>
      public TableResult GetInfoAboutCurrentBase(int mode) => mode switch
      {
         1 => DbLoodsmanSession.COMM_GetDBPropertiesEx(db, 0, MethodResult),
         4 => GetUserGroupList(),
         5 => GetUserList(),
         6 => GetTypeList(),
         7 => GetStateList(),
         8 => GetAttributeList2(0),
         9 => GetLinkList(),
         11 => DbLoodsmanSession.COMM_GetTypesAndStates(db, MethodResult),
         21 => DbLoodsmanSession.FILES_GetProjects<TableResult>(db, 0, null, MethodResult),
         2 or 3 or 10 or 12 or 51 or 61 => DbLoodsmanSession.MD_GetInfoAboutCurrentBase(db, mode, MethodResult),
         _ => Error.ThrowNotSupportedMode(mode),
      };

      #endregion

      #region The use cases and input templates

      public TableResult GetInfoAboutUseCase(int inIdUseCase) => DbLoodsmanSession.CVI_GetUseCaseInfo(db, inIdUseCase, MethodResult);

      public TableResult GetUseCaseConditions(int inIdUseCase) => DbLoodsmanSession.CVI_GetUseCaseConditions(db, inIdUseCase, MethodResult);

      /// <summary>
      /// The use cases of a proxy, an object type (the parent) and a document type; 0: any.
      /// </summary>
      public TableResult GetProxyUseCases(int inIdProxy, int inIdObjType, int inIdDocType) =>
         DbLoodsmanSession.CVI_GetUseCase(db, AnyIfZero(inIdProxy), AnyIfZero(inIdDocType), AnyIfZero(inIdObjType), MethodResult);

      private static int? AnyIfZero(int id) => id == 0 ? null : id;

      public TableResult GetProxyUseCasesAndRules(int proxyId, int parentTypeId, int docTypeId, int command) =>
         DbLoodsmanSession.CVI_GetProxyUseCasesAndRules(db, proxyId, parentTypeId, docTypeId, command, MethodResult);

      public TableResult GetInputTemplates() => DbLoodsmanSession.CVI_GetInputTemplates(db, MethodResultLongColumns("_MASK"));

      public TableResult GetAttrTemplates(int inAttrId) => DbLoodsmanSession.CVI_GetAttrTemplates(db, inAttrId, MethodResultLongColumns("_MASK"));

      public TableResult GetKeyAttrTemplates(int inTypeId) =>
         DbLoodsmanSession.CVI_GetKeyAttrTemplates(db, inTypeId, MethodResultLongColumns("_MASK"));

      public TableResult GetTypeAttrTemplates(int inTypeId, int inAttrId) =>
         DbLoodsmanSession.CVI_GetTypeAttrTemplates(db, inTypeId, inAttrId, MethodResultLongColumns("_MASK"));

      public TableResult GetTypeLinkAttrTemplates(string parentType, string childType, string linkType, string attribute) =>
         DbLoodsmanSession.CVI_GetTypeLinkAttrTemplatesByNames(db, parentType, childType, linkType, attribute, MethodResultLongColumns("_MASK"));

      public TableResult GetTypeInputTemplates(int typeId) => DbLoodsmanSession.CVI_GetTypeInputTemplates(db, typeId, MethodResult);

      public TableResult GetLinkAttrInputTemplates() => DbLoodsmanSession.CVI_GetLinkAttrInputTemplates(db, MethodResult);

      #endregion

      #region Not supported

      public TableResult GetAttributeList() => Error.ThrowMethodNotSupported();

      public TableResult GetDBProperties() => Error.ThrowMethodNotSupported();

      public TableResult GetLinkAttrForTypes(string stParentType, string stChildType, string stLink) => Error.ThrowMethodNotSupported();

      public TableResult GetInfoAboutCard(string stCardName, int inMode) => Error.ThrowMethodNotSupported();

      public TableResult GetInputMasksForType(int inIdType) => Error.ThrowMethodNotSupported();

      public TableResult GetInputMasksForTypeAttr(int inIdType, int inIdAttribute) => Error.ThrowMethodNotSupported();

      public TableResult GetTypeStateAccess(int inTypeId, int inStateId) => Error.ThrowMethodNotSupported();

      public TableResult cfgGetTypes() => Error.ThrowMethodNotSupported();

      public TableResult GetUsersByPosition(int positionId) => Error.ThrowMethodNotSupported();

      public TableResult CheckActorInSubject(int subjectId, string departmentCheckList, string positionCheckList) => Error.ThrowMethodNotSupported();

      public int CheckSubjectInSubject(int Subject1Id, int Subject1Type, int Subject2Id, int Subject2Type) => Error.ThrowMethodNotSupported();

      public TableResult GetDocumentViewerClass(string docType) => Error.ThrowMethodNotSupported();

      public TableResult GetDBPropertiesEx(int mode) => Error.ThrowMethodNotSupported();

      public TableResult GetTypesSort(int typeId, int linkId) => Error.ThrowMethodNotSupported();

      public TableResult GetAllTypeAttrs(int documentMode, int abstractMode) => Error.ThrowMethodNotSupported();

      public TableResult GetAllTypeLinkAttrs(int linkTypeMode, int abstractMode) => Error.ThrowMethodNotSupported();

      #endregion
   }
}
