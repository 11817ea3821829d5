/*
 * Exposes configuration rules that connect business-object types to external groups, concepts and
 * a classification system over HTTP, under API versions 4.0 and 5.0. Each action forwards its
 * inputs unchanged to the shared contract held in the inherited _externalObjectsSystem field and
 * returns whatever it returns. Read actions pass the contract's raw result through
 * ReadToEnumerable<T> to get DTO sequences; most then materialise them with ToList. Write actions
 * return void, an int from the contract, or Ok(). No action checks its arguments, catches errors
 * or keeps state of its own, so validation and failures come entirely from the contract.
 */
using System.Collections.Generic;
using System.Linq;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using global::AppServer.Contracts.DTO.ExternalObjects;
using Welletec.Plm.AppServer.WebApi.Controllers.ExternalObjects;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Enums;


namespace Welletec.Plm.AppServer.WebApi.Controllers.ExternalObjects
{
    /// <summary>
    /// The class lists versions 2.0 to 5.0, but every action in this body maps only to 4.0 and 5.0.
    /// A request under v2 or v3 therefore reaches none of the routes declared here, only inherited
    /// ones. Adding 4.0 or 5.0 to this class also means adding MapToApiVersion to each new action.
    /// </summary>
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    [Route("api/v{version:apiVersion}/ExternalObjects")]
    [Tags("ExternalObjects")]
    public sealed class ExternalObjectsControllerV2 : ExternalObjectsControllerV1
    {
        /// <summary>
        /// The contract is passed to the base class, which stores it as _externalObjectsSystem.
        /// Every action below uses that same instance for the lifetime of the controller.
        /// </summary>
        public ExternalObjectsControllerV2(IExternalObjectsContract externalObjectsSystem) : base(externalObjectsSystem)
        {
        }

        /// <summary>
        /// Unlike its siblings, this action returns ActionResult&lt;T&gt; and wraps the list in
        /// Ok(). The response body is the same, but a non-200 result could be returned later
        /// without changing the signature.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-type-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetBOTypeBindingRulesOutputDto>), 200)]
        public ActionResult<IEnumerable<GetBOTypeBindingRulesOutputDto>> GetBOTypeBindingRules(string typeName)
        {
            // The raw contract result is converted with ReadToEnumerable and then copied into a
            // List. Any error from reading it is therefore raised inside the action and not while
            // the response is being written.
            var data = _externalObjectsSystem.GetBOTypeBindingRules(typeName).ReadToEnumerable<GetBOTypeBindingRulesOutputDto>().ToList();
            return Ok(data);
        }

        /// <summary>
        /// This read takes type, group and concept names as separate query values and forwards them
        /// in that order.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-dependent-attribute-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetBODependentAttributeBindingRulesOutputDto>), 200)]
        public IEnumerable<GetBODependentAttributeBindingRulesOutputDto> GetBODependentAttributeBindingRules(
            string typeName, string groupName, string conceptName)
        {
            // There is no ToList here, so the sequence from ReadToEnumerable goes to the
            // serializer as it is. Any deferred work in it runs after this method has returned.
            return _externalObjectsSystem.GetBODependentAttributeBindingRules(typeName, groupName, conceptName)
                .ReadToEnumerable<GetBODependentAttributeBindingRulesOutputDto>();
        }

        /// <summary>
        /// Filters by type name alone. A missing typeName reaches the contract as null, because
        /// nothing here rejects it.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-independent-attributes")]
        [ProducesResponseType(typeof(IEnumerable<GetBOIndependentAttributesOutputDto>), 200)]
        public IEnumerable<GetBOIndependentAttributesOutputDto> GetBOIndependentAttributes(string typeName)
        {
            // Like the other reads without ToList, this returns the converted sequence
            // unmaterialised.
            return _externalObjectsSystem.GetBOIndependentAttributes(typeName)
                .ReadToEnumerable<GetBOIndependentAttributesOutputDto>();
        }

        /// <summary>
        /// The route is spelled "attr", while the related read above spells out "attributes".
        /// Clients must use these literal segments.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-independent-attr-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetBOIndependentAttrBindingRulesOutputDto>), 200)]
        public IEnumerable<GetBOIndependentAttrBindingRulesOutputDto> GetBOIndependentAttrBindingRules(
            string typeName, string attributeName)
        {
            // Type and attribute names are passed positionally, so their order must match the
            // contract signature.
            return _externalObjectsSystem.GetBOIndependentAttrBindingRules(typeName, attributeName)
                .ReadToEnumerable<GetBOIndependentAttrBindingRulesOutputDto>();
        }

        /// <summary>
        /// The route segment is plural ("rules"), while the method and DTO names are singular. Only
        /// the route string matters to callers.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-state-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetBOStateBindingRuleOutputDto>), 200)]
        public IEnumerable<GetBOStateBindingRuleOutputDto> GetBOStateBindingRule(string typeName, string groupName,
            string conceptName)
        {
            return _externalObjectsSystem.GetBOStateBindingRule(typeName, groupName, conceptName)
                .ReadToEnumerable<GetBOStateBindingRuleOutputDto>();
        }

        /// <summary>
        /// This is the only read that takes no parameters and skips ReadToEnumerable. It returns
        /// the contract's TypeAssociationDto sequence directly.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-types-associations")]
        [ProducesResponseType(typeof(IEnumerable<TypeAssociationDto>), 200)]
        public IEnumerable<TypeAssociationDto> GetTypesAssociations()
        {
            // The Internal-suffixed contract method already yields DTOs, so no conversion step is
            // needed.
            return _externalObjectsSystem.GetTypesAssociationsInternal();
        }

