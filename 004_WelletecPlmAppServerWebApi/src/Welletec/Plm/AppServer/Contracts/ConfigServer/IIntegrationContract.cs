/*
 * Declares the WCF operations that configure the integrator. They cover which type attributes and
 * links a document determines, proxies with their translators and use cases, the rules per use
 * case, and condition groups. Optional references and content are typed object, so the contract
 * itself does not constrain their values. NewCondGroup takes no arguments, and AddCondition,
 * ClearCondGroup and DelCondition edit a group by its id.
 */
using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Отвечает за параметризацию машинного интегратора.
    /// </summary>
    [ServiceContract]
    public interface IIntegrationContract
    {
        /// <summary>
        /// Создать связь по реквизиту конструкторского документа.
        /// </summary>
        [OperationContract()]
        object AddAttrDetermination(int inIdTypeAttr, int inIdDocument);

        /// <summary>
        /// Создать связь по реквизиту конструкторского документа.
        /// </summary>
        [OperationContract()]
        object AddAttrDetermination_Names(string stType, string stAttr, string stDocument);

        /// <summary>
        /// Удалить связи.
        /// </summary>
        [OperationContract()]
        object DelLinkDetermination(int inIdLink, int inIdDocument);
        /// <summary>
        /// Создать связь.
        /// </summary>
        [OperationContract()]
        object AddLinkDetermination(int inIdLink, int inIdDocument);
        /// <summary>
        /// Создать связь.
        /// </summary>
        [OperationContract()]
        object AddLinkDetermination_Names(string stParent, string stChild, string stLink, string stDocument);
        /// <summary>
        /// Удалить связь по реквизиту конструкторского документа.
        /// </summary>
        [OperationContract()]
        object DelAttrDetermination(int inIdTypeAttr, int inIdDocument);
        /// <summary>
        /// Получить информацию по связям.
        /// </summary>
        [OperationContract()]
        TableResult GetDocDeterAttrs(int inIdDoc);
        /// <summary>
        /// Companion to GetDocDeterAttrs for links, keyed by the same document id.
        /// </summary>
        [OperationContract()]
        TableResult GetDocDeterLinks(int inIdDoc);
        /// <summary>
        /// Отобразение списка доступных прокси.
        /// </summary>
        [OperationContract()]
        TableResult GetProxies();
        /// <summary>
        /// Translators belong to a proxy. NewTranslator takes the proxy id, while UpdateTranslator,
        /// DelTranslator and GetTranslatorInfo take the translator's own id.
        /// </summary>
        [OperationContract()]
        TableResult GetProxyTranslators(int inIdProxy);
        [OperationContract()]
        TableResult GetProxyUseCaseRules(int IdProxyUseCase);
        /// <summary>
        /// All three keys are typed object, so null can be passed for any of them.
        /// </summary>
        [OperationContract()]
        TableResult GetUseCase(object inIdProxy, object inIdDocument, object inIdParent);
        /// <summary>
        /// Looks up use cases by an extension string. Use cases are given their stExtensions text
        /// through AddUseCase and UpdateUseCase.
        /// </summary>
        [OperationContract()]
        TableResult GetUseCaseByExt(string stExt);
        [OperationContract()]
        TableResult GetUseCaseInfo(int inIdUserCase);
        /// <summary>
        /// NewProxy and UpdateProxy pass the module content as object together with a condition
        /// group id.
        /// </summary>
        [OperationContract()]
        object NewProxy(string stName, string stModule, int inIdCondGroup, object boContent);
        [OperationContract()]
        object NewTranslator(int inIdProxy, string stName, string stDescription, int inDirection, int inLanguage, object boContent);
        /// <summary>
        /// Sets all seven int rule fields of one proxy use case in one call, and
        /// GetProxyUseCaseRules reads them by the same id.
        /// </summary>
        [OperationContract()]
        void SetProxyUseCaseRule(int IdProxyUseCase, int Command, int GetAttributes, int RequestOfAttribute, int GetStructure, int RequestOfStructure, int GetAltView, int RequestOfAltView);
        [OperationContract()]
        object UpdateProxy(int inId, string stName, string stModule, int inIdCondGroup, object boContent);
        /// <summary>
        /// A condition is keyed within its group by entity id and entity type, and DelCondition
        /// takes the same three values.
        /// </summary>
        [OperationContract()]
        object AddCondition(int inIdCondGroup, int inIdEntity, int inEntityType, string stProxyEntity);
        /// <summary>
        /// The parent, both translator references and the condition group are object, so each may
        /// be null, while proxy and document ids are required ints. UpdateUseCase has no proxy
        /// parameter.
        /// </summary>
        [OperationContract()]
        object AddUseCase(int inIdProxy, int inIdDocument, object inIdParent, string stDescription, object inInTrans, object inOutTrans, string stExtensions, object inIdCondGroup);
        [OperationContract()]
        object DelProxy(int inId);
        [OperationContract()]
        object DelTranslator(int inId);
        [OperationContract()]
        TableResult GetTranslatorInfo(int inIdTranslator);
        [OperationContract()]
        object UpdateTranslator(int inId, string stName, string stDescription, int inDirection, int inLanguage, object boContent);
        [OperationContract()]
        object UpdateUseCase(int inId, int inIdDocument, object inIdParent, string stDescription, object inInTrans, object inOutTrans, string stExtensions, object inIdCondGroup);
        [OperationContract()]
        object DelUseCase(int inId);
        [OperationContract()]
        TableResult GetCondGroup(int inIdCondition);
        [OperationContract()]
        object NewCondGroup();
        [OperationContract()]
        object ClearCondGroup(int inId);
        [OperationContract()]
        object DelCondGroup(int inId);
        [OperationContract()]
        object DelCondition(int inIdCondGroup, int inIdEntity, int inEntityType);
        /// <summary>
        /// Sets the create, open and read abilities of a proxy together.
        /// </summary>
        [OperationContract]
        void SetProxyAbility(int proxyId, bool canCreate, bool canOpen, bool canRead);
    }
}
