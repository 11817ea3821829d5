/*
 * Exposes the integration-system contract as thin pass-throughs to stored procedures of the
 * database session helper, and every method shares the db session inherited from the base class.
 * Commands that change data call a CED_ procedure for proxies, translators, use cases, condition
 * groups and attribute or link determinations. Most of them report success with the constant 1, so
 * a failure reaches the caller only as a thrown exception. Read methods call generic CVI_
 * procedures that build a TableResult from the inherited MethodResult. Object-typed optional ids
 * are passed through ConvertEx.CheckNullableIntParameter, and object-typed content blobs are cast
 * to byte arrays.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;


namespace Welletec.Plm.AppServer.ConfigServer
{
    /// <summary>
    /// Реализация LLWS комплекса "Система интеграции"
    /// </summary>
    [Component(typeof(IIntegrationContract))]
    class IntegrationSystem : ServiceComponentBase, IIntegrationContract
    {
        /// <summary>
        /// The session provider is passed to the base class, and each method works through the
        /// inherited db member; this class adds no fields of its own.
        /// </summary>
        public IntegrationSystem(DbSessionProvider dbSessionProvider) : base(dbSessionProvider)
        {
        }

        public object AddAttrDetermination(int inIdTypeAttr, int inIdDocument)
        {

            // The procedure takes the document id first and the attribute type id second, so
            // AddAttrDetermination(7, 42) runs it with document 42 and type 7.
            DbLoodsmanSession.CED_AddAttrDetermination(this.db, inIdDocument, inIdTypeAttr);
            return 1;
        }

        public object AddAttrDetermination_Names(string stType, string stAttr, string stDocument)
        {
            // The names are reordered to document, type, attribute; the 1 returned is fixed and
            // does not tell whether anything was added.
            DbLoodsmanSession.CED_AddAttrDetermination_Names(this.db, stDocument, stType, stAttr);
            return 1;
        }

        public object AddCondition(int inIdCondGroup, int inIdEntity, int inEntityType, string stProxyEntity)
        {
            // inEntityType is narrowed to short; in the default unchecked context only its low 16
            // bits survive, so 70000 would arrive as 4464.
            DbLoodsmanSession.CED_AddCondition(db, inIdCondGroup, inIdEntity, (short)inEntityType, stProxyEntity);
            return 1;
        }

        public object AddLinkDetermination(int inIdLink, int inIdDocument)
        {
            // As with attributes, the document id goes before the link id.
            DbLoodsmanSession.CED_AddLinkDetermination(db, inIdDocument, inIdLink);
            return 1;

        }

        public object AddLinkDetermination_Names(string stParent, string stChild, string stLink, string stDocument)
        {
            // The procedure takes the document name first, then parent, child and link names.
            DbLoodsmanSession.CED_AddLinkDetermination_Names(db, stDocument, stParent, stChild, stLink);
            return 1;
        }

        public object AddUseCase(int inIdProxy, int inIdDocument, object inIdParent, string stDescription, object inInTrans, object inOutTrans, string stExtensions, object inIdCondGroup)
        {
            // Unlike the other Add methods, this returns the procedure's own result instead of 1.
            // The parent, in-translator, out-translator and condition-group ids arrive as object
            // so they can be left out, and each goes through ConvertEx.CheckNullableIntParameter;
            // proxy and document ids are required ints.
            return DbLoodsmanSession.CED_NewProxyUseCase(db, inIdProxy,
                                                         inIdDocument,
                                                         ConvertEx.CheckNullableIntParameter(inIdParent),
                                                         stDescription,
                                                         ConvertEx.CheckNullableIntParameter(inInTrans),
                                                         ConvertEx.CheckNullableIntParameter(inOutTrans),
                                                         stExtensions,
                                                         ConvertEx.CheckNullableIntParameter(inIdCondGroup));
        }

        public object ClearCondGroup(int inId)
        {
            // Calls the clear procedure on group inId, while DelCondGroup calls the delete
            // procedure on the same id; both report 1.
            DbLoodsmanSession.CED_ClearConditionGroup(db, inId);
            return 1;
        }

        public object DelAttrDetermination(int inIdTypeAttr, int inIdDocument)
        {
            DbLoodsmanSession.CED_DelAttrDetermination(db, inIdDocument, inIdTypeAttr);

            return 1;

        }

        public object DelCondGroup(int inId)
        {
            DbLoodsmanSession.CED_DelConditionGroup(db, inId);
            return 1;
        }

        public object DelCondition(int inIdCondGroup, int inIdEntity, int inEntityType)
        {

            // The delete counterpart of AddCondition identifies a condition by group, entity id
            // and entity type (narrowed to short the same way) and takes no proxy entity string.
            DbLoodsmanSession.CED_DropCondition(db, inIdCondGroup, inIdEntity, (short)inEntityType);
            return 1;
        }

        public object DelLinkDetermination(int inIdLink, int inIdDocument)
        {

            DbLoodsmanSession.CED_DelLinkDetermination(db, inIdDocument, inIdLink);
            return 1;
        }

        public object DelProxy(int inId)
        {

            DbLoodsmanSession.CED_DelProxy(this.db, inId);
            return 1;
        }

        public object DelTranslator(int inId)
        {
            DbLoodsmanSession.CED_DelTranslator(db, inId);
            return 1;
        }

        public object DelUseCase(int inId)
        {
            DbLoodsmanSession.CED_DelProxyUseCase(db, inId);
            return 1;
        }

        public TableResult GetCondGroup(int inIdCondition)
        {

            // Each read passes the inherited MethodResult to a generic CVI_ procedure with
            // TableResult as the result type and returns what it builds unchanged.
            return DbLoodsmanSession.CVI_GetCondGroup<TableResult>(db, inIdCondition, MethodResult);
        }

        public TableResult GetDocDeterAttrs(int inIdDoc)
        {
            return DbLoodsmanSession.CVI_GetDocDeterAttrs<TableResult>(db, inIdDoc, MethodResult);
        }

        public TableResult GetDocDeterLinks(int inIdDoc)
        {
            return DbLoodsmanSession.CVI_GetDocDeterLinks<TableResult>(db, inIdDoc, MethodResult);
        }

        public TableResult GetProxies()
        {
            return DbLoodsmanSession.CVI_GetProxies<TableResult>(this.db, MethodResult);
        }

        public TableResult GetProxyTranslators(int inIdProxy)
        {
            return DbLoodsmanSession.CVI_GetProxyTranslators<TableResult>(db, inIdProxy, MethodResult);

        }

        public TableResult GetProxyUseCaseRules(int IdProxyUseCase)
        {

            return DbLoodsmanSession.CVI_GetProxyUseCaseRules<TableResult>(db, IdProxyUseCase, MethodResult);
        }

        public TableResult GetTranslatorInfo(int inIdTranslator)
        {
            return DbLoodsmanSession.CVI_GetTranslatorInfo<TableResult>(db, inIdTranslator, MethodResult);

        }

        public TableResult GetUseCase(object inIdProxy, object inIdDocument, object inIdParent)
        {

            // All three filters are optional object ids, and each goes through
            // ConvertEx.CheckNullableIntParameter before the query.
            return DbLoodsmanSession.CVI_GetUseCase<TableResult>(db, ConvertEx.CheckNullableIntParameter(inIdProxy),
                                                                     ConvertEx.CheckNullableIntParameter(inIdDocument),
                                                                     ConvertEx.CheckNullableIntParameter(inIdParent), MethodResult);
        }

        public TableResult GetUseCaseByExt(string stExt)
        {
            return DbLoodsmanSession.CVI_GetUseCaseByExt<TableResult>(db, stExt, MethodResult);
        }

        public TableResult GetUseCaseInfo(int inIdUserCase)
        {

            return DbLoodsmanSession.CVI_GetUseCaseInfo<TableResult>(db, inIdUserCase, MethodResult);
        }

        public object NewCondGroup()
        {
            // Returns the procedure's result unchanged instead of the constant 1.
            return DbLoodsmanSession.CED_CreateConditionGroup(db);
        }

        public object NewProxy(string stName, string stModule, int inIdCondGroup, object boContent)
        {

            // boContent must be a byte array or null; any other object makes the cast throw
            // InvalidCastException before the procedure runs.
            return DbLoodsmanSession.CED_NewProxy(this.db
                                                    , stName, stModule
                                                    , inIdCondGroup, (byte[])boContent);
        }

        public object NewTranslator(int inIdProxy, string stName, string stDescription, int inDirection, int inLanguage, object boContent)
        {

            // Direction and language are narrowed to short, and the content is cast to byte[] as
            // in NewProxy.
            return DbLoodsmanSession.CED_NewTranslator(db, inIdProxy, stName, stDescription,
                                                         (short)inDirection, (short)inLanguage, (byte[])boContent);
        }

        public void SetProxyUseCaseRule(int IdProxyUseCase, int Command, int GetAttributes, int RequestOfAttribute, int GetStructure, int RequestOfStructure, int GetAltView, int RequestOfAltView)
        {
            // Returns nothing; the seven int rule fields follow the use case id in the order
            // received.
            DbLoodsmanSession.CVI_SetProxyUseCaseRule(db,
                                                        IdProxyUseCase,
                                                        Command, GetAttributes,
                                                        RequestOfAttribute,
                                                        GetStructure,
                                                        RequestOfStructure,
                                                        GetAltView,
                                                        RequestOfAltView);


        }

        public object UpdateProxy(int inId, string stName, string stModule, int inIdCondGroup, object boContent)
        {

            // The last argument is 1 when boContent is supplied and 0 when it is null, so the
            // procedure gets both the byte array (possibly null) and a flag saying whether content
            // came with the call.
            DbLoodsmanSession.CED_UpdateProxy(db, inId, stName, stModule, inIdCondGroup, (byte[])boContent, (short)(boContent == null ? 0 : 1));
            return 1;
        }

        public object UpdateTranslator(int inId, string stName, string stDescription, int inDirection, int inLanguage, object boContent)
        {

            // Uses the same content flag as UpdateProxy: null content sends a null array with flag
            // 0.
            DbLoodsmanSession.CED_UpdateTranslator(db, inId, stName,
                                                         stDescription, (short)inDirection,
                                                         (short)inLanguage, (byte[])boContent, (short)(boContent == null ? 0 : 1));
            return 1;
        }

        public object UpdateUseCase(int inId, int inIdDocument, object inIdParent, string stDescription, object inInTrans, object inOutTrans, string stExtensions, object inIdCondGroup)
        {
            // The optional ids go through the same conversion as in AddUseCase.
            DbLoodsmanSession.CED_UpdateProxyUseCase(db, inId,
                                                     ConvertEx.CheckNullableIntParameter(inIdParent),
                                                     stDescription,
                                                     ConvertEx.CheckNullableIntParameter(inInTrans),
                                                     ConvertEx.CheckNullableIntParameter(inOutTrans),
                                                     stExtensions,
                                                     ConvertEx.CheckNullableIntParameter(inIdCondGroup));
            return 1;
        }

        public void SetProxyAbility(int proxyId, bool canCreate, bool canOpen, bool canRead)
        {
            // The three abilities are passed as bool without conversion, and nothing is returned.
            DbLoodsmanSession.CED_SetProxyAbility(db, proxyId, canCreate, canOpen, canRead);
        }
    }
}
