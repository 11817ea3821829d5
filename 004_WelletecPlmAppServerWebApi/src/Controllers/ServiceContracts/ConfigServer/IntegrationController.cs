/*
 * Exposes integration configuration as HTTP endpoints: transfer determinations of attributes and
 * links for documents, proxies and their translators, use cases with their rules, condition groups
 * and proxy abilities. Each action forwards its arguments to the injected IIntegrationContract in
 * a single call. Write actions take one DTO bound from the JSON request body, which is the
 * [ApiController] rule for complex parameters, and unpack its properties into the contract's
 * positional parameters. Read actions take scalar query values and map the contract's result into
 * output DTO sequences with ReadToEnumerable. Apart from the framework's automatic model
 * validation, the controller adds no checks, so existence checks and the meaning of every returned
 * integer rest with the contract.
 */
using Welletec.Plm.AppServer.WebApi.DTO.Equipment;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.Contracts.ServiceContracts.DocumentsModule;
using IDocumentsContract = Welletec.Plm.AppServer.Contracts.ServiceContracts.DocumentsModule.IDocumentsContract;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.DTO.Document;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DataModel.Document;
using Welletec.Plm.AppServer.WebApi.DTO.System;
using Enumerable = System.Linq.Enumerable;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.Integration;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
    /// <summary>
    /// The {version:apiVersion} segment puts the version in the path, as in
    /// api/v1.0/Integration/get-proxies. Because both ApiVersion attributes below are declared,
    /// versions 1.0 and 2.0 reach the same actions, so any change to an action affects both
    /// versions.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    [ApiVersion("2.0")]
    public class IntegrationController : ApiController
    {
        /// <summary>
        /// This is the controller's only dependency. The constructor sets it once and afterwards it
        /// is only read, with each action making exactly one call through it.
        /// </summary>
        private readonly IIntegrationContract _integrationSystem;

        /// <summary>
        /// The contract comes from dependency injection and is stored without a null check.
        /// </summary>
        public IntegrationController(IIntegrationContract integrationSystem)
        {
            _integrationSystem = integrationSystem;
        }

        #region Integration
        /// <summary>
        /// Добавляет атрибут в определение передачи
        /// </summary>
        [TestCoverage]
        [HttpPost("add-attr-determination")]
        public int AddAttrDetermination(AddAttrDeterminationInputDto item)
        {
            // The attribute and the document are named by numeric ids, and the contract's integer
            // result is returned unchanged as the response body.
            return _integrationSystem.AddAttrDetermination(item.RelationTypeAttributeId, item.DocumentId);
        }

        /// <summary>
        /// Добавляет атрибут в определение передачи (по названиям)
        /// </summary>
        [TestCoverage]
        [HttpPost("add-attr-determination-names")]
        public int AddAttrDeterminationNames(AddAttrDeterminationNamesInputDto item)
        {
            // This is the name-based counterpart of AddAttrDetermination: the three strings go to
            // the contract's _Names method, so resolving the names, or failing to, happens there
            // and not here.
            return _integrationSystem.AddAttrDetermination_Names(item.TypeName, item.AttributeName, item.DocumentName);
        }

        /// <summary>
        /// Удаляет связь из определения передачи
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-link-determination")]
        public int DelLinkDetermination(DelLinkDeterminationInputDto item)
        {
            // Although this is a DELETE, the DTO is read from the JSON body under the
            // [ApiController] inference for complex types, as on every DELETE route in this
            // controller, so clients must send a body rather than query parameters.
            return _integrationSystem.DelLinkDetermination(item.RelationLinkTypesId, item.DocumentId);
        }

        /// <summary>
        /// Добавляет связь в определение передачи
        /// </summary>
        [TestCoverage]
        [HttpPost("add-link-determination")]
        public int AddLinkDetermination(AddLinkDeterminationInputDto item)
        {
            // This takes the same pair of ids, RelationLinkTypesId and DocumentId, as
            // DelLinkDetermination above.
            return _integrationSystem.AddLinkDetermination(item.RelationLinkTypesId, item.DocumentId);
        }

        /// <summary>
        /// Добавляет связь в определение передачи (по названиям)
        /// </summary>
        [TestCoverage]
        [HttpPost("add-link-determination-names")]
        public int AddLinkDeterminationNames(AddLinkDeterminationNamesInputDto item)
        {
            // The link is described by parent type, child type and link name plus the document
            // name. The contract takes them positionally, so their order here must match its
            // signature.
            return _integrationSystem.AddLinkDetermination_Names(item.ParentTypeName, item.ChildTypeName, item.LinkName, item.DocumentName);
        }

        /// <summary>
        /// Удаляет атрибут из определения передачи
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-attr-determination")]
        public int DelAttrDetermination(DelAttrDeterminationInputDto item)
        {
            return _integrationSystem.DelAttrDetermination(item.RelationTypeAttributeId, item.DocumentId);
        }

        /// <summary>
        /// Выводит атрибуты документа
        /// </summary>
        [TestCoverage]
        [HttpGet("get-doc-deter-attrs")]
        public IEnumerable<GetDocDeterAttrsOutputDto> GetDocDeterAttrs(int documentId)
        {
            var coll = _integrationSystem.GetDocDeterAttrs(documentId).ReadToEnumerable<GetDocDeterAttrsOutputDto>();
            // ReadToEnumerable maps the contract's result into GetDocDeterAttrsOutputDto items.
            // The sequence is returned without ToList and serialized as the JSON array response.
            return coll;
        }

        /// <summary>
        /// Выводит связи документа
        /// </summary>
        [TestCoverage]
        [HttpGet("get-doc-deter-links")]
        public IEnumerable<GetDocDeterLinksOutputDto> GetDocDeterLinks(int documentId)
        {
            // This is the link counterpart of GetDocDeterAttrs and follows the same read-and-map
            // pattern.
            var coll = _integrationSystem.GetDocDeterLinks(documentId).ReadToEnumerable<GetDocDeterLinksOutputDto>();
            return coll;
        }

        /// <summary>
        /// Возвращает коллекцию прокси
        /// </summary>
        [TestCoverage]
        [HttpGet("get-proxies")]
        public IEnumerable<GetProxiesOutputDto> GetProxies()
        {
            // There is no filter, so the response lists whatever proxies the contract returns.
            var coll = _integrationSystem.GetProxies().ReadToEnumerable<GetProxiesOutputDto>();
            return coll;
        }

        /// <summary>
        /// Возвращает коллекцию транслятаров прокси
        /// </summary>
        [TestCoverage]
        [HttpGet("get-proxy-translators")]
        public IEnumerable<GetProxyTranslatorsOutputDto> GetProxyTranslators(int proxyId)
        {
            var coll = _integrationSystem.GetProxyTranslators(proxyId).ReadToEnumerable<GetProxyTranslatorsOutputDto>();
            return coll;
        }

        /// <summary>
        /// Возвращает коллекцию правил прокси для варианта использования
        /// </summary>
        [TestCoverage]
        [HttpGet("get-proxy-use-case-rules")]
        public IEnumerable<GetProxyUseCaseRulesOutputDto> GetProxyUseCaseRules(int proxyUseCaseId)
        {
            var coll = _integrationSystem.GetProxyUseCaseRules(proxyUseCaseId).ReadToEnumerable<GetProxyUseCaseRulesOutputDto>();
            return coll;
        }

        /// <summary>
        /// Возвращает коллекцию вариантов использования прокси
        /// </summary>
        [TestCoverage]
        [HttpGet("get-use-case")]
        public IEnumerable<GetUseCaseOutputDto> GetUseCase(int? proxyId, int? documentId, int? parentId)
        {
            // All three filters are nullable query parameters. An omitted one arrives as null and
            // is forwarded as null, so how nulls narrow the result is decided by the contract.
            var coll = _integrationSystem.GetUseCase(proxyId, documentId, parentId).ReadToEnumerable<GetUseCaseOutputDto>();
            return coll;
        }

        /// <summary>
        /// Возвращает коллекцию вариантов использования прокси по рассширениям
        /// </summary>
        [TestCoverage]
        [HttpGet("get-use-case-by-ext")]
        public IEnumerable<GetUseCaseByExtOutputDto> GetUseCaseByExt(string extensionsList)
        {
            // extensionsList is passed on as one raw string, the same form AddUseCase and
            // UpdateUseCase send; any splitting of the list is left to the contract.
            var coll = _integrationSystem.GetUseCaseByExt(extensionsList).ReadToEnumerable<GetUseCaseByExtOutputDto>();
            return coll;
        }

        /// <summary>
        /// Возвращает коллекцию параметров вариантов использования прокси
        /// </summary>
        [TestCoverage]
        [HttpGet("get-use-case-info")]
        public IEnumerable<GetUseCaseInfoOutputDto> GetUseCaseInfo(int proxyUseCaseId)
        {
            var coll = _integrationSystem.GetUseCaseInfo(proxyUseCaseId).ReadToEnumerable<GetUseCaseInfoOutputDto>();
            return coll;
        }

        /// <summary>
        /// Создаёт новый прокси.
        /// </summary>
        [TestCoverage]
        [HttpPost("new-proxy")]
        public int NewProxy(NewProxyInputDto item)
        {
            // ConditionGroupId links the proxy to a condition group, the same kind of id the
            // cond-group routes below take. Nothing here checks that the group exists.
            return _integrationSystem.NewProxy(item.ProxyName, item.ModuleName, item.ConditionGroupId, item.Content);
        }

        /// <summary>
        /// Создаёт новый транслятор.
        /// </summary>
        [TestCoverage]
        [HttpPost("new-translator")]
        public int NewTranslator(NewTranslatorInputDto item)
        {
            // The translator is attached to ProxyId. DirectionType, LanguageType and RunningCode
            // are forwarded exactly as received, and UpdateTranslator takes the same fields keyed
            // by Id instead.
            return _integrationSystem.NewTranslator(item.ProxyId, item.TranslatorName, item.Description, item.DirectionType, item.LanguageType, item.RunningCode);
        }

        /// <summary>
        /// Устанавливает правила для варианта использования прокси.
        /// </summary>
        [TestCoverage]
        [HttpPost("set-proxy-use-case-rule")]
        public void SetProxyUseCaseRule(SetProxyUseCaseRuleInputDto item)
        {
            // The eight DTO fields map positionally to the contract: first the command type, then
            // an action and a need-request flag for each of Attributes, Structure and AltView. The
            // action returns void, so the caller gets an empty 200 and no value to confirm the
            // write.
            _integrationSystem.SetProxyUseCaseRule(item.ProxyUseCaseId, item.CommandType, item.ActionWhenGettingAttributes, item.NeedRequestForGettingAttributes, item.ActionWhenGettingStructure, item.NeedRequestForGettingStructure, item.ActionWhenGettingAltView, item.NeedRequestForGettingAltView);
        }

        /// <summary>
        /// Обновляет параметры прокси.
        /// </summary>
        [TestCoverage]
        [HttpPut("update-proxy")]
        public int UpdateProxy(UpdateProxyInputDto item)
        {
            // This passes the same fields as NewProxy plus the proxy's Id.
            return _integrationSystem.UpdateProxy(item.Id, item.ProxyName, item.ModuleName, item.ConditionGroupId, item.Content);
        }

        /// <summary>
        /// Добавляет условие в группу.
        /// </summary>
        [TestCoverage]
        [HttpPost("add-condition")]
        public int AddCondition(AddConditionInputDto item)
        {
            // EntityType is cast to int because the contract takes the raw integer, so changing
            // the enum's underlying values changes what the contract receives.
            return _integrationSystem.AddCondition(item.ConditionGroupId, item.EntityId, (int)item.EntityType, item.ProxyEntityName);
        }

        /// <summary>
        /// Добавляет вариант использования.
        /// </summary>
        [TestCoverage]
        [HttpPost("add-use-case")]
        public int AddUseCase(AddUseCaseInputDto item)
        {
            // Every argument is positional, and ParentId, InputTranslatorId, OutputTranslatorId
            // and ConditionGroupId are all ids. If two of them share a type, swapping them would
            // still compile, so keep this order in step with the contract.
            return _integrationSystem.AddUseCase(item.ProxyId, item.DocumentId, item.ParentId, item.Description, item.InputTranslatorId, item.OutputTranslatorId, item.ExtensionsList, item.ConditionGroupId);
        }

        /// <summary>
        /// Удаляет прокси.
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-proxy")]
        public int DelProxy(DelProxyInputDto item)
        {
            return _integrationSystem.DelProxy(item.Id);
        }

        /// <summary>
        /// Удаляет транслятор.
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-translator")]
        public int DelTranslator(DelTranslatorInputDto item)
        {
            return _integrationSystem.DelTranslator(item.Id);
        }

        /// <summary>
        /// Выводит информацию о трансляторе.
        /// </summary>
        [TestCoverage]
        [HttpGet("get-translator-info")]
        public IEnumerable<GetTranslatorInfoOutputDto> GetTranslatorInfo(int translatorId)
        {
            var coll = _integrationSystem.GetTranslatorInfo(translatorId).ReadToEnumerable<GetTranslatorInfoOutputDto>();
            return coll;
        }

        /// <summary>
        /// Обновляет транслятор.
        /// </summary>
        [TestCoverage]
        [HttpPut("update-translator")]
        public int UpdateTranslator(UpdateTranslatorInputDto item)
        {
            return _integrationSystem.UpdateTranslator(item.Id, item.TranslatorName, item.Description, item.DirectionType, item.LanguageType, item.RunningCode);
        }

        /// <summary>
        /// Обновляет вариант использования.
        /// </summary>
        [TestCoverage]
        [HttpPut("update-use-case")]
        public int UpdateUseCase(UpdateUseCaseInputDto item)
        {
            // The argument list matches AddUseCase except that Id takes the place of ProxyId, so
            // this route never sends a proxy id.
            return _integrationSystem.UpdateUseCase(item.Id, item.DocumentId, item.ParentId, item.Description, item.InputTranslatorId, item.OutputTranslatorId, item.ExtensionsList, item.ConditionGroupId);
        }

        /// <summary>
        /// Удаляет вариант использования.
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-use-case")]
        public int DelUseCase(DelUseCaseInputDto item)
        {
            return _integrationSystem.DelUseCase(item.Id);
        }

        /// <summary>
        /// Выводит группу условий.
        /// </summary>
        [TestCoverage]
        [HttpGet("get-cond-group")]
        public IEnumerable<GetCondGroupOutputDto> GetCondGroup(int conditionGroupId)
        {
            var coll = _integrationSystem.GetCondGroup(conditionGroupId).ReadToEnumerable<GetCondGroupOutputDto>();
            return coll;
        }

        /// <summary>
        /// Создаёт новую группу условия.
        /// </summary>
        [TestCoverage]
        [HttpPost("new-cond-group")]
        public int NewCondGroup()
        {
            // No input is needed, and the contract's integer result is returned as the body.
            return _integrationSystem.NewCondGroup();
        }

        /// <summary>
        /// Очищает условия из группы.
        /// </summary>
        [TestCoverage]
        [HttpPut("clear-cond-group")]
        public int ClearCondGroup(ClearCondGroupInputDto item)
        {
            // This is a PUT rather than a DELETE and addresses the group by ConditionGroupId. It
            // clears the conditions inside the group, whereas DelCondGroup below removes the group
            // by Id.
            return _integrationSystem.ClearCondGroup(item.ConditionGroupId);
        }

        /// <summary>
        /// Удаляет группу условий.
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-cond-group")]
        public int DelCondGroup(DelCondGroupInputDto item)
        {
            return _integrationSystem.DelCondGroup(item.Id);
        }

        /// <summary>
        /// Удаляет условие из группы.
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-condition")]
        public int DelCondition(DelConditionInputDto item)
        {
            // A condition is identified by group, entity id and entity type, using the same int
            // cast as AddCondition. ProxyEntityName is not sent when removing a condition.
            return _integrationSystem.DelCondition(item.ConditionGroupId, item.EntityId, (int)item.EntityType);
        }

        /// <summary>
        /// Добавляет возможность прокси.
        /// </summary>
        [TestCoverage]
        [HttpPost("set-proxy-ability")]
        public void SetProxyAbility(SetProxyAbilityInputDto item)
        {
            // All three ability flags are set in one call. Like SetProxyUseCaseRule, this returns
            // void, so a 200 only means no exception was thrown.
            _integrationSystem.SetProxyAbility(item.ProxyId, item.CanCreateFiles, item.CanOpenFiles, item.CanReadFiles);
        }
        #endregion Integration
    }
}