        /// <summary>
        /// Returns the int produced by the contract unchanged as the 200 body. All five strings
        /// arrive as separate query or form values.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("add-bo-independent-attr-binding-rule")]
        [ProducesResponseType(typeof(int), 200)]
        public int AddBOIndependentAttrBindingRule(string typeName, string attributeName, string groupName,
            string conceptName, string bindingRule)
        {
            return _externalObjectsSystem.AddBOIndependentAttrBindingRule(
                typeName, attributeName, groupName, conceptName, bindingRule);
        }

        /// <summary>
        /// A void action that completes without throwing produces an empty 200 response, matching
        /// the declared ProducesResponseType(200).
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("add-bo-independent-attribute")]
        [ProducesResponseType(200)]
        public void AddBOIndependentAttribute(string typeName, string attributeName)
        {
            _externalObjectsSystem.AddBOIndependentAttribute(typeName, attributeName);
        }

        /// <summary>
        /// A link attribute is addressed by four names: type, parent type, link and attribute. The
        /// same four identify it in the matching delete and update actions further down.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("add-bo-independent-link-attr")]
        [ProducesResponseType(200)]
        public void AddBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName,
            string attributeName)
        {
            _externalObjectsSystem.AddBOIndependentLinkAttr(typeName, parentTypeName, linkName, attributeName);
        }

        /// <summary>
        /// Combines the four link-attribute names with group, concept and rule text, and returns
        /// the contract's int.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("add-bo-independent-link-attr-binding-rule")]
        [ProducesResponseType(typeof(int), 200)]
        public int AddBOIndependentLinkAttrBindingRule(string typeName, string parentTypeName,
            string linkName, string attributeName, string groupName, string conceptName,
            string bindingRule)
        {
            return _externalObjectsSystem.AddBOIndependentLinkAttrBindingRule(typeName, parentTypeName, linkName,
                attributeName, groupName, conceptName, bindingRule);
        }

        /// <summary>
        /// Creates a state entry from five strings. The matching deletes take either four or five
        /// of these values, and the update takes old and new state values.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("add-bo-state-and-type-state")]
        [ProducesResponseType(200)]
        public void AddBOStateAndTypeState(
            string typeName, string groupName, string conceptName, string stateName, string boStateValue)
        {
            _externalObjectsSystem.AddBOStateAndTypeState(
                typeName, groupName, conceptName, stateName, boStateValue);
        }

        /// <summary>
        /// Returns the contract's int, but the response metadata declares no body type, unlike the
        /// other int-returning adds.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("add-bo-type-binding-rule")]
        [ProducesResponseType(200)]
        public int AddBOTypeBindingRule(string typeName, string groupName, string conceptName, string bindingRule)
        {
            return _externalObjectsSystem.AddBOTypeBindingRule(typeName, groupName, conceptName, bindingRule);
        }

        /// <summary>
        /// Same parameter shape as the type binding rule add, routed to the classification variant
        /// of the contract.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("add-polynom-classification-binding-rule")]
        [ProducesResponseType(typeof(int), 200)]
        public int AddPolynomClassificationBindingRule(
            string typeName, string groupName, string conceptName, string bindingRule)
        {
            return _externalObjectsSystem.AddPolynomClassificationBindingRule(
                typeName, groupName, conceptName, bindingRule);
        }

        /// <summary>
        /// Only the type name is needed. The int from the contract is returned unchanged.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("classify-type-in-polynom")]
        [ProducesResponseType(typeof(int), 200)]
        public int ClassifyTypeInPolynom(string typeName)
        {
            return _externalObjectsSystem.ClassifyTypeInPolynom(typeName);
        }

        /// <summary>
        /// Deletes are keyed by names, not by ids. The four strings must together match what was
        /// set through set-bo-dependent-attribute-binding-rule.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-dependent-attribute-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBODependentAttributeBindingRule(
            string typeName, string groupName, string conceptName, string attributeName)
        {
            _externalObjectsSystem.DelBODependentAttributeBindingRule(typeName, groupName, conceptName, attributeName);
        }

        /// <summary>
        /// The parameter order here (type, group, concept, parent type, link, attribute) differs
        /// from the independent link-attribute actions, which put parent type before group and
        /// concept.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-dependent-link-attr-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBODependentLinkAttrBindingRule(string typeName, string groupName, string conceptName,
            string parentTypeName, string linkName, string attributeName)
        {
            _externalObjectsSystem.DelBODependentLinkAttrBindingRule(typeName, groupName, conceptName, parentTypeName,
                linkName, attributeName);
        }

        /// <summary>
        /// Unlike most deletes, this one identifies the rule by an int id alone. The id is not
        /// checked here, so any value, including zero or a negative one, reaches the contract.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-independent-attr-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBOIndependentAttrBindingRule(int boIndependentAttrBindingRuleId)
        {
            _externalObjectsSystem.DelBOIndependentAttrBindingRule(boIndependentAttrBindingRuleId);
        }

        /// <summary>
        /// Removes an independent attribute by type and attribute name, the same pair that the add
        /// action takes.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-independent-attribute")]
        [ProducesResponseType(200)]
        public void DelBOIndependentAttribute(string typeName, string attributeName)
        {
            _externalObjectsSystem.DelBOIndependentAttribute(typeName, attributeName);
        }

        /// <summary>
        /// Takes the same four-name key as the add and update actions for independent link
        /// attributes.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-independent-link-attr")]
        [ProducesResponseType(200)]
        public void DelBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName,
            string attributeName)
        {
            _externalObjectsSystem.DelBOIndependentLinkAttr(typeName, parentTypeName, linkName, attributeName);
        }

        /// <summary>
        /// Keyed by an int id, like the independent attribute rule delete above.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-independent-link-attr-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBOIndependentLinkAttrBindingRule(int boIndependentLinkAttrBindingRuleId)
        {
            _externalObjectsSystem.DelBOIndependentLinkAttrBindingRule(boIndependentLinkAttrBindingRuleId);
        }

        /// <summary>
        /// Keyed by type, group and concept. No rule text is needed to delete.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-key-attr-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBOKeyAttrBindingRule(string typeName, string groupName, string conceptName)
        {
            _externalObjectsSystem.DelBOKeyAttrBindingRule(typeName, groupName, conceptName);
        }

        /// <summary>
        /// A link rule is identified by five names, child type and link name among them. The same
        /// five appear in the set and quantity actions.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-link-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBOLinkBindingRule(string typeName, string groupName, string conceptName, string childTypeName,
            string linkName)
        {
            _externalObjectsSystem.DelBOLinkBindingRule(typeName, groupName, conceptName, childTypeName, linkName);
        }

        /// <summary>
        /// Adds boPropertyName to the five link-rule names, so a single property's quantity rule
        /// can be removed without affecting the others on the same link.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-link-quantity-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBOLinkQuantityBindingRule(string typeName, string groupName, string conceptName,
            string childTypeName, string linkName, string boPropertyName)
        {
            _externalObjectsSystem.DelBOLinkQuantityBindingRule(typeName, groupName, conceptName, childTypeName,
                linkName, boPropertyName);
        }

        /// <summary>
        /// The "-1" variant has no state value, while the "-2" variant below adds one. Both routes
        /// must stay distinct because the methods differ only in their suffix.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-state-and-type-state-1")]
        [ProducesResponseType(200)]
        public void DelBOStateAndTypeState1(string typeName, string groupName, string conceptName, string stateName)
        {
            _externalObjectsSystem.DelBOStateAndTypeState1(typeName, groupName, conceptName, stateName);
        }

        /// <summary>
        /// Adds boStateValue to the key used by the "-1" delete and forwards all five to the
        /// contract's second variant.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-state-and-type-state-2")]
        [ProducesResponseType(200)]
        public void DelBOStateAndTypeState2(
            string typeName, string groupName, string conceptName, string stateName, string boStateValue)
        {
            _externalObjectsSystem.DelBOStateAndTypeState2(
                typeName, groupName, conceptName, stateName, boStateValue);
        }

        /// <summary>
        /// Deletes by type, group and concept, the same key that set-bo-state-binding-rule writes
        /// under.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-state-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBOStateBindingRule(string typeName, string groupName, string conceptName)
        {
            _externalObjectsSystem.DelBOStateBindingRule(typeName, groupName, conceptName);
        }

        /// <summary>
        /// Same three-part key as the key-attribute and state rule deletes, routed to the type
        /// binding rule contract method.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-bo-type-binding-rule")]
        [ProducesResponseType(200)]
        public void DelBOTypeBindingRule(string typeName, string groupName, string conceptName)
        {
            _externalObjectsSystem.DelBOTypeBindingRule(typeName, groupName, conceptName);
        }

        /// <summary>
        /// Same three-name key as the classification binding rule add, without the rule text.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("del-polynom-classification-binding-rule")]
        [ProducesResponseType(200)]
        public void DelPolynomClassificationBindingRule(
            string typeName, string groupName, string conceptName)
        {
            _externalObjectsSystem.DelPolynomClassificationBindingRule(
                typeName, groupName, conceptName);
        }

        /// <summary>
        /// Uses PUT with only a type name. There is no matching enable route here, but
        /// classify-type-in-polynom takes the same single argument.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("disable-classification-type-in-polynom")]
        [ProducesResponseType(200)]
        public void DisableClassificationTypeInPolynom(string typeName)
        {
            _externalObjectsSystem.DisableClassificationTypeInPolynom(typeName);
        }

        /// <summary>
        /// This disable is a PUT, while its enable counterpart below is a POST. Clients must use
        /// each verb as declared.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("disable-independent-integration-with-polynom")]
        [ProducesResponseType(200)]
        public void DisableIndependentIntegrationWithPolynom(string typeName)
        {
            _externalObjectsSystem.DisableIndependentIntegrationWithPolynom(typeName);
        }

        /// <summary>
        /// Paired with integrate-type-with-polynom, which is also a PUT keyed by type name.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("disable-integration-type-with-polynom")]
        [ProducesResponseType(200)]
        public void DisableIntegrationTypeWithPolynom(string typeName)
        {
            _externalObjectsSystem.DisableIntegrationTypeWithPolynom(typeName);
        }

        /// <summary>
        /// Declared with POST, unlike the PUT used by the matching disable route.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("enable-independent-integration-with-polynom")]
        [ProducesResponseType(200)]
        public void EnableIndependentIntegrationWithPolynom(string typeName)
        {
            _externalObjectsSystem.EnableIndependentIntegrationWithPolynom(typeName);
        }
        
        /// <summary>
        /// The return type is IEnumerable, but the value is a List built inside the action.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-independent-attributes-with-br")]
        [ProducesResponseType(typeof(IEnumerable<GetBOIndependentAttributesWithBROutputDto>), 200)]
        public IEnumerable<GetBOIndependentAttributesWithBROutputDto> GetBOIndependentAttributesWithBR(string typeName)
        {
            // ToList reads the converted result before the action returns, so errors surface
            // during the action.
            return _externalObjectsSystem.GetBOIndependentAttributesWithBR(typeName)
                .ReadToEnumerable<GetBOIndependentAttributesWithBROutputDto>().ToList();
        }

        /// <summary>
        /// Filters by the same four names that address an independent link attribute.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-independent-link-attr-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetBOIndependentLinkAttrBindingRulesOutputDto>), 200)]
        public IEnumerable<GetBOIndependentLinkAttrBindingRulesOutputDto> GetBOIndependentLinkAttrBindingRules(
            string typeName, string parentTypeName, string linkName, string attributeName)
        {
            // The four names are passed in the same order as in the add and delete actions for
            // link attributes.
            return _externalObjectsSystem.GetBOIndependentLinkAttrBindingRules(
                    typeName, parentTypeName, linkName, attributeName)
                .ReadToEnumerable<GetBOIndependentLinkAttrBindingRulesOutputDto>().ToList();
        }

        /// <summary>
        /// Takes no filter and returns every row the contract yields, converted and listed.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-integrated-types")]
        [ProducesResponseType(typeof(IEnumerable<GetBOIntegratedTypesOutputDto>), 200)]
        public IEnumerable<GetBOIntegratedTypesOutputDto> GetBOIntegratedTypes()
        {
            // Materialised with ToList, like the other reads added after the first group.
            return _externalObjectsSystem.GetBOIntegratedTypes()
                .ReadToEnumerable<GetBOIntegratedTypesOutputDto>().ToList();
        }

        /// <summary>
        /// The route is singular, but the result is still a sequence, so callers get a list even
        /// when there is at most one rule.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-key-attr-binding-rule")]
        [ProducesResponseType(typeof(IEnumerable<GetBOKeyAttrBindingRuleOutputDto>), 200)]
        public IEnumerable<GetBOKeyAttrBindingRuleOutputDto> GetBOKeyAttrBindingRule(
            string typeName, string groupName, string conceptName)
        {
            // Keyed by type, group and concept, the same triple used by the set and delete actions
            // for key attributes.
            return _externalObjectsSystem.GetBOKeyAttrBindingRule(typeName, groupName, conceptName)
                .ReadToEnumerable<GetBOKeyAttrBindingRuleOutputDto>().ToList();
        }

        /// <summary>
        /// A combined read of link rules and their quantity rules, filtered by the three-part key.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-link-and-quantity-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetBOLinkAndQuantityBindingRulesOutputDto>), 200)]
        public IEnumerable<GetBOLinkAndQuantityBindingRulesOutputDto> GetBOLinkAndQuantityBindingRules(
            string typeName, string groupName, string conceptName)
        {
            // The three names are forwarded in type, group, concept order.
            return _externalObjectsSystem.GetBOLinkAndQuantityBindingRules(typeName, groupName, conceptName)
                .ReadToEnumerable<GetBOLinkAndQuantityBindingRulesOutputDto>().ToList();
        }

        /// <summary>
        /// Returns link rules without quantities. The endpoint above returns both.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-link-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetBOLinkBindingRulesOutputDto>), 200)]
        public IEnumerable<GetBOLinkBindingRulesOutputDto> GetBOLinkBindingRules(
            string typeName, string groupName, string conceptName)
        {
            // Converted and listed like the other three-key reads.
            return _externalObjectsSystem.GetBOLinkBindingRules(typeName, groupName, conceptName)
                .ReadToEnumerable<GetBOLinkBindingRulesOutputDto>().ToList();
        }

        /// <summary>
        /// Narrows the three-part key with child type and link name, matching the key used by the
        /// quantity rule delete without its property name.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-link-quantity-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetBOLinkQuantityBindingRulesOutputDto>), 200)]
        public IEnumerable<GetBOLinkQuantityBindingRulesOutputDto> GetBOLinkQuantityBindingRules(
            string typeName, string groupName, string conceptName, string childTypeName, string linkName)
        {
            // The five names are passed in the same order that the quantity rule set and delete
            // actions use.
            return _externalObjectsSystem.GetBOLinkQuantityBindingRules(
                    typeName, groupName, conceptName, childTypeName, linkName)
                .ReadToEnumerable<GetBOLinkQuantityBindingRulesOutputDto>().ToList();
        }

        /// <summary>
        /// The "-1" read takes three names, "-2" adds stateName and "-all" takes three again. Each
        /// maps to its own contract method and DTO.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-state-and-type-states-1")]
        [ProducesResponseType(typeof(IEnumerable<GetBOStateAndTypeStates1OutputDto>), 200)]
        public IEnumerable<GetBOStateAndTypeStates1OutputDto> GetBOStateAndTypeStates1(
            string typeName, string groupName, string conceptName)
        {
            // Forwards type, group and concept to the first state variant.
            return _externalObjectsSystem.GetBOStateAndTypeStates1(typeName, groupName, conceptName)
                .ReadToEnumerable<GetBOStateAndTypeStates1OutputDto>().ToList();
        }

        /// <summary>
        /// Adds stateName to the three-part key, mirroring how the "-2" delete narrows by an extra
        /// value.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-state-and-type-states-2")]
        [ProducesResponseType(typeof(IEnumerable<GetBOStateAndTypeStates2OutputDto>), 200)]
        public IEnumerable<GetBOStateAndTypeStates2OutputDto> GetBOStateAndTypeStates2(
            string typeName, string groupName, string conceptName, string stateName)
        {
            // The four strings are forwarded in declaration order.
            return _externalObjectsSystem.GetBOStateAndTypeStates2(typeName, groupName, conceptName, stateName)
                .ReadToEnumerable<GetBOStateAndTypeStates2OutputDto>().ToList();
        }

        /// <summary>
        /// Same inputs as the "-1" read, but a separate contract call and DTO type.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-state-and-type-states-all")]
        [ProducesResponseType(typeof(IEnumerable<GetBOStateAndTypeStatesAllOutputDto>), 200)]
        public IEnumerable<GetBOStateAndTypeStatesAllOutputDto> GetBOStateAndTypeStatesAll(
            string typeName, string groupName, string conceptName)
        {
            // Materialised with ToList before returning.
            return _externalObjectsSystem.GetBOStateAndTypeStatesAll(typeName, groupName, conceptName)
                .ReadToEnumerable<GetBOStateAndTypeStatesAllOutputDto>().ToList();
        }

        /// <summary>
        /// Lists links for a type in a given group and concept context.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-bo-type-links")]
        [ProducesResponseType(typeof(IEnumerable<GetBOTypeLinksOutputDto>), 200)]
        public IEnumerable<GetBOTypeLinksOutputDto> GetBOTypeLinks(string typeName, string groupName, string conceptName)
        {
            // Converted through ReadToEnumerable and copied into a List.
            return _externalObjectsSystem.GetBOTypeLinks(typeName, groupName, conceptName)
                .ReadToEnumerable<GetBOTypeLinksOutputDto>().ToList();
        }

        /// <summary>
        /// Reads classification settings for one type. update-classification-type-in-polynom writes
        /// the two flags that this read likely reflects.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-classification-type-in-polynom")]
        [ProducesResponseType(typeof(IEnumerable<GetClassificationTypeInPolynomOutputDto>), 200)]
        public IEnumerable<GetClassificationTypeInPolynomOutputDto> GetClassificationTypeInPolynom(string typeName)
        {
            // Single-key read, converted and listed.
            return _externalObjectsSystem.GetClassificationTypeInPolynom(typeName)
                .ReadToEnumerable<GetClassificationTypeInPolynomOutputDto>().ToList();
        }

        /// <summary>
        /// Reads the integration settings for a type, the counterpart of integrate, update and
        /// disable-integration below.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-integration-type-with-polynom")]
        [ProducesResponseType(typeof(IEnumerable<GetIntegrationTypeWithPolynomOutputDto>), 200)]
        public IEnumerable<GetIntegrationTypeWithPolynomOutputDto> GetIntegrationTypeWithPolynom(string typeName)
        {
            // Converted and listed like the other single-key reads.
            return _externalObjectsSystem.GetIntegrationTypeWithPolynom(typeName)
                .ReadToEnumerable<GetIntegrationTypeWithPolynomOutputDto>().ToList();
        }

        /// <summary>
        /// Lists dependent attributes not yet integrated under the given type, group and concept.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-non-integrated-bo-dependent-attr-list")]
        [ProducesResponseType(typeof(IEnumerable<GetNonIntegratedBODependentAttrListOutputDto>), 200)]
        public IEnumerable<GetNonIntegratedBODependentAttrListOutputDto> GetNonIntegratedBODependentAttrList(
            string typeName, string groupName, string conceptName)
        {
            // The three names are forwarded unchanged.
            return _externalObjectsSystem.GetNonIntegratedBODependentAttrList(typeName, groupName, conceptName)
                .ReadToEnumerable<GetNonIntegratedBODependentAttrListOutputDto>().ToList();
        }

        /// <summary>
        /// The parameter here is named parentName, while other link actions use parentTypeName.
        /// Query keys must match these exact names.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-non-integrated-bo-dependent-link-attr-list")]
        [ProducesResponseType(typeof(IEnumerable<GetNonIntegratedBODependentLinkAttrListOutputDto>), 200)]
        public IEnumerable<GetNonIntegratedBODependentLinkAttrListOutputDto> GetNonIntegratedBODependentLinkAttrList(
            string typeName, string groupName, string conceptName, string parentName)
        {
            // ToList sits on the next line but still applies to the converted sequence.
            return _externalObjectsSystem.GetNonIntegratedBODependentLinkAttrList(
                    typeName, groupName, conceptName, parentName).ReadToEnumerable<GetNonIntegratedBODependentLinkAttrListOutputDto>()
                .ToList();
        }

        /// <summary>
        /// The independent counterpart needs only the type name.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-non-integrated-bo-independent-attr-list")]
        [ProducesResponseType(typeof(IEnumerable<GetNonIntegratedBOIndependentAttrListOutputDto>), 200)]
        public IEnumerable<GetNonIntegratedBOIndependentAttrListOutputDto> GetNonIntegratedBOIndependentAttrList(
            string typeName)
        {
            // Converted and listed.
            return _externalObjectsSystem.GetNonIntegratedBOIndependentAttrList(typeName)
                .ReadToEnumerable<GetNonIntegratedBOIndependentAttrListOutputDto>().ToList();
        }

        /// <summary>
        /// Uses parentName, consistent with the dependent variant above.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-non-integrated-bo-independent-link-attr-list")]
        [ProducesResponseType(typeof(IEnumerable<GetNonIntegratedBOIndependentLinkAttrListOutputDto>), 200)]
        public IEnumerable<GetNonIntegratedBOIndependentLinkAttrListOutputDto> GetNonIntegratedBOIndependentLinkAttrList(
            string typeName, string parentName)
        {
            // Both names are forwarded in the order declared.
            return _externalObjectsSystem.GetNonIntegratedBOIndependentLinkAttrList(typeName, parentName)
                .ReadToEnumerable<GetNonIntegratedBOIndependentLinkAttrListOutputDto>().ToList();
        }

        /// <summary>
        /// Returns every classification binding rule for a type, the same rules that add, update
        /// and delete act on.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-polynom-classification-binding-rules")]
        [ProducesResponseType(typeof(IEnumerable<GetPolynomClassificationBindingRulesOutputDto>), 200)]
        public IEnumerable<GetPolynomClassificationBindingRulesOutputDto> GetPolynomClassificationBindingRules(
            string typeName)
        {
            // Converted and listed.
            return _externalObjectsSystem.GetPolynomClassificationBindingRules(typeName)
                .ReadToEnumerable<GetPolynomClassificationBindingRulesOutputDto>().ToList();
        }

        /// <summary>
        /// Single-key read of the relation between a type and the external system.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("get-type-and-polynom-relation")]
        [ProducesResponseType(typeof(IEnumerable<GetTypeAndPolynomRelationOutputDto>), 200)]
        public IEnumerable<GetTypeAndPolynomRelationOutputDto> GetTypeAndPolynomRelation(string typeName)
        {
            // Converted and listed.
            return _externalObjectsSystem.GetTypeAndPolynomRelation(typeName)
                .ReadToEnumerable<GetTypeAndPolynomRelationOutputDto>().ToList();
        }

        /// <summary>
        /// A PUT that returns the contract's int. The update and disable actions for the same type
        /// return nothing.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("integrate-type-with-polynom")]
        [ProducesResponseType(typeof(int), 200)]
        public int IntegrateTypeWithPolynom(string typeName)
        {
            return _externalObjectsSystem.IntegrateTypeWithPolynom(typeName);
        }

        /// <summary>
        /// allowEdit arrives as a query or form boolean. Binding fails if the value cannot be
        /// parsed as a bool.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("set-bo-dependent-attribute-binding-rule")]
        [ProducesResponseType(200)]
        public void SetBODependentAttributeBindingRule(
            string typeName, string groupName, string conceptName, string attributeName,
            bool allowEdit, string bindingRule)
        {
            // The argument order puts attributeName before allowEdit and bindingRule, and this
            // must match the contract.
            _externalObjectsSystem.SetBODependentAttributeBindingRule(
                typeName, groupName, conceptName, attributeName, allowEdit, bindingRule);
        }

        /// <summary>
        /// Here the edit flag is named editingIsAllowed. Clients of this route must send that key,
        /// not allowEdit.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("set-bo-dependent-link-attr-binding-rule")]
        [ProducesResponseType(200)]
        public void SetBODependentLinkAttrBindingRule(
            string typeName, string groupName, string conceptName, string parentTypeName, string linkName, string attributeName,
            bool editingIsAllowed, string bindingRule)
        {
            _externalObjectsSystem.SetBODependentLinkAttrBindingRule(
                typeName, groupName, conceptName, parentTypeName, linkName, attributeName,
                editingIsAllowed, bindingRule);
        }

        /// <summary>
        /// Reorders a rule addressed by id. The order value is passed as given, with no range check
        /// here.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-independent-attr-binding-rule-order")]
        [ProducesResponseType(200)]
        public void SetBOIndependentAttrBindingRuleOrder(
            int boIndependentAttrBindingRuleId, int order)
        {
            _externalObjectsSystem.SetBOIndependentAttrBindingRuleOrder(
                boIndependentAttrBindingRuleId, order);
        }

        /// <summary>
        /// Same id-and-order shape as the route above, for link-attribute rules.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-independent-link-attr-binding-rule-order")]
        [ProducesResponseType(200)]
        public void SetBOIndependentLinkAttrBindingRuleOrder(
            int boIndependentLinkAttrBindingRuleId, int order)
        {
            _externalObjectsSystem.SetBOIndependentLinkAttrBindingRuleOrder(
                boIndependentLinkAttrBindingRuleId, order);
        }

        /// <summary>
        /// A POST with query values. A PUT on the same route string below takes one input object
        /// instead, so the HTTP verb selects the action.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("set-bo-key-attr-binding-rule")]
        [ProducesResponseType(200)]
        public void SetBOKeyAttrBindingRule(
            string typeName, string groupName, string conceptName, string bindingRule)
        {
            _externalObjectsSystem.SetBOKeyAttrBindingRule(
                typeName, groupName, conceptName, bindingRule);
        }

        /// <summary>
        /// Shares its route with the PUT overload near the end. Only the verb and the parameter
        /// shape differ.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("set-bo-link-binding-rule")]
        [ProducesResponseType(200)]
        public void SetBOLinkBindingRule(string typeName,
            string groupName, string conceptName, string childTypeName, string linkName, string bindingRule)
        {
            _externalObjectsSystem.SetBOLinkBindingRule(typeName,
                groupName, conceptName, childTypeName, linkName, bindingRule);
        }

        /// <summary>
        /// boPropertyName here corresponds to PropertyName in the PUT variant's input object.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("set-bo-link-quantity-binding-rule")]
        [ProducesResponseType(200)]
        public void SetBOLinkQuantityBindingRule(string typeName, string groupName, string conceptName,
            string childTypeName, string linkName, string boPropertyName, string bindingRule)
        {
            _externalObjectsSystem.SetBOLinkQuantityBindingRule(typeName, groupName, conceptName,
                childTypeName, linkName, boPropertyName, bindingRule);
        }

        /// <summary>
        /// Reorders a quantity rule by its int id.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-link-quantity-binding-rule-order")]
        [ProducesResponseType(200)]
        public void SetBOLinkQuantityBindingRuleOrder(
            int linkQuantityBindingRuleId, int order)
        {
            _externalObjectsSystem.SetBOLinkQuantityBindingRuleOrder(
                linkQuantityBindingRuleId, order);
        }

        /// <summary>
        /// The POST form of a route that also has a PUT form taking an input object.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("set-bo-state-binding-rule")]
        [ProducesResponseType(200)]
        public void SetBOStateBindingRule(string typeName, string groupName, string conceptName, string bindingRule)
        {
            _externalObjectsSystem.SetBOStateBindingRule(typeName, groupName, conceptName, bindingRule);
        }

        /// <summary>
        /// Unlike the other order setters, this one locates the rule by type, group and concept
        /// rather than by an id.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-type-binding-rule-order")]
        [ProducesResponseType(200)]
        public void SetBOTypeBindingRuleOrder(string typeName, string groupName, string conceptName, int order)
        {
            _externalObjectsSystem.SetBOTypeBindingRuleOrder(typeName, groupName, conceptName, order);
        }

        /// <summary>
        /// Addressed by id, and only group, concept and rule text can change. The type and
        /// attribute stay fixed.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-bo-independent-attr-binding-rule")]
        [ProducesResponseType(200)]
        public void UpdateBOIndependentAttrBindingRule(
            int boIndependentAttrBindingRuleId, string groupName, string conceptName, string bindingRule)
        {
            _externalObjectsSystem.UpdateBOIndependentAttrBindingRule(
                boIndependentAttrBindingRuleId, groupName, conceptName, bindingRule);
        }

        /// <summary>
        /// Changes only the allowEdit flag of an existing independent attribute.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-bo-independent-attribute")]
        [ProducesResponseType(200)]
        public void UpdateBOIndependentAttribute(string typeName, string attributeName, bool allowEdit)
        {
            _externalObjectsSystem.UpdateBOIndependentAttribute(typeName, attributeName, allowEdit);
        }

        /// <summary>
        /// The four-name key plus the new flag, in the same order as the add and delete actions.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-bo-independent-link-attr")]
        [ProducesResponseType(200)]
        public void UpdateBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName,
            string attributeName, bool allowEdit)
        {
            _externalObjectsSystem.UpdateBOIndependentLinkAttr(
                typeName, parentTypeName, linkName, attributeName, allowEdit);
        }

        /// <summary>
        /// Same shape as the independent attribute rule update, keyed by the link-attribute rule
        /// id.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-bo-independent-link-attr-binding-rule")]
        [ProducesResponseType(200)]
        public void UpdateBOIndependentLinkAttrBindingRule(
            int boIndependentLinkAttrBindingRuleId, string groupName, string conceptName, string bindingRule)
        {
            _externalObjectsSystem.UpdateBOIndependentLinkAttrBindingRule(
                boIndependentLinkAttrBindingRuleId, groupName, conceptName, bindingRule);
        }

        /// <summary>
        /// Replaces boStateValueOld with boStateValueNew for one state of the type in the given
        /// group and concept.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-bo-state-and-type-state")]
        [ProducesResponseType(200)]
        public void UpdateBOStateAndTypeState(string typeName, string groupName, string conceptName,
            string stateName, string boStateValueOld, string boStateValueNew)
        {
            _externalObjectsSystem.UpdateBOStateAndTypeState(
                typeName, groupName, conceptName, stateName, boStateValueOld, boStateValueNew);
        }

        /// <summary>
        /// The old group and concept locate the rule, and the new pair replaces them along with the
        /// rule text. Passing the same values in both pairs changes only the text.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-bo-type-binding-rule")]
        [ProducesResponseType(200)]
        public void UpdateBOTypeBindingRule(string typeName, string groupNameOld, string conceptNameOld,
            string groupNameNew, string conceptNameNew, string bindingRule)
        {
            _externalObjectsSystem.UpdateBOTypeBindingRule(typeName, groupNameOld, conceptNameOld,
                groupNameNew, conceptNameNew, bindingRule);
        }

        /// <summary>
        /// Sets two independent boolean flags for a type. Both must be supplied together.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-classification-type-in-polynom")]
        [ProducesResponseType(200)]
        public void UpdateClassificationTypeInPolynom(
            string typeName, bool onCreateVersion, bool onCreateCopy)
        {
            _externalObjectsSystem.UpdateClassificationTypeInPolynom(
                typeName, onCreateVersion, onCreateCopy);
        }

        /// <summary>
        /// The old and new pair semantics are the same as in update-bo-type-binding-rule.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-polynom-classification-binding-rule")]
        [ProducesResponseType(200)]
        public void UpdatePolynomClassificationBindingRule(string typeName, string groupNameOld, string conceptNameOld,
            string groupNameNew, string conceptNameNew, string bindingRule)
        {
            _externalObjectsSystem.UpdatePolynomClassificationBindingRule(typeName, groupNameOld,
                conceptNameOld, groupNameNew, conceptNameNew, bindingRule);
        }

        /// <summary>
        /// associationType is bound as a plain int. SwaggerFlags only describes it in the API docs
        /// using the enum, and no flag combination is validated here.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("update-type-with-polynom")]
        [ProducesResponseType(200)]
        public void UpdateTypeWithPolynom(string typeName, [SwaggerFlags(typeof(AssociationTypeWithPolynomEnum))] int associationType,
            bool allowNonBOObjects)
        {
            // The int is forwarded as received to the contract.
            _externalObjectsSystem.UpdateTypeWithPolynom(typeName, associationType, allowNonBOObjects);
        }

    //Пришлось создать новые методы для совместимости т.к. в прошлых версиях Web Api был другой формат входных параметров 
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("bo-type-binding-rule")]
        public IActionResult UpdateBOTypeBindingRule(UpdateBOTypeBindingRuleInputDto item)
        {
            // Unpacks the input object into the same contract call that
            // update-bo-type-binding-rule uses, mapping OldGroupName and OldConceptName to the
            // locating pair.
            _externalObjectsSystem.UpdateBOTypeBindingRule(item.TypeName, item.OldGroupName, item.OldConceptName, item.NewGroupName,
                item.NewConceptName, item.BindingRule);
            // Returns an explicit empty 200 through IActionResult, where the older void actions
            // rely on the framework default.
            return Ok();

        }

        /// <summary>
        /// Overloads the POST SetBOKeyAttrBindingRule by parameter type. The two share a route and
        /// are told apart by the PUT verb.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-key-attr-binding-rule")]
        public IActionResult SetBOKeyAttrBindingRule(SetBoKeyAttrBindingRuleInputDto item)
        {
            // The input object's four properties go to the same contract method, in the same order
            // as the POST form.
            _externalObjectsSystem.SetBOKeyAttrBindingRule(item.TypeName, item.GroupName, item.ConceptName, item.BindingRule);
            return Ok();
        }

        /// <summary>
        /// Overloads the POST state rule action on the same route, and the PUT verb selects this
        /// one.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-state-binding-rule")]
        public IActionResult SetBOStateBindingRule(SetBoStateBindingRuleInputDto item)
        {
            // Forwards the object's fields to the same contract call as the scalar form.
            _externalObjectsSystem.SetBOStateBindingRule(item.TypeName, item.GroupName, item.ConceptName, item.BindingRule);
            return Ok();
        }

        /// <summary>
        /// Its route, set-bo-attr-binding-rule, differs from the POST form's
        /// set-bo-dependent-attribute-binding-rule, although both call the same contract method.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-attr-binding-rule")]
        public IActionResult SetBODependentAttributeBindingRule(SetBoDependentAttributeBindingRuleInputDto item)
        {
            // AllowEdit is read from the input object and placed before BindingRule, as the
            // contract expects.
            _externalObjectsSystem.SetBODependentAttributeBindingRule(item.TypeName, item.GroupName, item.ConceptName,
                item.AttributeName, item.AllowEdit, item.BindingRule);
            return Ok();
        }

        /// <summary>
        /// Shares set-bo-link-binding-rule with the POST action. The verb decides which overload
        /// runs.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-link-binding-rule")]
        public IActionResult SetBOLinkBindingRule(SetBoLinkBindingRuleInputDto item)
        {
            // ChildTypeName and LinkName are forwarded between the three-part key and the rule
            // text.
            _externalObjectsSystem.SetBOLinkBindingRule(item.TypeName, item.GroupName, item.ConceptName, item.ChildTypeName,
                item.LinkName, item.BindingRule);
            return Ok();
        }

        /// <summary>
        /// Shares its route with the POST quantity action, but reads PropertyName from the object
        /// where the POST form takes boPropertyName.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-link-quantity-binding-rule")]
        public IActionResult SetBOLinkQuantityBindingRule(SetBoLinkQuantityBindingRuleInputDto item)
        {
            // All seven values go to the same contract method as the scalar form.
            _externalObjectsSystem.SetBOLinkQuantityBindingRule(item.TypeName, item.GroupName, item.ConceptName, item.ChildTypeName,
                item.LinkName, item.PropertyName, item.BindingRule);
            return Ok();
        }

        /// <summary>
        /// The method name differs from the POST variant's, but both end in the same contract call.
        /// Here the flag comes from AllowEdit instead of editingIsAllowed.
        /// </summary>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("set-bo-link-attribute-binding-rule")]
        public IActionResult SetBODependentAttrLinkBindingRule(SetBoDependentLinkAttrBindingRuleInputDto item)
        {
            // ParentTypeName, LinkName and AttributeName follow the three-part key, matching the
            // POST form's argument order.
            _externalObjectsSystem.SetBODependentLinkAttrBindingRule(item.TypeName, item.GroupName, item.ConceptName,
                item.ParentTypeName, item.LinkName, item.AttributeName, item.AllowEdit, item.BindingRule);
            // Returns an empty 200 once the contract call finishes without throwing.
            return Ok();
        }
    }
}
