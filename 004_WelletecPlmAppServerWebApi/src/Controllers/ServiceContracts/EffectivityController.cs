/*
 * Exposes the operations of IEffectivityContract as HTTP endpoints under api/Effectivity for API
 * version 1.0. Each action takes no input, query-string scalars, or a single body DTO, and
 * forwards the values to the one injected contract. Most actions answer in one of three ways: the
 * contract result run through ReadToEnumerable into an output DTO sequence, a raw int from the
 * contract, or an empty 200 OK. The injected contract is the only state the actions share. The
 * controller keeps no data between requests and enforces no order of calls, so any sequencing
 * between rules, components, fixed contexts and links is left to the contract. Four actions
 * convert QuickParamValues items with ConvertToQuickParamValue before forwarding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Effectivity;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Effectivity
{
    /// <summary>
    /// Each action's template is appended to this prefix, so GetStructures answers GET
    /// api/Effectivity/get-structures. Because of ApiController, complex parameters such as the
    /// InputDto types are read from the request body, including on HttpDelete actions. Simple
    /// parameters such as int and string are read from the query string, and a model-state failure
    /// returns 400 before the action body runs. ApiVersion ties every route here to version 1.0
    /// through Asp.Versioning.
    /// </summary>
    [Route("api/Effectivity")]
    [ApiController]
    [ApiVersion("1.0")]
    public class EffectivityControllerV1 : ApiController
    {
        /// <summary>
        /// This is the only field, so it is the only path from these endpoints to effectivity data.
        /// It is protected and readonly, so it is assigned once in the constructor, and a derived
        /// controller uses the same instance.
        /// </summary>
        protected readonly IEffectivityContract _effectivitySystem;

        /// <summary>
        /// The contract comes from constructor injection, so it must be registered in the service
        /// container. No null check is made here, so a null contract would surface only as a
        /// NullReferenceException on the first action call.
        /// </summary>
        public EffectivityControllerV1(IEffectivityContract effectivityContract)
        {
            this._effectivitySystem = effectivityContract;
        }

        /// <summary>
        /// Возвращает коллекцию структур эффективностей
        /// </summary>
        [HttpGet("get-structures")]
        public IEnumerable<GetStructuresOutputDto> GetStructures()
        {
            // The whole contract result is handed to ReadToEnumerable with the output DTO type as
            // the type argument. No filtering or paging happens here, and the sequence is written
            // out by the configured output formatter.
            return _effectivitySystem.GetStructures().ReadToEnumerable<GetStructuresOutputDto>();
        }

        /// <summary>
        /// Возвращает коллекцию эффективностей
        /// </summary>
        [HttpGet("get-effs")]
        public IEnumerable<GetEffsOutputDto> GetEffs()
        {
            // This follows the same parameterless read pattern as GetStructures, differing only in
            // the contract call and the DTO type.
            return _effectivitySystem.GetEffs().ReadToEnumerable<GetEffsOutputDto>();
        }

        /// <summary>
        /// Возвращает коллекцию атрибутов эффективностей по типу
        /// </summary>
        [HttpGet("get-eff-type-attributes")]
        public IEnumerable<GetEffTypeAttributesOutputDto> GetEffTypeAttributes(int effTypeId)
        {
            // effTypeId is bound from the query string, as in ?effTypeId=3. Because int is a
            // non-nullable value type, a request that omits it binds 0, and 0 is passed on
            // unchecked.
            return _effectivitySystem.GetEffTypeAttributes(effTypeId).ReadToEnumerable<GetEffTypeAttributesOutputDto>();
        }

        /// <summary>
        /// Возвращает структуры разрешенные для версии
        /// </summary>
        [HttpGet("get-version-structures")]
        public IEnumerable<GetVersionStructuresOutputDto> GetVersionStructures(int versionId)
        {
            // versionId is bound from the query string in the same way, and a missing value is
            // forwarded as 0.
            return _effectivitySystem.GetVersionStructures(versionId).ReadToEnumerable<GetVersionStructuresOutputDto>();
        }

        /// <summary>
        /// Возвращает запись из Version_Structure с указанным структурами
        /// </summary>
        [HttpGet("get-version-structure")]
        public IEnumerable<GetVersionStructureOutputDto> GetVersionStructure(int versionId, int structureTypeId)
        {
            // Both ids come from the query, as in ?versionId=10&structureTypeId=2, and they are
            // forwarded in that order. The result is still a sequence even though a single record
            // is requested, so callers must handle zero or several items.
            return _effectivitySystem.GetVersionStructure(versionId, structureTypeId).ReadToEnumerable<GetVersionStructureOutputDto>();
        }

        /// <summary>
        /// Добавить эту версию к указанной эффективности
        /// </summary>
        [HttpPost("add-version-eff")]
        public int AddVersionEff(AddVersionEffInputDto args)
        {
            // This action passes an effectivity type id (EffTypeId), whereas AddVersionToEff
            // passes an effectivity id (EffId). The contract's int is written as the 200 response
            // body.
            return _effectivitySystem.AddVersionEff(args.VersionId, args.EffTypeId);
        }

        /// <summary>
        /// Привязать версию к эффективности
        /// </summary>
        [HttpPost("add-version-to-eff")]
        public int AddVersionToEff(AddVersionToEffInputDto args)
        {
            // This is the EffId counterpart of AddVersionEff, and the VersionId and EffId pair
            // here is the same one DelVersionEff takes.
            return _effectivitySystem.AddVersionToEff(args.VersionId, args.EffId);
        }

        /// <summary>
        /// Удалить эту версию из указанной эффективности
        /// </summary>
        [HttpDelete("del-version-eff")]
        public IActionResult DelVersionEff(DelVersionEffInputDto args)
        {
            // Ok() runs only after the contract call returns, giving 200 with no body. An
            // exception from the contract skips it and goes to the pipeline instead.
            _effectivitySystem.DelVersionEff(args.VersionId, args.EffId);
            return Ok();
        }

        /// <summary>
        /// Возвращает эффективности для текущей версии
        /// </summary>
        [HttpGet("get-version-eff")]
        public IEnumerable<GetVersionEffOutputDto> GetVersionEff(int versionId)
        {
            // This lookup goes from a version to its effectivities, the reverse direction of
            // GetEffVersions.
            return _effectivitySystem.GetVersionEff(versionId).ReadToEnumerable<GetVersionEffOutputDto>();
        }

        /// <summary>
        /// Возвращает версии выбранной эффективности
        /// </summary>
        [HttpGet("get-eff-versions")]
        public IEnumerable<GetEffVersionsOutputDto> GetEffVersions(int effId)
        {
            // effId is read from the query, and the lookup goes from an effectivity to its
            // versions.
            return _effectivitySystem.GetEffVersions(effId).ReadToEnumerable<GetEffVersionsOutputDto>();
        }

        /// <summary>
        /// Объявить новое правило эффективности
        /// </summary>
        [HttpPost("new-eff-rule")]
        public int NewEffRule(NewEffRuleInputDto args)
        {
            // The rule starts with the SingleVersion flag taken from the request, and the flag can
            // be changed later through SetEffRuleSingleVersion. The contract's int is returned as
            // the response body.
            return _effectivitySystem.NewEffRule(args.Name, args.SingleVersion);
        }

        /// <summary>
        /// Изменить имя правила эффективности
        /// </summary>
        [HttpPost("rename-eff-rule")]
        public IActionResult RenameEffRule(RenameEffRuleInputDto args)
        {
            // Renaming uses POST rather than PUT. Only the Id and the new Name reach the contract.
            _effectivitySystem.RenameEffRule(args.Id, args.Name);
            return Ok();
        }

        /// <summary>
        /// Установить флаг разрешать только одну версию
        /// </summary>
        [HttpPost("set-eff-rule-single-version")]
        public IActionResult SetEffRuleSingleVersion(SetEffRuleSingleVersionInputDto args)
        {
            // This overwrites the flag that NewEffRule set at creation, for the rule given by Id.
            _effectivitySystem.SetEffRuleSingleVersion(args.Id, args.SingleVersion);
            return Ok();
        }

        /// <summary>
        /// Сделать правило общим
        /// </summary>
        [HttpPost("make-eff-rule-common")]
        public IActionResult MakeEffRuleCommon(MakeEffRuleCommonInputDto args)
        {
            // MakeEffRuleCommon and MakeEffRuleOwn form a pair that each take only the rule Id. No
            // flag value is sent, because the action chosen decides the direction.
            _effectivitySystem.MakeEffRuleCommon(args.Id);
            return Ok();
        }

        /// <summary>
        /// Сделать правило необщим
        /// </summary>
        [HttpPost("make-eff-rule-own")]
        public IActionResult MakeEffRuleOwn(MakeEffRuleOwnInputDto args)
        {
            // This is the opposite direction of MakeEffRuleCommon, with the same single-Id input.
            _effectivitySystem.MakeEffRuleOwn(args.Id);
            return Ok();
        }

        /// <summary>
        /// Удалить правило эффективности
        /// </summary>
        [HttpDelete("del-eff-rule")]
        public IActionResult DelEffRule(DelEffRuleInputDto args)
        {
            // The rule is identified by Id from the DELETE request body, and only a 200 with no
            // body is returned.
            _effectivitySystem.DelEffRule(args.Id);
            return Ok();
        }

        /// <summary>
        /// Вернуть коллекцию правил эффективностей
        /// </summary>
        [HttpGet("get-eff-rules")]
        public IEnumerable<GetEffRulesOutputDto> GetEffRules()
        {
            // All rules are returned at once, with no input parameters.
            return _effectivitySystem.GetEffRules().ReadToEnumerable<GetEffRulesOutputDto>();
        }

        /// <summary>
        /// Добавить компонент в правило
        /// </summary>
        [HttpPost("add-rule-component")]
        public int AddRuleComponent(AddRuleComponentInputDto args)
        {
            // Only the RuleId is sent when a component is created. The set-rule-component-*
            // actions below each take a RuleComponentId rather than a rule id, and the contract's
            // int is returned as the body.
            return _effectivitySystem.AddRuleComponent(args.RuleId);
        }

        /// <summary>
        /// Установить позицию компонента
        /// </summary>
        [HttpPost("set-rule-component-position")]
        public int SetRuleComponentPosition(SetRuleComponentPositionInputDto args)
        {
            // Unlike the other component setters, this one returns the contract's int to the
            // caller instead of an empty 200.
            return _effectivitySystem.SetRuleComponentPosition(args.RuleComponentId, args.Position);
        }

        /// <summary>
        /// Установить флаг точной структуры компонента
        /// </summary>
        [HttpPost("set-rule-component-exact-structure")]
        public IActionResult SetRuleComponentExactStructure(SetRuleComponentExactStructureInputDto args)
        {
            // This forwards the ExactStructure value unchanged for one RuleComponentId.
            _effectivitySystem.SetRuleComponentExactStructure(args.RuleComponentId, args.ExactStructure);
            return Ok();
        }

        /// <summary>
        /// Установить область компонента
        /// </summary>
        [HttpPost("set-rule-component-scope")]
        public IActionResult SetRuleComponentScope(SetRuleComponentScopeInputDto args)
        {
            // Types is forwarded exactly as it arrived in the body, with no conversion or
            // validation here.
            _effectivitySystem.SetRuleComponentScope(args.RuleComponentId, args.Types);
            return Ok();
        }

        /// <summary>
        ///  Установить флаг "По типу документа"
        /// </summary>
        [HttpPost("set-rule-component-type-doc-scope")]
        public IActionResult SetRuleComponentTypeDocScope(SetRuleComponentTypeDocScopeInputDto args)
        {
            // TypeDocScope is forwarded for one RuleComponentId, next to the Types-based scope set
            // by SetRuleComponentScope.
            _effectivitySystem.SetRuleComponentTypeDocScope(args.RuleComponentId, args.TypeDocScope);
            return Ok();
        }

        /// <summary>
        /// Удалить компонент из правила
        /// </summary>
        [HttpDelete("del-rule-component")]
        public IActionResult DelRuleComponent(DelRuleComponentInputDto args)
        {
            // Removal is keyed only by RuleComponentId.
            _effectivitySystem.DelRuleComponent(args.RuleComponentId);
            return Ok();
        }

        /// <summary>
        ///  Вернуть коллекцию компонентов версии правила
        /// </summary>
        [HttpGet("get-rule-components")]
        public IEnumerable<GetRuleComponentsOutputDto> GetRuleComponents(int ruleId)
        {
            // ruleId is taken from the query string, and the components are returned as
            // GetRuleComponentsOutputDto items.
            return _effectivitySystem.GetRuleComponents(ruleId).ReadToEnumerable<GetRuleComponentsOutputDto>();
        }

        /// <summary>
        /// Вернуть коллекцию областей компонент правила
        /// </summary>
        [HttpGet("get-rule-component-scope")]
        public IEnumerable<GetRuleComponentScopeOutputDto> GetRuleComponentScope(int ruleComponentId)
        {
            // This reads back, per ruleComponentId, what SetRuleComponentScope and
            // SetRuleComponentTypeDocScope write.
            return _effectivitySystem.GetRuleComponentScope(ruleComponentId).ReadToEnumerable<GetRuleComponentScopeOutputDto>();
        }

        /// <summary>
        ///  Установить значение параметров компонента правила
        /// </summary>
        [IgnoreApiExceptVersionTo("1.0")]
        [HttpPost("set-rule-component-param-value")]
        [Obsolete("Используй SetRuleComponentParam")]
        public IActionResult SetRuleComponentParamValue(SetRuleComponentParamValueInputDto args)
        {
            // The Obsolete attribute only produces compiler warnings at C# call sites, so the
            // route stays mapped for HTTP clients. Unlike SetRuleComponentParam, this passes
            // IsQuickChange as the last argument where the newer action passes IsAnyValue followed
            // by IsNoValue.
            _effectivitySystem.SetRuleComponentParamValue(args.RuleComponentId, args.ParamType, args.ParamName,
                args.ParamValue, args.IsAnyValue, args.IsQuickChange);
            return Ok();
        }

        /// <summary>
        ///  Удалить значение параметров компонента правила
        /// </summary>
        [HttpDelete("del-rule-component-param-value")]
        public IActionResult DelRuleComponentParamValue(DelRuleComponentParamValueInputDto args)
        {
            // The key is the same triple the setters use (RuleComponentId, ParamType, ParamName),
            // so the same three values must be supplied to remove a value.
            _effectivitySystem.DelRuleComponentParamValue(args.RuleComponentId, args.ParamType, args.ParamName);
            return Ok();
        }

        /// <summary>
        /// Вернуть значения параметров компонента правила
        /// </summary>
        [HttpGet("get-rule-component-params")]
        public IEnumerable<GetRuleComponentParamsOutputDto> GetRuleComponentParams(int ruleComponentId)
        {
            // This returns the parameter values stored for one rule component, keyed by
            // ruleComponentId from the query.
            return _effectivitySystem.GetRuleComponentParams(ruleComponentId).ReadToEnumerable<GetRuleComponentParamsOutputDto>();
        }

        /// <summary>
        /// Возвращает коллекцию типов и атрибутов эффективностей
        /// </summary>
        [HttpGet("get-all-eff-types-attributes")]
        public IEnumerable<GetAllEffTypesAttributesOutputDto> GetAllEffTypesAttributes()
        {
            // Types and attributes come back together in one sequence, whereas
            // GetEffTypeAttributes filters by a single effTypeId.
            return _effectivitySystem.GetAllEffTypesAttributes().ReadToEnumerable<GetAllEffTypesAttributesOutputDto>();
        }

        /// <summary>
        /// Возвращает атрибуты вхождения
        /// </summary>
        [HttpGet("get-occurrence-attr-values")]
        public IEnumerable<GetOccurrenceAttrValuesOutputDto> GetOccurrenceAttrValues(int occurrenceId)
        {
            // occurrenceId is read from the query, and the values are mapped to
            // GetOccurrenceAttrValuesOutputDto.
            return _effectivitySystem.GetOccurrenceAttrValues(occurrenceId).ReadToEnumerable<GetOccurrenceAttrValuesOutputDto>();
        }

        /// <summary>
        /// Возвращает картинку атрибута вхождения
        /// </summary>
        [HttpGet("get-occurrence-image-attr-value")]
        public IEnumerable<GetOccurrenceImageAttrValueOutputDto> GetOccurrenceImageAttrValue(int occurrenceId, string attrName)
        {
            // Both occurrenceId and attrName come from the query string, and attrName is forwarded
            // as given.
            return _effectivitySystem.GetOccurrenceImageAttrValue(occurrenceId, attrName).ReadToEnumerable<GetOccurrenceImageAttrValueOutputDto>();
        }

        /// <summary>
        /// Установить значение атрибута эффективности версии
        /// </summary>
        [HttpPost("set-version-eff-attr-value")]
        public IActionResult SetVersionEffAttrValue(SetVersionEffAttrValueInputDto args)
        {
            // The value is keyed by VersionEffId plus AttrName, and the AttrValue is passed
            // through unconverted.
            _effectivitySystem.SetVersionEffAttrValue(args.VersionEffId, args.AttrName, args.AttrValue);
            return Ok();
        }

        /// <summary>
        /// Удалить значение атрибута эффективности версии
        /// </summary>
        [HttpDelete("del-version-eff-attr-value")]
        public IActionResult DelVersionEffAttrValue(DelVersionEffAttrValueInputDto args)
        {
            // This uses the same VersionEffId and AttrName key as SetVersionEffAttrValue, without
            // a value.
            _effectivitySystem.DelVersionEffAttrValue(args.VersionEffId, args.AttrName);
            return Ok();
        }

        /// <summary>
        /// Возвращает атрибуты эффективностей для версии
        /// </summary>
        [HttpGet("get-version-eff-attr-values")]
        public IEnumerable<GetVersionEffAttrValuesOutputDto> GetVersionEffAttrValues(int versionId)
        {
            // This is keyed by versionId, not by VersionEffId as the set and delete actions are,
            // so one call covers every version-eff of the version.
            return _effectivitySystem.GetVersionEffAttrValues(versionId).ReadToEnumerable<GetVersionEffAttrValuesOutputDto>();
        }

        /// <summary>
        /// Устанавливает версию контекста для эффективности (если = 0, то контекст нужно определить между версиями)
        /// </summary>
        [HttpPost("set-version-eff-context")]
        public IActionResult SetVersionEffContext(SetVersionEffContextInputDto args)
        {
            // ContextVersionId is forwarded as is, so the special meaning of 0 in the summary is
            // handled entirely by the contract.
            _effectivitySystem.SetVersionEffContext(args.VersionEffId, args.ContextVersionId);
            return Ok();
        }

        /// <summary>
        /// Возвращает доступные эффективности для вхождения
        /// </summary>
        [HttpGet("get-occurrence-eff")]
        public IEnumerable<GetOccurrenceEffOutputDto> GetOccurrenceEff(int occurrenceId)
        {
            // The occurrence id comes from the query, and the results are mapped to
            // GetOccurrenceEffOutputDto.
            return _effectivitySystem.GetOccurrenceEff(occurrenceId).ReadToEnumerable<GetOccurrenceEffOutputDto>();
        }

        /// <summary>
        /// Возвращает атрибуты вхождения для эффективности и текущей версии
        /// </summary>
        [HttpGet("get-occurrence-eff-attr-values")]
        public IEnumerable<GetOccurrenceEffAttrValuesOutputDto> GetOccurrenceEffAttrValues(int occurrenceId, int versionId)
        {
            // Two query values are required here, as in ?occurrenceId=5&versionId=12. A missing
            // one is forwarded as 0.
            return _effectivitySystem.GetOccurrenceEffAttrValues(occurrenceId, versionId).ReadToEnumerable<GetOccurrenceEffAttrValuesOutputDto>();
        }

        /// <summary>
        /// Возвращает коллекцию абсолютных вхождений
        /// </summary>
        [HttpGet("get-abs-occurrences")]
        public IEnumerable<GetAbsOccurrencesOutputDto> GetAbsOccurrences(int occurrenceId)
        {
            // This maps from an occurrenceId to absolute occurrences, and the abs actions that
            // follow are keyed by absOccurrenceId instead.
            return _effectivitySystem.GetAbsOccurrences(occurrenceId).ReadToEnumerable<GetAbsOccurrencesOutputDto>();
        }

        /// <summary>
        /// Возвращает атрибуты абсолютного вхождения
        /// </summary>
        [HttpGet("get-abs-occurrence-attr-values")]
        public IEnumerable<GetAbsOccurrenceAttrValuesOutputDto> GetAbsOccurrenceAttrValues(int absOccurrenceId)
        {
            // This mirrors GetOccurrenceAttrValues, keyed by absOccurrenceId.
            return _effectivitySystem.GetAbsOccurrenceAttrValues(absOccurrenceId).ReadToEnumerable<GetAbsOccurrenceAttrValuesOutputDto>();
        }

        /// <summary>
        /// Возвращает картинку атрибута абсолютного вхождения
        /// </summary>
        [HttpGet("get-abs-occurrence-image-attr-value")]
        public IEnumerable<GetAbsOccurrenceImageAttrValueOutputDto> GetAbsOccurrenceImageAttrValue(int absOccurrenceId, string attrName)
        {
            // This mirrors GetOccurrenceImageAttrValue, with absOccurrenceId and attrName read
            // from the query.
            return _effectivitySystem.GetAbsOccurrenceImageAttrValue(absOccurrenceId, attrName).ReadToEnumerable<GetAbsOccurrenceImageAttrValueOutputDto>();
        }

        /// <summary>
        /// Возвращает доступные эффективности для абсолютного вхождения
        /// </summary>
        [HttpGet("get-abs-occurrence-eff")]
        public IEnumerable<GetAbsOccurrenceEffOutputDto> GetAbsOccurrenceEff(int absOccurrenceId)
        {
            // This mirrors GetOccurrenceEff for an absolute occurrence.
            return _effectivitySystem.GetAbsOccurrenceEff(absOccurrenceId).ReadToEnumerable<GetAbsOccurrenceEffOutputDto>();
        }

        /// <summary>
        /// Возвращает атрибуты абсолютного вхождения для эффективности и текущей версии
        /// </summary>
        [HttpGet("get-abs-occurrence-eff-attr-values")]
        public IEnumerable<GetAbsOccurrenceEffAttrValuesOutputDto> GetAbsOccurrenceEffAttrValues(int absOccurrenceId, int versionId)
        {
            // This mirrors GetOccurrenceEffAttrValues, and both ids are required query values.
            return _effectivitySystem.GetAbsOccurrenceEffAttrValues(absOccurrenceId, versionId).ReadToEnumerable<GetAbsOccurrenceEffAttrValuesOutputDto>();
        }

        /// <summary>
        /// Возвращает коллекцию id объетов, соответствующих входным параметрам
        /// </summary>
        [HttpPost("check-object-by-eff-rule")]
        public IEnumerable<CheckObjectByEffRuleOutputDto> CheckObjectByEffRule(CheckObjectByEffRuleInputDto args)
        {
            // Each QuickParamValues item is converted with ConvertToQuickParamValue, and ToArray
            // materialises the items before the contract call, so conversion errors surface here.
            // An empty list yields an empty array. A null list makes Select throw
            // ArgumentNullException before the contract is reached.
            return _effectivitySystem.CheckObjectByEffRule(args.TypeName, args.Product, args.RuleId, args.ContextVersionId,
                    args.QuickParamValues.Select(x => x.ConvertToQuickParamValue()).ToArray())
                .ReadToEnumerable<CheckObjectByEffRuleOutputDto>();
        }

        /// <summary>
        /// Возвращает коллекцию id объетов, соответствующих входным параметрам начиная с указанной версии
        /// </summary>
        [HttpPost("check-object-by-eff-rule-with-root-version")]
        public IEnumerable<CheckObjectByEffRuleWithRootVersionOutputDto> CheckObjectByEffRuleWithRootVersion(CheckObjectByEffRuleWithRootVersionInputDto args)
        {
            // The inputs are identical to CheckObjectByEffRule, plus RootVersionId appended as the
            // last argument. The same quick-parameter conversion and null behaviour apply.
            return _effectivitySystem.CheckObjectByEffRuleWithRootVersion(args.TypeName, args.Product, args.RuleId, args.ContextVersionId,
                    args.QuickParamValues.Select(x => x.ConvertToQuickParamValue()).ToArray(), args.RootVersionId)
                .ReadToEnumerable<CheckObjectByEffRuleWithRootVersionOutputDto>();
        }

        /// <summary>
        /// Возвращает коллекцию фиксированных контекстов
        /// </summary>
        [HttpGet("get-version-fixed-contexts")]
        public IEnumerable<GetVersionFixedContextsOutputDto> GetVersionFixedContexts(int versionId)
        {
            // Fixed contexts are listed per versionId, and the ids they return are the
            // FixedContextId values used by the actions below.
            return _effectivitySystem.GetVersionFixedContexts(versionId).ReadToEnumerable<GetVersionFixedContextsOutputDto>();
        }

        /// <summary>
        /// Публикует фиксированный контекст
        /// </summary>
        [HttpPost("publish-fixed-context")]
        public IActionResult PublishFixedContext(PublishFixedContextInputDto args)
        {
            // Publishing passes the FixedContextId together with a Name, and the response carries
            // no data.
            _effectivitySystem.PublishFixedContext(args.FixedContextId, args.Name);
            return Ok();
        }

        /// <summary>
        /// Сбрасывает фиксированный контекст
        /// </summary>
        [HttpPost("clear-fixed-context")]
        public IActionResult ClearFixedContext(ClearFixedContextInputDto args)
        {
            // Clearing takes only the FixedContextId, unlike DeleteFixedContext, which is a
            // separate route and verb.
            _effectivitySystem.ClearFixedContext(args.FixedContextId);
            return Ok();
        }

        /// <summary>
        /// Удаляет каталог с фиксированным контекстом
        /// </summary>
        [HttpDelete("delete-fixed-context")]
        public IActionResult DeleteFixedContext(DeleteFixedContextInputDto args)
        {
            // Deletion uses HttpDelete with the id in the body.
            _effectivitySystem.DeleteFixedContext(args.FixedContextId);
            return Ok();
        }

        /// <summary>
        /// Копирует контекст
        /// </summary>
        [HttpPost("copy-fixed-context")]
        public IActionResult CopyFixedContext(CopyFixedContextInputDto args)
        {
            // Only the source id is sent. Any id the contract might produce for the copy is not
            // returned, because the action always answers with an empty 200.
            _effectivitySystem.CopyFixedContext(args.SourceFixedContextId);
            return Ok();
        }

        /// <summary>
        /// Устанавливает  быстрое значение параметра.
        /// </summary>
        [HttpPost("set-fixed-context-rule-quick-param-value")]
        public IActionResult SetFixedContextRuleQuickParamValue(SetFixedContextRuleQuickParamValueInputDto args)
        {
            // This is like SetRuleComponentParamValue but keyed by FixedContextId, and there is no
            // quick-change flag.
            _effectivitySystem.SetFixedContextRuleQuickParamValue(args.FixedContextId, args.ParamType, args.ParamName, args.ParamValue, args.IsAnyValue);
            return Ok();
        }

        /// <summary>
        /// Получает быстрые значения параметров.
        /// </summary>
        [HttpGet("get-fixed-context-rule-quick-param-values")]
        public IEnumerable<GetFixedContextRuleQuickParamValuesOutputDto> GetFixedContextRuleQuickParamValues(int fixedContextId)
        {
            // This forwards to the contract member spelled GetFixedContexRuleQuickParamValues,
            // with fixedContextId from the query.
            return _effectivitySystem.GetFixedContexRuleQuickParamValues(fixedContextId).ReadToEnumerable<GetFixedContextRuleQuickParamValuesOutputDto>();
        }

        /// <summary>
        /// Получает допустимые статусы для структуры
        /// </summary>
        [HttpGet("get-version-structure-next-states")]
        public IEnumerable<GetVersionStructureNextStatesOutputDto> GetVersionStructureNextStates(int versionStructureId)
        {
            // This is keyed by a versionStructureId, not by the versionId and structureTypeId pair
            // used by GetVersionStructure.
            return _effectivitySystem.GetVersionStructureNextStates(versionStructureId).ReadToEnumerable<GetVersionStructureNextStatesOutputDto>();
        }

        /// <summary>
        /// Получает авторизацию доступа к типу эффективности для статуса данного типа объекта
        /// </summary>
        [HttpGet("get-type-state-eff-access")]
        public IEnumerable<GetTypeStateEffAccessOutputDto> GetTypeStateEffAccess(int typeId, int stateId)
        {
            // Both typeId and stateId are required query values, and a missing one is forwarded as
            // 0.
            return _effectivitySystem.GetTypeStateEffAccess(typeId, stateId).ReadToEnumerable<GetTypeStateEffAccessOutputDto>();
        }

        /// <summary>
        /// Создаёт эффективность типа "серия" для связи
        /// </summary>
        [HttpPost("add-link-effectivity")]
        public int AddLinkEffectivity(AddLinkEffectivityInputDto args)
        {
            // LinkId, EffectivityTypeId and VersionId are passed in that order, and the contract's
            // int is returned. That int is the kind of value the LinkEffectivityId-keyed actions
            // below take.
            return _effectivitySystem.AddLinkEffectivity(args.LinkId, args.EffectivityTypeId, args.VersionId);
        }

        /// <summary>
        /// Устанавливает готовое изделие для эффективности
        /// </summary>
        [HttpPost("set-link-effectivity-final-product")]
        public IActionResult SetLinkEffectivityFinalProduct(SetLinkEffectivityFinalProductInputDto args)
        {
            // This pairs a LinkEffectivityId with a VersionId and returns an empty 200.
            _effectivitySystem.SetLinkEffectivityFinalProduct(args.LinkEffectivityId, args.VersionId);
            return Ok();
        }

        /// <summary>
        /// Удаляет эффективность
        /// </summary>
        [HttpDelete("delete-link-effectivity")]
        public IActionResult DeleteLinkEffectivity(DeleteLinkEffectivityInputDto args)
        {
            // Removal is keyed only by LinkEffectivityId.
            _effectivitySystem.DeleteLinkEffectivity(args.LinkEffectivityId);
            return Ok();
        }

        /// <summary>
        /// Возвращает коллекцию видов эффективности связи для указанной версии
        /// </summary>
        [HttpGet("get-link-version-effectivities")]
        public IEnumerable<GetLinkVersionEffectivitiesOutputDto> GetLinkVersionEffectivities(int linkId, int versionId)
        {
            // Both linkId and versionId are query values, and the results are mapped to
            // GetLinkVersionEffectivitiesOutputDto.
            return _effectivitySystem.GetLinkVersionEffectivities(linkId, versionId).ReadToEnumerable<GetLinkVersionEffectivitiesOutputDto>();
        }

        /// <summary>
        /// Устанавливает значение атрибута эффективности связи
        /// </summary>
        [HttpPost("set-link-effectivity-attribute-value")]
        public IActionResult SetLinkEffectivityAttributeValue(SetLinkEffectivityAttributeValueInputDto args)
        {
            // The value is keyed by LinkEffectivityId plus AttributeName, and AttributeValue is
            // passed through unconverted, unlike SetAbsLinkAttributeValue.
            _effectivitySystem.SetLinkEffectivityAttributeValue(args.LinkEffectivityId, args.AttributeName, args.AttributeValue);
            return Ok();
        }

        /// <summary>
        /// Удаляет значение атрибута эффективности связи
        /// </summary>
        [HttpDelete("delete-link-effectivity-attribute-value")]
        public IActionResult DeleteLinkEffectivityAttributeValue(DeleteLinkEffectivityAttributeValueInputDto args)
        {
            // This uses the same LinkEffectivityId and AttributeName key as the setter.
            _effectivitySystem.DeleteLinkEffectivityAttributeValue(args.LinkEffectivityId, args.AttributeName);
            return Ok();
        }

        /// <summary>
        /// Возвращает коллекцию атрибутов связи, относящихся к эффективности, привязанной к выбранной версии
        /// </summary>
        [HttpGet("get-link-effectivity-attribute-values")]
        public IEnumerable<GetLinkEffectivityAttributeValuesOutputDto> GetLinkEffectivityAttributeValues(int linkId, int versionId)
        {
            // This reads by linkId and versionId rather than by LinkEffectivityId, so the caller
            // does not need the effectivity id.
            return _effectivitySystem.GetLinkEffectivityAttributeValues(linkId, versionId)
                .ReadToEnumerable<GetLinkEffectivityAttributeValuesOutputDto>();
        }

        /// <summary>
        /// Добавляет абсолютную ссылку для связи
        /// </summary>
        [HttpPost("add-abs-link")]
        public int AddAbsLink(AddAbsLinkInputDto args)
        {
            // Only Path is sent, with no link id, even though GetAbsLinks lists abs links by
            // linkId. The contract's int is returned as the body.
            return _effectivitySystem.AddAbsLink(args.Path);
        }

        /// <summary>
        /// Удаляет абсолютную ссылку
        /// </summary>
        [HttpDelete("del-abs-link")]
        public IActionResult DelAbsLink(DelAbsLinkInputDto args)
        {
            // Removal is keyed by AbsLinkId from the DELETE request body.
            _effectivitySystem.DelAbsLink(args.AbsLinkId);
            return Ok();
        }

        /// <summary>
        /// Возвращает коллекцию абсолютных ссылок связи
        /// </summary>
        [HttpGet("get-abs-links")]
        public IEnumerable<GetAbsLinksOutputDto> GetAbsLinks(int linkId)
        {
            // linkId is read from the query, and the results are mapped to GetAbsLinksOutputDto.
            return _effectivitySystem.GetAbsLinks(linkId).ReadToEnumerable<GetAbsLinksOutputDto>();
        }

        /// <summary>
        /// Создаёт эффективность типа "серия" для абсолютной связи
        /// </summary>
        [HttpPost("add-abs-link-effectivity")]
        public int AddAbsLinkEffectivity(AddAbsLinkEffectivityInputDto args)
        {
            // This mirrors AddLinkEffectivity, with AbsLinkId in place of LinkId.
            return _effectivitySystem.AddAbsLinkEffectivity(args.AbsLinkId, args.EffectivityTypeId, args.VersionId);
        }

        /// <summary>
        /// Устанавливает готовое изделие для эффективности
        /// </summary>
        [HttpPost("set-abs-link-effectivity-final-product")]
        public IActionResult SetAbsLinkEffectivityFinalProduct(SetAbsLinkEffectivityFinalProductInputDto args)
        {
            // This mirrors SetLinkEffectivityFinalProduct for an abs link effectivity.
            _effectivitySystem.SetAbsLinkEffectivityFinalProduct(args.AbsLinkEffectivityId, args.VersionId);
            return Ok();
        }

        /// <summary>
        /// Удаляет эффективность
        /// </summary>
        [HttpDelete("del-abs-link-effectivity")]
        public IActionResult DelAbsLinkEffectivity(DelAbsLinkEffectivityInputDto args)
        {
            // This mirrors DeleteLinkEffectivity, under the del- route prefix.
            _effectivitySystem.DelAbsLinkEffectivity(args.AbsLinkEffectivityId);
            return Ok();
        }

        /// <summary>
        /// Возвращает коллекцию видов эффективности абсолютной связи для указанной версии
        /// </summary>
        [HttpGet("get-abs-link-version-effectivity")]
        public IEnumerable<GetAbsLinkVersionEffectivityOutputDto> GetAbsLinkVersionEffectivity(int absLinkId, int versionId)
        {
            // This mirrors GetLinkVersionEffectivities, keyed by absLinkId and versionId.
            return _effectivitySystem.GetAbsLinkVersionEffectivity(absLinkId, versionId)
                .ReadToEnumerable<GetAbsLinkVersionEffectivityOutputDto>();
        }

        /// <summary>
        /// Устанавливает значение атрибута эффективности абсолютной связи
        /// </summary>
        [HttpPost("set-abs-link-effectivity-attribute-value")]
        public IActionResult SetAbsLinkEffectivityAttributeValue(SetAbsLinkEffectivityAttributeValueInputDto args)
        {
            // This mirrors SetLinkEffectivityAttributeValue, keyed by AbsLinkEffectivityId.
            _effectivitySystem.SetAbsLinkEffectivityAttributeValue(args.AbsLinkEffectivityId, args.AttributeName, args.AttributeValue);
            return Ok();
        }

        /// <summary>
        /// Удаляет значение атрибута эффективности абсолютной связи
        /// </summary>
        [HttpDelete("del-abs-link-effectivity-attribute-value")]
        public IActionResult DelAbsLinkEffectivityAttributeValue(DelAbsLinkEffectivityAttributeValueInputDto args)
        {
            // This uses the same AbsLinkEffectivityId and AttributeName key as the setter above.
            _effectivitySystem.DelAbsLinkEffectivityAttributeValue(args.AbsLinkEffectivityId, args.AttributeName);
            return Ok();
        }

        /// <summary>
        /// Возвращает коллекцию атрибутов абсолютной связи, относящихся к эффективности,
        /// привязанной к выбранной версии
        /// </summary>
        [HttpGet("get-abs-link-effectivity-attribute-values")]
        public IEnumerable<GetAbsLinkEffectivityAttributeValuesOutputDto> GetAbsLinkEffectivityAttributeValues(int absLinkId, int versionId)
        {
            // This mirrors GetLinkEffectivityAttributeValues for an abs link.
            return _effectivitySystem.GetAbsLinkEffectivityAttributeValues(absLinkId, versionId)
                .ReadToEnumerable<GetAbsLinkEffectivityAttributeValuesOutputDto>();
        }

        /// <summary>
        /// Устанавливает значение атрибута абсолютной связи
        /// </summary>
        [HttpPost("set-abs-link-attribute-value")]
        public IActionResult SetAbsLinkAttributeValue(SetAbsLinkAttributeValueInputDto args)
        {
            // AttributeValue is the only body value unwrapped before forwarding, through
            // GetValue(), and UnitId is passed with it as a fourth argument.
            _effectivitySystem.SetAbsLinkAttributeValue(args.AbsLinkId, args.AttributeName, args.AttributeValue.GetValue(), args.UnitId);
            return Ok();
        }

        /// <summary>
        /// Удаляет значение атрибута абсолютной связи
        /// </summary>
        [HttpDelete("del-abs-link-attribute-value")]
        public IActionResult DelAbsLinkAttributeValue(DelAbsLinkAttributeValueInputDto args)
        {
            // Deletion is keyed by AbsLinkId and AttributeName, with no unit.
            _effectivitySystem.DelAbsLinkAttributeValue(args.AbsLinkId, args.AttributeName);
            return Ok();
        }

        /// <summary>
        /// Возвращает коллекцию атрибутов абсолютной связи, привязанных к выбранному абслинку
        /// </summary>
        [HttpGet("get-abs-link-attribute-values")]
        public IEnumerable<GetAbsLinkAttributeValuesOutputDto> GetAbsLinkAttributeValues(int absLinkId)
        {
            // Only absLinkId is needed here, with no versionId, unlike the abs link effectivity
            // attribute read.
            return _effectivitySystem.GetAbsLinkAttributeValues(absLinkId).ReadToEnumerable<GetAbsLinkAttributeValuesOutputDto>();
        }

        /// <summary>
        /// Возвращает картинку атрибута абсолютной связи
        /// </summary>
        [HttpGet("get-abs-link-image-attribute-value")]
        public IEnumerable<GetAbsLinkImageAttributeValueOutputDto> GetAbsLinkImageAttributeValue(int absLinkId, string attributeName)
        {
            // absLinkId and attributeName both come from the query string.
            return _effectivitySystem.GetAbsLinkImageAttributeValue(absLinkId, attributeName).ReadToEnumerable<GetAbsLinkImageAttributeValueOutputDto>();
        }

        /// <summary>
        /// Возвращает дерево
        /// </summary>
        [HttpPost("get-dynamic-tree")]
        public IEnumerable<GetDynamicTreeOutputDto> GetDynamicTree(GetDynamicTreeInputDto args)
        {
            // All fifteen arguments are positional and come straight from the body DTO. Putting
            // two same-typed values in the wrong order would still compile, so keep the order
            // matching the contract. QuickParamValues goes through the same conversion as in
            // CheckObjectByEffRule, and a null list throws before the call.
            return _effectivitySystem.GetDynamicTree(args.VersionId, args.RuleId, args.FinalProductId, args.Path,
                    args.QuickParamValues.Select(x => x.ConvertToQuickParamValue()).ToArray(),
                    args.FixedContextId, args.VerticalDownLinkTypes, args.VerticalUpLinkTypes, args.HorizontalLinkTypes,
                    args.ExactStructure, args.NeedAttributes, args.OnlyPassedVersions, args.Mode, args.Options)
                .ReadToEnumerable<GetDynamicTreeOutputDto>();
        }

        /// <summary>
        /// Возвращает коллекцию связей
        /// </summary>
        [HttpPost("get-dynamic-linked-objects")]
        public IEnumerable<GetDynamicLinkedObjectsOutputDto> GetDynamicLinkedObjects(GetDynamicLinkedObjectsInputDto args)
        {
            // The arguments are the same as for GetDynamicTree, minus NeedAttributes and
            // OnlyPassedVersions, in the same positional order and with the same quick-parameter
            // conversion.
            return _effectivitySystem.GetDynamicLinkedObjects(args.VersionId, args.RuleId,
                args.FinalProductId, args.Path, args.QuickParamValues.Select(x => x.ConvertToQuickParamValue()).ToArray(),
                args.FixedContextId, args.VerticalDownLinkTypes, args.VerticalUpLinkTypes, args.HorizontalLinkTypes,
                args.ExactStructure, args.Mode, args.Options)
                .ReadToEnumerable<GetDynamicLinkedObjectsOutputDto>();
        }

        /// <summary>
        /// Устанавливает временный фиксированный контекст для версии
        /// </summary>
        [HttpPost("set-temp-fixed-context")]
        public int SetTempFixedContext(SetTempFixedContextInputDto args)
        {
            // Unlike most fixed-context actions, this one returns the contract's int as the
            // response body.
            return _effectivitySystem.SetTempFixedContext(args.VersionId, args.EffRuleId, args.FinalProductId);
        }

        /// <summary>
        /// Проставляет версию в связь с фиксацией
        /// </summary>
        [HttpPost("fix-link")]
        public IActionResult FixLink(FixLinkInputDto args)
        {
            // FixedContextId, LinkId and VersionId are passed in that order.
            _effectivitySystem.FixLink(args.FixedContextId, args.LinkId, args.VersionId);
            return Ok();
        }

        /// <summary>
        /// Снимает фиксацию с версии одной связи
        /// </summary>
        [HttpPost("unfix-link")]
        public IActionResult UnfixLink(UnfixLinkInputDto args)
        {
            // This takes the same three ids as FixLink, VersionId included.
            _effectivitySystem.UnfixLink(args.FixedContextId, args.LinkId, args.VersionId);
            return Ok();
        }

        /// <summary>
        /// Проставляет версию для абсолютной связи с фиксацией
        /// </summary>
        [HttpPost("fix-abs-link")]
        public IActionResult FixAbsLink(FixAbsLinkInputDto args)
        {
            // This mirrors FixLink for an abs link.
            _effectivitySystem.FixAbsLink(args.FixedContextId, args.AbsLinkId, args.VersionId);
            return Ok();
        }

        /// <summary>
        /// Снимает фиксацию с версии одной абсолютной связи
        /// </summary>
        [HttpPost("unfix-abs-link")]
        public IActionResult UnfixAbsLink(UnfixAbsLinkInputDto args) {
            // Unlike UnfixLink, only FixedContextId and AbsLinkId are forwarded, with no
            // VersionId.
            _effectivitySystem.UnfixAbsLink(args.FixedContextId, args.AbsLinkId);
            return Ok();
        }

        /// <summary>
        /// Установить значение параметров компонента правила
        /// </summary>
        [HttpPost("set-rule-component-param")]
        public IActionResult SetRuleComponentParam(SetRuleComponentParamInputDto item)
        {
            // This is the replacement for the obsolete SetRuleComponentParamValue. It sends
            // IsAnyValue followed by IsNoValue and no quick-change flag, which UpdateRuleParam
            // carries at rule level.
            _effectivitySystem.SetRuleComponentParam(item.RuleComponentId, item.ParamType,
                item.ParamName, item.ParamValue, item.IsAnyValue, item.IsNoValue);
            return Ok();
        }

        /// <summary>
        /// Возвращает коллекцию параметров правила
        /// </summary>
        [HttpGet("get-rule-params")]
        public ActionResult<IEnumerable<GetRuleParamsOutputDto>> GetRuleParams(int ruleId)
        {
            // ReadToEnumerable's sequence is wrapped in Ok(result), giving the same 200 as the
            // other reads. The ActionResult return type also lets this action return other status
            // results.
            var result = _effectivitySystem.GetRuleParams(ruleId).ReadToEnumerable<GetRuleParamsOutputDto>();
            return Ok(result);
        }

        /// <summary>
        /// Устанавливает значение параметров по умолчанию правила
        /// </summary>
        [HttpPut("update-rule-param")]
        public IActionResult UpdateRuleParam(UpdateRuleParamInputDto item)
        {
            // This is the only action mapped to HttpPut. Its rule-level key is RuleId, ParamType
            // and ParamName, and it takes IsQuickChange, DefaultValueType and DefaultValue in that
            // order.
            _effectivitySystem.UpdateRuleParam(item.RuleId, item.ParamType, item.ParamName, item.IsQuickChange, item.DefaultValueType, item.DefaultValue);
            return Ok();
        }
    }
}
