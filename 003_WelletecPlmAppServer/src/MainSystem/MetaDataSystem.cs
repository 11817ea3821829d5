using System.Data;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The metadata of the database the client's session is connected to, as the client reads it:
   /// the logged-in user, the users and user groups of the database, its attributes.
   /// </summary>
   public class MetaDataSystem : ServiceComponentBase, IMetaDataContract
   {
      public MetaDataSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
         : base(dbSessionProvider, httpContextAccessor)
      {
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

      #region Not supported

      public TableResult GetAttributeList() => Error.ThrowMethodNotSupported();

      public TableResult GetInfoAboutAttribute(string stAttrName, int mode) => Error.ThrowMethodNotSupported();

      public TableResult GetDBProperties() => Error.ThrowMethodNotSupported();

      public DataTable GetDatabaseProperties() => Error.ThrowMethodNotSupported();

      public TableResult GetTypeList() => Error.ThrowMethodNotSupported();

      public TableResult GetStateList() => Error.ThrowMethodNotSupported();

      public TableResult GetInfoAboutType(string stTypeName, int mode) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkAttrForTypes(string stParentType, string stChildType, string stLink) => Error.ThrowMethodNotSupported();

      public TableResult GetMeasureListForLink(string stParentType, string stChildType, string stLinkType) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkList() => Error.ThrowMethodNotSupported();

      public TableResult GetLinkListEx() => Error.ThrowMethodNotSupported();

      public TableResult GetInfoAboutCard(string stCardName, int inMode) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// Mode 21: the work projects (check-outs) of the logged-in user (CheckOutSystem's); the other modes are not supported.
      /// </summary>
      public TableResult GetInfoAboutCurrentBase(int mode) =>
         mode == 21 ? DbLoodsmanSession.FILES_GetProjects<TableResult>(db, 0, null, MethodResult) : Error.ThrowMethodNotSupported();

      public TableResult GetInputMasksForType(int inIdType) => Error.ThrowMethodNotSupported();

      public TableResult GetInputMasksForTypeAttr(int inIdType, int inIdAttribute) => Error.ThrowMethodNotSupported();

      public TableResult GetInfoAboutUseCase(int inIdUseCase) => Error.ThrowMethodNotSupported();

      public TableResult GetUseCaseConditions(int inIdUseCase) => Error.ThrowMethodNotSupported();

      public TableResult GetProxyUseCases(int inIdProxy, int inIdObjType, int inIdDocType) => Error.ThrowMethodNotSupported();

      public TableResult GetTypeStateAccess(int inTypeId, int inStateId) => Error.ThrowMethodNotSupported();

      public TableResult GetInputTemplates() => Error.ThrowMethodNotSupported();

      public TableResult GetKeyAttrTemplates(int inTypeId) => Error.ThrowMethodNotSupported();

      public TableResult GetAttrTemplates(int inAttrId) => Error.ThrowMethodNotSupported();

      public TableResult GetTypeAttrTemplates(int inTypeId, int inAttrId) => Error.ThrowMethodNotSupported();

      public TableResult GetTypeListEx() => Error.ThrowMethodNotSupported();

      public TableResult GetStatePrevStates(int idType, int idState) => Error.ThrowMethodNotSupported();

      public TableResult GetStateNextStates(int idType, int idState) => Error.ThrowMethodNotSupported();

      public TableResult cfgGetTypes() => Error.ThrowMethodNotSupported();

      public TableResult GetTypeStateAccess2(int idType, int idState) => Error.ThrowMethodNotSupported();

      public TableResult GetUsersByPosition(int positionId) => Error.ThrowMethodNotSupported();

      public TableResult CheckActorInSubject(int subjectId, string departmentCheckList, string positionCheckList) => Error.ThrowMethodNotSupported();

      public int CheckSubjectInSubject(int Subject1Id, int Subject1Type, int Subject2Id, int Subject2Type) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkAttrForTypes2(string parentType, string childType, string linkType, int mode) => Error.ThrowMethodNotSupported();

      public TableResult GetDocumentViewerClass(string docType) => Error.ThrowMethodNotSupported();

      public TableResult GetDBPropertiesEx(int mode) => Error.ThrowMethodNotSupported();

      public TableResult GetObligateStateTransSignRoles(int inIdStateTrans) => DbLoodsmanSession.CONF_GetObligateSignRoles(db, inIdStateTrans, null, MethodResult);

      public TableResult GetStateTransitions() => Error.ThrowMethodNotSupported();

      public TableResult GetTypeLinkAttrTemplates(string parentType, string childType, string linkType, string attribute) => Error.ThrowMethodNotSupported();

      public TableResult GetDocCodes(int typeId) => DbLoodsmanSession.CONF_GetDocCodes(db, typeId, MethodResult);

      public TableResult GetProxyUseCasesAndRules(int proxyId, int parentTypeId, int docTypeId, int command) => Error.ThrowMethodNotSupported();

      public TableResult GetTypesSort(int typeId, int linkId) => Error.ThrowMethodNotSupported();

      public TableResult GetTypeInputTemplates(int typeId) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkAttrInputTemplates() => Error.ThrowMethodNotSupported();

      public TableResult GetAllTypeAttrs(int documentMode, int abstractMode) => Error.ThrowMethodNotSupported();

      public TableResult GetAllTypeLinkAttrs(int linkTypeMode, int abstractMode) => Error.ThrowMethodNotSupported();

      #endregion
   }
}
