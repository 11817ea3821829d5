/*
 * Serves the integration part of the configuration contract: proxies, their translators and use
 * cases, condition groups with their conditions, and per-document determinations of type
 * attributes and links. Each method forwards to a DbLoodsmanSession wrapper with the inherited db
 * session and keeps no state; reads pass the inherited MethodResult to build a TableResult. Ids
 * tie the calls together: a condition group id is taken by AddCondition, NewProxy, UpdateProxy and
 * the use-case methods, and a proxy id by NewTranslator, AddUseCase and the proxy lookups. Most
 * writes return the constant 1 after the call, and exceptions from the database layer pass through
 * uncaught.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Service;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer
{
    /// <summary>
    /// Интеграция
    /// </summary>
    internal class IntegrationSystem : ServiceComponentBase, IIntegrationContract
    {
        public IntegrationSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor) : base(dbSessionProvider, httpContextAccessor)
        {
        }

        public object AddAttrDetermination(int inIdTypeAttr, int inIdDocument)
        {
            // The contract takes the type attribute id first, but the call receives the document
            // id first; keep this order when changing either side.
            DbLoodsmanSession.CED_AddAttrDetermination(db, inIdDocument, inIdTypeAttr);
            return 1;
        }

        public object AddAttrDetermination_Names(string stType, string stAttr, string stDocument)
        {
            // The document name likewise moves to the front, ahead of the type and attribute
            // names.
            DbLoodsmanSession.CED_AddAttrDetermination_Names(db, stDocument, stType, stAttr);
            return 1;
        }

        public object AddCondition(int inIdCondGroup, int inIdEntity, int inEntityType, string stProxyEntity)
        {
            // The entity type is narrowed with a plain (short) cast, so in an unchecked context
            // 65537 would arrive as 1. DelCondition narrows the same way, so the same group,
            // entity and type triple addresses a condition in both.
            DbLoodsmanSession.CED_AddCondition(db, inIdCondGroup, inIdEntity, (short)inEntityType, stProxyEntity);
            return 1;
        }

        public object AddLinkDetermination(int inIdLink, int inIdDocument)
        {
            // Same reordering as for attribute determinations: document id first, then link id.
            DbLoodsmanSession.CED_AddLinkDetermination(db, inIdDocument, inIdLink);
            return 1;
        }

        public object AddLinkDetermination_Names(string stParent, string stChild, string stLink, string stDocument)
        {
            DbLoodsmanSession.CED_AddLinkDetermination_Names(db, stDocument, stParent, stChild, stLink);
            return 1;
        }

        public object AddUseCase(int inIdProxy, int inIdDocument, object inIdParent, string stDescription, object inInTrans, object inOutTrans, string stExtensions, object inIdCondGroup)
        {
            // Each optional id arrives as object and goes through
            // ConvertEx.CheckNullableIntParameter with its parameter name before the call; the
            // call's own result is returned rather than 1.
            return DbLoodsmanSession.CED_NewProxyUseCase(db, inIdProxy, inIdDocument, ConvertEx.CheckNullableIntParameter(inIdParent, "inIdParent"), stDescription, ConvertEx.CheckNullableIntParameter(inInTrans, "inInTrans"), ConvertEx.CheckNullableIntParameter(inOutTrans, "inOutTrans"), stExtensions, ConvertEx.CheckNullableIntParameter(inIdCondGroup, "inIdCondGroup"));
        }

        public object ClearCondGroup(int inId)
        {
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
            DbLoodsmanSession.CED_DelProxy(db, inId);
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

        public Contracts.TableResult GetCondGroup(int inIdCondition)
        {
            // Reads here pass MethodResult as is, whereas the template reads use the _MASK
            // long-column variant.
            return DbLoodsmanSession.CVI_GetCondGroup<Contracts.TableResult>(db, inIdCondition, MethodResult);
        }

        public Contracts.TableResult GetDocDeterAttrs(int inIdDoc)
        {
            return DbLoodsmanSession.CVI_GetDocDeterAttrs<Contracts.TableResult>(db, inIdDoc, MethodResult);
        }

        public Contracts.TableResult GetDocDeterLinks(int inIdDoc)
        {
            return DbLoodsmanSession.CVI_GetDocDeterLinks<Contracts.TableResult>(db, inIdDoc, MethodResult);
        }

        public Contracts.TableResult GetProxies()
        {
            return DbLoodsmanSession.CVI_GetProxies<Contracts.TableResult>(db, MethodResult);
        }

        public Contracts.TableResult GetProxyTranslators(int inIdProxy)
        {
            return DbLoodsmanSession.CVI_GetProxyTranslators<Contracts.TableResult>(db, inIdProxy, MethodResult);
        }

        public Contracts.TableResult GetProxyUseCaseRules(int IdProxyUseCase)
        {
            return DbLoodsmanSession.CVI_GetProxyUseCaseRules<Contracts.TableResult>(db, IdProxyUseCase, MethodResult);
        }

        public Contracts.TableResult GetTranslatorInfo(int inIdTranslator)
        {
            return DbLoodsmanSession.CVI_GetTranslatorInfo<Contracts.TableResult>(db, inIdTranslator, MethodResult);
        }

        public Contracts.TableResult GetUseCase(object inIdProxy, object inIdDocument, object inIdParent)
        {
            // All three filters arrive as object and are converted by
            // ConvertEx.CheckNullableIntParameter, as in AddUseCase.
            return DbLoodsmanSession.CVI_GetUseCase<Contracts.TableResult>(db, ConvertEx.CheckNullableIntParameter(inIdProxy, "inIdProxy"), ConvertEx.CheckNullableIntParameter(inIdDocument, "inIdDocument"), ConvertEx.CheckNullableIntParameter(inIdParent, "inIdParent"), MethodResult);
        }

        public Contracts.TableResult GetUseCaseByExt(string stExt)
        {
            return DbLoodsmanSession.CVI_GetUseCaseByExt<Contracts.TableResult>(db, stExt, MethodResult);
        }

        public Contracts.TableResult GetUseCaseInfo(int inIdUserCase)
        {
            return DbLoodsmanSession.CVI_GetUseCaseInfo<Contracts.TableResult>(db, inIdUserCase, MethodResult);
        }

        public object NewCondGroup()
        {
            return DbLoodsmanSession.CED_CreateConditionGroup(db);
        }

        public object NewProxy(string stName, string stModule, int inIdCondGroup, object boContent)
        {
            // boContent is cast to byte[]: null passes through as a null array, and an object of
            // any other type throws InvalidCastException before the database is reached.
            return DbLoodsmanSession.CED_NewProxy(db, stName, stModule, inIdCondGroup, (byte[])boContent);
        }

        public object NewTranslator(int inIdProxy, string stName, string stDescription, int inDirection, int inLanguage, object boContent)
        {
            // Direction and language are narrowed to Int16 with the same plain cast as condition
            // entity types.
            return DbLoodsmanSession.CED_NewTranslator(db, inIdProxy, stName, stDescription, (short)inDirection, (short)inLanguage, (byte[])boContent);
        }

        public void SetProxyUseCaseRule(int IdProxyUseCase, int Command, int GetAttributes, int RequestOfAttribute, int GetStructure, int RequestOfStructure, int GetAltView, int RequestOfAltView)
        {
            // Every rule setting is forwarded as an int unchanged, and nothing is returned.
            DbLoodsmanSession.CVI_SetProxyUseCaseRule(db, IdProxyUseCase, Command, GetAttributes, RequestOfAttribute, GetStructure, RequestOfStructure, GetAltView, RequestOfAltView);
        }

        public object UpdateProxy(int inId, string stName, string stModule, int inIdCondGroup, object boContent)
        {
            // The trailing flag tells the call whether content was supplied: 1 when boContent is
            // non-null, 0 when it is null, so a null payload is always paired with 0.
            DbLoodsmanSession.CED_UpdateProxy(db, inId, stName, stModule, inIdCondGroup, (byte[])boContent, (boContent != null) ? (short)1 : (short)0);
            return 1;
        }

        public object UpdateTranslator(int inId, string stName, string stDescription, int inDirection, int inLanguage, object boContent)
        {
            // Translator updates use the same content flag: 1 for a supplied byte array, 0 for
            // null.
            DbLoodsmanSession.CED_UpdateTranslator(db, inId, stName, stDescription, (short)inDirection, (short)inLanguage, (byte[])boContent, (boContent != null) ? (short)1 : (short)0);
            return 1;
        }

        public object UpdateUseCase(int inId, int inIdDocument, object inIdParent, string stDescription, object inInTrans, object inOutTrans, string stExtensions, object inIdCondGroup)
        {
            // The optional ids go through the same nullable conversion as in AddUseCase.
            DbLoodsmanSession.CED_UpdateProxyUseCase(db, inId, ConvertEx.CheckNullableIntParameter(inIdParent, "inIdParent"), stDescription, ConvertEx.CheckNullableIntParameter(inInTrans, "inInTrans"), ConvertEx.CheckNullableIntParameter(inOutTrans, "inOutTrans"), stExtensions, ConvertEx.CheckNullableIntParameter(inIdCondGroup, "inIdCondGroup"));
            return 1;
        }

        public void SetProxyAbility(int proxyId, bool canCreate, bool canOpen, bool canRead)
        {
            // The three abilities are passed as bools, unlike the Int16 flags used elsewhere, and
            // nothing is returned.
            DbLoodsmanSession.CED_SetProxyAbility(db, proxyId, canCreate, canOpen, canRead);
        }
    }
}
