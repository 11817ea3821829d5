/*
 * Exposes the integration configuration as versioned HTTP endpoints under
 * api/v{version}/Integration, accepting API versions 1.0 through 5.0 alike. Every action is a thin
 * pass-through: it unpacks a request DTO or query parameters, calls the matching method on the
 * injected IIntegrationContract, and either casts the result to int or reads it into a sequence of
 * output DTOs with ReadToEnumerable. Proxies, translators, use cases, condition groups and
 * document determinations are tied together only by ids the caller supplies. The controller keeps
 * no state besides the contract and does no validation or existence checks of its own.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.Integration;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Integration
{
    /// <summary>
    /// Прокси системы CAPP + ОИР
    /// </summary>
    [Tags("Integration")]
    [Route("api/v{version:apiVersion}/Integration")]
    [ApiVersion("1.0")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class IntegrationControllerV1 : ApiController
    {
        /// <summary>
        /// The only dependency the actions use, so every endpoint's behaviour is decided by the
        /// contract implementation registered for this interface.
        /// </summary>
        private readonly IIntegrationContract _integrationSystem;

        /// <summary>
        /// Supplied by dependency injection; the constructor stores it without a null check.
        /// </summary>
        public IntegrationControllerV1(IIntegrationContract integrationSystem) => _integrationSystem = integrationSystem;

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-attr-determination")]
        public int AddAttrDetermination(AddAttrDeterminationInputDto item)
        {
            // Id-based form: the relation type attribute and the document are both given by id,
            // and the contract's result is cast to int before it is returned.
            return (int)_integrationSystem.AddAttrDetermination(item.RelationTypeAttributeId, item.DocumentId);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-attr-determination-names")]
        public int AddAttrDeterminationNames(AddAttrDeterminationNamesInputDto item)
        {
            // Name-based twin of AddAttrDetermination: type, attribute and document names are
            // passed in that order, and turning names into records is left to the contract.
            return (int)_integrationSystem.AddAttrDetermination_Names(item.TypeName, item.AttributeName, item.DocumentName);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-link-determination")]
        public int DelLinkDetermination(DelLinkDeterminationInputDto item)
        {
            // Takes the same pair of ids, link types id then document id, that
            // AddLinkDetermination takes.
            return (int)_integrationSystem.DelLinkDetermination(item.RelationLinkTypesId, item.DocumentId);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-link-determination")]
        public int AddLinkDetermination(AddLinkDeterminationInputDto item)
        {
            return (int)_integrationSystem.AddLinkDetermination(item.RelationLinkTypesId, item.DocumentId);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-link-determination-names")]
        public int AddLinkDeterminationNames(AddLinkDeterminationNamesInputDto item)
        {
            // Argument order matters because the contract takes these positionally: parent type
            // name, child type name, link name, document name.
            return (int)_integrationSystem.AddLinkDetermination_Names(item.ParentTypeName, item.ChildTypeName, item.LinkName, item.DocumentName);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-attr-determination")]
        public int DelAttrDetermination(DelAttrDeterminationInputDto item)
        {
            // Mirror of AddAttrDetermination, with the same two ids in the same order.
            return (int)_integrationSystem.DelAttrDetermination(item.RelationTypeAttributeId, item.DocumentId);
        }

        /// <returns>IEnumerable&lt;GetDocDeterAttrsOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-doc-deter-attrs")]
        public IEnumerable<GetDocDeterAttrsOutputDto> GetDocDeterAttrs(int documentId)
        {
            // The document id arrives as a query parameter; the contract's rows are read into
            // GetDocDeterAttrsOutputDto items.
            return _integrationSystem.GetDocDeterAttrs(documentId).ReadToEnumerable<GetDocDeterAttrsOutputDto>();
        }

        /// <returns>IEnumerable&lt;GetDocDeterLinksOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-doc-deter-links")]
        public IEnumerable<GetDocDeterLinksOutputDto> GetDocDeterLinks(int documentId)
        {
            // Same shape as GetDocDeterAttrs, but for link determinations of the document.
            return _integrationSystem.GetDocDeterLinks(documentId).ReadToEnumerable<GetDocDeterLinksOutputDto>();
        }

        /// <summary>
        /// Получить список прокси
        /// </summary>
        /// <returns>IEnumerable&lt;GetProxiesOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-proxies")]
        public IEnumerable<GetProxiesOutputDto> GetProxies()
        {
            // Takes no filter, so the result holds whatever the contract returns for all proxies.
            return _integrationSystem.GetProxies().ReadToEnumerable<GetProxiesOutputDto>();
        }

        /// <returns>IEnumerable&lt;GetProxyTranslatorsOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-proxy-translators")]
        public IEnumerable<GetProxyTranslatorsOutputDto> GetProxyTranslators(int proxyId)
        {
            // Translators are looked up by the owning proxy's id, the same ProxyId that
            // NewTranslator receives.
            return _integrationSystem.GetProxyTranslators(proxyId).ReadToEnumerable<GetProxyTranslatorsOutputDto>();
        }

        /// <returns>IEnumerable&lt;GetProxyUseCaseRulesOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-proxy-use-case-rules")]
        public IEnumerable<GetProxyUseCaseRulesOutputDto> GetProxyUseCaseRules(int proxyUseCaseId)
        {
            // Reads the rules stored by SetProxyUseCaseRule for one use case id.
            return _integrationSystem.GetProxyUseCaseRules(proxyUseCaseId).ReadToEnumerable<GetProxyUseCaseRulesOutputDto>();
        }

        /// <returns>IEnumerable&lt;GetUseCaseOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-use-case")]
        public IEnumerable<GetUseCaseOutputDto> GetUseCase(int? proxyId, int? documentId, int? parentId)
        {
            // All three filters are nullable query parameters; any omitted one reaches the
            // contract as null, and how a null narrows the search is decided there.
            return _integrationSystem.GetUseCase(proxyId, documentId, parentId).ReadToEnumerable<GetUseCaseOutputDto>();
        }

        /// <returns>IEnumerable&lt;GetUseCaseByExtOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-use-case-by-ext")]
        public IEnumerable<GetUseCaseByExtOutputDto> GetUseCaseByExt(string extensionsList)
        {
            // The extension list is one string passed through unchanged; no splitting or
            // normalising happens here.
            return _integrationSystem.GetUseCaseByExt(extensionsList).ReadToEnumerable<GetUseCaseByExtOutputDto>();
        }

        /// <returns>IEnumerable&lt;GetUseCaseInfoOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-use-case-info")]
        public IEnumerable<GetUseCaseInfoOutputDto> GetUseCaseInfo(int proxyUseCaseId)
        {
            return _integrationSystem.GetUseCaseInfo(proxyUseCaseId).ReadToEnumerable<GetUseCaseInfoOutputDto>();
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("new-proxy")]
        public int NewProxy(NewProxyInputDto item)
        {
            // ConditionGroupId links the proxy to a condition group; nothing here checks that the
            // group exists before the call.
            return (int)_integrationSystem.NewProxy(item.ProxyName, item.ModuleName, item.ConditionGroupId, item.Content);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("new-translator")]
        public int NewTranslator(NewTranslatorInputDto item)
        {
            // DirectionType and LanguageType are cast to int, so the contract receives their
            // numeric values rather than names.
            return (int)_integrationSystem.NewTranslator(item.ProxyId, item.TranslatorName, item.Description, (int)item.DirectionType, (int)item.LanguageType, item.RunningCode);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("set-proxy-use-case-rule")]
        public void SetProxyUseCaseRule(SetProxyUseCaseRuleInputDto item)
        {
            // Eight positional arguments: the command type, then one action and one need-request
            // flag each for attributes, structure and alternative view. The three action values
            // are cast to int; swapping a pair breaks the mapping silently because all flags are
            // booleans of the same kind.
            _integrationSystem.SetProxyUseCaseRule(item.ProxyUseCaseId, (int)item.CommandType, (int)item.ActionWhenGettingAttributes, item.NeedRequestForGettingAttributes, (int)item.ActionWhenGettingStructure, item.NeedRequestForGettingStructure, (int)item.ActionWhenGettingAltView, item.NeedRequestForGettingAltView);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPut("update-proxy")]
        public int UpdateProxy(UpdateProxyInputDto item)
        {
            // Takes NewProxy's fields plus the proxy Id, in the same order after the Id.
            return (int)_integrationSystem.UpdateProxy(item.Id, item.ProxyName, item.ModuleName, item.ConditionGroupId, item.Content);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-condition")]
        public int AddCondition(AddConditionInputDto item)
        {
            // The condition is keyed by group, entity id and entity type; DelCondition takes the
            // same three values, with EntityType likewise cast to int.
            return (int)_integrationSystem.AddCondition(item.ConditionGroupId, item.EntityId, (int)item.EntityType, item.ProxyEntityName);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("add-use-case")]
        public int AddUseCase(AddUseCaseInputDto item)
        {
            // InputTranslatorId and OutputTranslatorId point at translators created by
            // NewTranslator, and ParentId at another use case; none of them is checked here.
            return (int)_integrationSystem.AddUseCase(item.ProxyId, item.DocumentId, item.ParentId, item.Description, item.InputTranslatorId, item.OutputTranslatorId, item.ExtensionsList, item.ConditionGroupId);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-proxy")]
        public int DelProxy(DelProxyInputDto item)
        {
            // Only the Id is forwarded; what happens to translators or use cases under the proxy
            // is up to the contract.
            return (int)_integrationSystem.DelProxy(item.Id);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-translator")]
        public int DelTranslator(DelTranslatorInputDto item)
        {
            return (int)_integrationSystem.DelTranslator(item.Id);
        }

        /// <returns>IEnumerable&lt;GetTranslatorInfoOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-translator-info")]
        public IEnumerable<GetTranslatorInfoOutputDto> GetTranslatorInfo(int translatorId)
        {
            // Reads one translator by id into GetTranslatorInfoOutputDto items, returned as a
            // sequence even for a single id.
            return _integrationSystem.GetTranslatorInfo(translatorId).ReadToEnumerable<GetTranslatorInfoOutputDto>();
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPut("update-translator")]
        public int UpdateTranslator(UpdateTranslatorInputDto item)
        {
            // Same fields as NewTranslator, but keyed by the translator Id instead of ProxyId,
            // with the same int casts.
            return (int)_integrationSystem.UpdateTranslator(item.Id, item.TranslatorName, item.Description, (int)item.DirectionType, (int)item.LanguageType, item.RunningCode);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPut("update-use-case")]
        public int UpdateUseCase(UpdateUseCaseInputDto item)
        {
            // Same fields as AddUseCase except ProxyId, which is replaced by the use case Id, so
            // the proxy cannot be changed through this call.
            return (int)_integrationSystem.UpdateUseCase(item.Id, item.DocumentId, item.ParentId, item.Description, item.InputTranslatorId, item.OutputTranslatorId, item.ExtensionsList, item.ConditionGroupId);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-use-case")]
        public int DelUseCase(DelUseCaseInputDto item)
        {
            // Removes a use case by id only.
            return (int)_integrationSystem.DelUseCase(item.Id);
        }

        /// <returns>IEnumerable&lt;GetCondGroupOutputDto&gt;</returns>
        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("get-cond-group")]
        public IEnumerable<GetCondGroupOutputDto> GetCondGroup(int conditionGroupId)
        {
            // Reads the conditions of one group, as added by AddCondition.
            return _integrationSystem.GetCondGroup(conditionGroupId).ReadToEnumerable<GetCondGroupOutputDto>();
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("new-cond-group")]
        public int NewCondGroup()
        {
            // Takes no input; whatever the contract returns is cast to int and sent back.
            return (int)_integrationSystem.NewCondGroup();
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPut("clear-cond-group")]
        public int ClearCondGroup(ClearCondGroupInputDto item)
        {
            // Bound to PUT rather than DELETE: it passes only the group id, leaving the group
            // itself to DelCondGroup.
            return (int)_integrationSystem.ClearCondGroup(item.ConditionGroupId);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-cond-group")]
        public int DelCondGroup(DelCondGroupInputDto item)
        {
            // Deletes the group by its Id.
            return (int)_integrationSystem.DelCondGroup(item.Id);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpDelete("del-condition")]
        public int DelCondition(DelConditionInputDto item)
        {
            // Removes the condition matching group id, entity id and numeric entity type.
            return (int)_integrationSystem.DelCondition(item.ConditionGroupId, item.EntityId, (int)item.EntityType);
        }

        [Attributes.TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("set-proxy-ability")]
        public void SetProxyAbility(SetProxyAbilityInputDto item)
        {
            // The three file abilities are passed as given, so every call sets all of them at
            // once.
            _integrationSystem.SetProxyAbility(item.ProxyId, item.CanCreateFiles, item.CanOpenFiles, item.CanReadFiles);
        }
    }
}
