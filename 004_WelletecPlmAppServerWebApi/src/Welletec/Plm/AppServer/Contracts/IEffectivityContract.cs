/*
 * Declares the WCF service contract for effectivity data. This covers version structures,
 * occurrences and AbsOccurrence entries, version, occurrence and link effectivities, AbsLink
 * entries, effectivity rules with their components and parameters, fixed contexts, and dynamic
 * tree queries. Most entities follow one pattern: an Add or New call returns an Int32 id, Set, Upd
 * and Del calls take an id, and Get calls return a TableResult. Rule-based queries share the
 * ruleId, contextVersionId or fixedContextId inputs and pass quick parameter values as untyped
 * Object[]. GetDynamicTree and GetDynamicLinkedObjects are the only overloaded members, and their
 * newer forms set a Name ending in _V4 so the WCF operation names stay unique.
 */
using System;
using System.Runtime;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using CSharpFunctionalExtensions;
using System.Text.Json;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// WCF takes operation names from the method names here. Adding another overload requires its
    /// own OperationContract Name.
    /// </summary>
    [ServiceContract]
    public interface IEffectivityContract
    {
        /// <summary>
        /// GetStructures and GetEffs take no arguments and return their whole listings as a
        /// TableResult.
        /// </summary>
        [OperationContract]
        TableResult GetStructures();
        [OperationContract]
        TableResult GetEffs();
        [OperationContract]
        TableResult GetEffTypeAttributes(Int32 effTypeId);
        /// <summary>
        /// Returns an Int32. DelVersionStructure and AddOccurrence take a structureId, while
        /// SetVersionStructureState and AddAbsOccurrence use the name versionStructureId.
        /// </summary>
        [OperationContract]
        Int32 AddVersionStructure(Int32 versionId, Int32 structureTypeId);
        [OperationContract]
        void DelVersionStructure(Int32 structureId);
        [OperationContract]
        TableResult GetVersionStructures(Int32 versionId);
        /// <summary>
        /// Quantities are typed Double with a separate unitId string. UpdOccurrence replaces all
        /// three of them together.
        /// </summary>
        [OperationContract]
        Int32 AddOccurrence(Int32 structureId, Int32 versionId, Int32 linkTypeId, Double minQuantity, Double maxQuantity, String unitId);
        [OperationContract]
        void UpdOccurrence(Int32 occurrenceId, Double minQuantity, Double maxQuantity, String unitId);
        [OperationContract]
        void DelOccurrence(Int32 occurrenceId);
        [OperationContract]
        TableResult GetVersionStructure(Int32 versionId, Int32 structureTypeId);
        /// <summary>
        /// AddVersionEff takes an effTypeId, while AddVersionToEff takes an existing effId. Both
        /// return an Int32.
        /// </summary>
        [OperationContract]
        Int32 AddVersionEff(Int32 versionId, Int32 effTypeId);
        [OperationContract]
        Int32 AddVersionToEff(Int32 versionId, Int32 effId);
        /// <summary>
        /// Takes the version and effectivity ids as a pair rather than the Int32 returned by
        /// AddVersionEff.
        /// </summary>
        [OperationContract]
        void DelVersionEff(Int32 versionId, Int32 effId);
        [OperationContract]
        TableResult GetVersionEff(Int32 versionId);
        [OperationContract]
        TableResult GetEffVersions(Int32 effId);
        /// <summary>
        /// singleVersion is an Int32, not a Boolean, here and in SetEffRuleSingleVersion.
        /// </summary>
        [OperationContract]
        Int32 NewEffRule(String name, Int32 singleVersion);
        [OperationContract]
        void RenameEffRule(Int32 id, String name);
        [OperationContract]
        void SetEffRuleSingleVersion(Int32 id, Int32 singleVersion);
        /// <summary>
        /// MakeEffRuleCommon and MakeEffRuleOwn take only the rule id and carry no value.
        /// </summary>
        [OperationContract]
        void MakeEffRuleCommon(Int32 id);
        [OperationContract]
        void MakeEffRuleOwn(Int32 id);
        [OperationContract]
        void DelEffRule(Int32 id);
        [OperationContract]
        TableResult GetEffRules();
        /// <summary>
        /// Returns the new component's Int32 id. The SetRuleComponent, DelRuleComponent and
        /// GetRuleComponent calls below take that ruleComponentId.
        /// </summary>
        [OperationContract]
        Int32 AddRuleComponent(Int32 ruleId);
        /// <summary>
        /// Unlike most setters, this returns an Int32 rather than void.
        /// </summary>
        [OperationContract]
        Int32 SetRuleComponentPosition(Int32 ruleComponentId, Int32 position);
        [OperationContract]
        void SetRuleComponentExactStructure(Int32 ruleComponentId, Boolean exactStructure);
        /// <summary>
        /// Replaces the scope with a whole Int32[] of types in a single call.
        /// </summary>
        [OperationContract]
        void SetRuleComponentScope(Int32 ruleComponentId, Int32[] types);
        [OperationContract]
        void SetRuleComponentTypeDocScope(Int32 ruleComponentId, Int32 typeDocScope);
        [OperationContract]
        void DelRuleComponent(Int32 ruleComponentId);
        [OperationContract]
        TableResult GetRuleComponents(Int32 ruleId);
        [OperationContract]
        TableResult GetRuleComponentScope(Int32 ruleComponentId);
        /// <summary>
        /// A parameter value is keyed by component id, paramType and paramName;
        /// DelRuleComponentParamValue uses the same three keys. isAnyValue and isQuickChange travel
        /// with the value.
        /// </summary>
        [OperationContract]
        void SetRuleComponentParamValue(Int32 ruleComponentId, Int32 paramType, String paramName, String paramValue, Boolean isAnyValue, Boolean isQuickChange);
        [OperationContract]
        void DelRuleComponentParamValue(Int32 ruleComponentId, Int32 paramType, String paramName);
        [OperationContract]
        TableResult GetRuleComponentParams(Int32 ruleComponentId);
        [OperationContract]
        TableResult GetAllEffTypesAttributes();
        /// <summary>
        /// Occurrence attribute values are untyped Object with a unitId. Effectivity attribute
        /// values further down are plain strings without a unit.
        /// </summary>
        [OperationContract]
        void SetOccurrenceAttrValue(Int32 occurrenceId, String attrName, Object attrValue, String unitId);
        [OperationContract]
        void DelOccurrenceAttrValue(Int32 occurrenceId, String attrName);
        [OperationContract]
        TableResult GetOccurrenceAttrValues(Int32 occurrenceId);
        /// <summary>
        /// Image attributes are fetched one at a time by name, as a TableResult, separately from
        /// GetOccurrenceAttrValues.
        /// </summary>
        [OperationContract]
        TableResult GetOccurrenceImageAttrValue(Int32 occurrenceId, String attrName);
        [OperationContract]
        void SetVersionEffAttrValue(Int32 versionEffId, String attrName, String attrValue);
        [OperationContract]
        void DelVersionEffAttrValue(Int32 versionEffId, String attrName);
        /// <summary>
        /// Set and Del take a versionEffId, but this read takes a versionId.
        /// </summary>
        [OperationContract]
        TableResult GetVersionEffAttrValues(Int32 versionId);
        [OperationContract]
        void SetVersionEffContext(Int32 versionEffId, Int32 contextVersionId);
        /// <summary>
        /// Needs the occurrence, the effectivity type and a versionId. It returns the Int32 id used
        /// by SetOccurrenceEffContext and DelOccurrenceEff.
        /// </summary>
        [OperationContract]
        Int32 AddOccurrenceEff(Int32 occurrenceId, Int32 effTypeId, Int32 versionId);
        [OperationContract]
        void SetOccurrenceEffContext(Int32 occurrenceEffId, Int32 contextVersionId);
        [OperationContract]
        void DelOccurrenceEff(Int32 occurrenceEffId);
        [OperationContract]
        TableResult GetOccurrenceEff(Int32 occurrenceId);
        [OperationContract]
        void SetOccurrenceEffAttrValue(Int32 occurrenceEffId, String attrName, String attrValue);
        [OperationContract]
        void DelOccurrenceEffAttrValue(Int32 occurrenceEffId, String attrName);
        /// <summary>
        /// Keyed by occurrence and version together, not by occurrenceEffId.
        /// </summary>
        [OperationContract]
        TableResult GetOccurrenceEffAttrValues(Int32 occurrenceId, Int32 versionId);
        /// <summary>
        /// Takes a versionStructureId, an occurrenceId and an Int32[] of ids. This contract does
        /// not describe the order or meaning of that array.
        /// </summary>
        [OperationContract]
        Int32 AddAbsOccurrence(Int32 versionStructureId, Int32 occurrenceId, Int32[] ids);
        [OperationContract]
        void DelAbsOccurrence(Int32 absOccurrenceId);
        [OperationContract]
        TableResult GetAbsOccurrences(Int32 occurrenceId);
        [OperationContract]
        void SetAbsOccurrenceAttrValue(Int32 absOccurrenceId, String attrName, Object attrValue, String unitId);
        [OperationContract]
        void DelAbsOccurrenceAttrValue(Int32 absOccurrenceId, String attrName);
        [OperationContract]
        TableResult GetAbsOccurrenceAttrValues(Int32 absOccurrenceId);
        [OperationContract]
        TableResult GetAbsOccurrenceImageAttrValue(Int32 absOccurrenceId, String attrName);
        /// <summary>
        /// The AbsOccurrence calls mirror the occurrence calls above, with absOccurrenceId in place
        /// of occurrenceId.
        /// </summary>
        [OperationContract]
        Int32 AddAbsOccurrenceEff(Int32 absOccurrenceId, Int32 effTypeId, Int32 versionId);
        [OperationContract]
        void SetAbsOccurrenceEffContext(Int32 absOccurrenceEffId, Int32 contextVersionId);
        [OperationContract]
        void DelAbsOccurrenceEff(Int32 absOccurrenceEffId);
        [OperationContract]
        TableResult GetAbsOccurrenceEff(Int32 absOccurrenceId);
        [OperationContract]
        void SetAbsOccurrenceEffAttrValue(Int32 absOccurrenceEffId, String attrName, String attrValue);
        [OperationContract]
        void DelAbsOccurrenceEffAttrValue(Int32 absOccurrenceEffId, String attrName);
        [OperationContract]
        TableResult GetAbsOccurrenceEffAttrValues(Int32 absOccurrenceId, Int32 versionId);
        /// <summary>
        /// Several rule-based queries share ruleId, contextVersionId and the untyped
        /// quickParamValues array. This one also takes occurrenceIds and a fixedContextId.
        /// </summary>
        [OperationContract]
        TableResult GetEffectiveStructure(Int32 versionId, Int32 structureTypeId, Int32 ruleId, Int32 contextVersionId, Int32[] occurrenceIds, Object[] quickParamValues, Int32 fixedContextId);
        /// <summary>
        /// Finds the version by id and returns an Int32. The object forms below find it by type
        /// name and product and return a TableResult.
        /// </summary>
        [OperationContract]
        Int32 CheckVersionByEffRule(Int32 versionId, Int32 ruleId, Int32 contextVersionId, Object[] quickParamValues);
        [OperationContract]
        TableResult CheckObjectByEffRule(String typeName, String product, Int32 ruleId, Int32 contextVersionId, Object[] quickParamValues);
        /// <summary>
        /// Identical to CheckObjectByEffRule apart from the extra rootVersionId.
        /// </summary>
        [OperationContract]
        TableResult CheckObjectByEffRuleWithRootVersion(String typeName, String product, Int32 ruleId, Int32 contextVersionId, Object[] quickParamValues, Int32 rootVersionId);
        [OperationContract]
        TableResult GetVersionFixedContexts(Int32 versionId);
        /// <summary>
        /// Returns the fixed context id that Publish, Clear, Update, Delete and Copy take.
        /// CopyFixedContext returns void, so it does not report an id for the copy.
        /// </summary>
        [OperationContract]
        Int32 CreateFixedContext(Int32 versionId, Int32 structureTypeId, Int32 effRuleId, Int32 endVersionId);
        [OperationContract]
        void PublishFixedContext(Int32 fixedContextId, String name);
        [OperationContract]
        void ClearFixedContext(Int32 fixedContextId);
        [OperationContract]
        void UpdateFixedContext(Int32 fixedContextId, Int32 structureTypeId, Int32 effRuleId, Int32 endVersionId);
        [OperationContract]
        void DeleteFixedContext(Int32 fixedContextId);
        [OperationContract]
        void CopyFixedContext(Int32 sourceFixedContextId);
        /// <summary>
        /// Sets a quick parameter value on the fixed context rather than on a rule component. There
        /// is no isQuickChange argument here.
        /// </summary>
        [OperationContract]
        void SetFixedContextRuleQuickParamValue(Int32 fixedContextId, Int32 paramType, String paramName, String paramValue, Boolean isAnyValue);
        [OperationContract]
        TableResult GetFixedContexRuleQuickParamValues(Int32 fixedContextId);
        /// <summary>
        /// FixOccurrence and FixAbsOccurrence take a versionId. Their Unfix counterparts take only
        /// the context and occurrence ids.
        /// </summary>
        [OperationContract]
        void FixOccurrence(Int32 fixedContextId, Int32 occurrenceId, Int32 versionId);
        [OperationContract]
        void UnfixOccurrence(Int32 fixedContextId, Int32 occurrenceId);
        [OperationContract]
        void FixAbsOccurrence(Int32 fixedContextId, Int32 absOccurrenceId, Int32 versionId);
        [OperationContract]
        void UnfixAbsOccurrence(Int32 fixedContextId, Int32 absOccurrenceId);
        /// <summary>
        /// Sets the state by name, not by id. GetVersionStructureNextStates returns the candidate
        /// states as a table.
        /// </summary>
        [OperationContract]
        void SetVersionStructureState(Int32 versionStructureId, String stateName);
        [OperationContract]
        TableResult GetVersionStructureNextStates(Int32 versionStructureId);
        [OperationContract]
        TableResult GetTypeStateEffAccess(Int32 typeId, Int32 stateId);
        /// <summary>
        /// Returns the link effectivity id used by the SetLinkEffectivity and DeleteLinkEffectivity
        /// calls. The Get calls are keyed by linkId plus versionId.
        /// </summary>
        [OperationContract]
        Int32 AddLinkEffectivity(Int32 linkId, Int32 effectivityTypeId, Int32 versionId);
        [OperationContract]
        void SetLinkEffectivityFinalProduct(Int32 linkEffectivityId, Int32 versionId);
        [OperationContract]
        void DeleteLinkEffectivity(Int32 linkEffectivityId);
        [OperationContract]
        TableResult GetLinkVersionEffectivities(Int32 linkId, Int32 versionId);
        [OperationContract]
        void SetLinkEffectivityAttributeValue(Int32 linkEffectivityId, String attributeName, String attributeValue);
        [OperationContract]
        void DeleteLinkEffectivityAttributeValue(Int32 linkEffectivityId, String attributeName);
        [OperationContract]
        TableResult GetLinkEffectivityAttributeValues(Int32 linkId, Int32 versionId);
        /// <summary>
        /// Creates an AbsLink from a path of Int32 ids and returns its id. The AbsLink effectivity
        /// and attribute calls below take that id.
        /// </summary>
        [OperationContract]
        Int32 AddAbsLink(Int32[] path);
        [OperationContract]
        void DelAbsLink(Int32 absLinkId);
        [OperationContract]
        TableResult GetAbsLinks(Int32 linkId);
        [OperationContract]
        Int32 AddAbsLinkEffectivity(Int32 absLinkId, Int32 effectivityTypeId, Int32 versionId);
        [OperationContract]
        void SetAbsLinkEffectivityFinalProduct(Int32 absLinkEffectivityId, Int32 versionId);
        [OperationContract]
        void DelAbsLinkEffectivity(Int32 absLinkEffectivityId);
        [OperationContract]
        TableResult GetAbsLinkVersionEffectivity(Int32 absLinkId, Int32 versionId);
        [OperationContract]
        void SetAbsLinkEffectivityAttributeValue(Int32 absLinkEffectivityId, String attributeName, String attributeValue);
        [OperationContract]
        void DelAbsLinkEffectivityAttributeValue(Int32 absLinkEffectivityId, String attributeName);
        [OperationContract]
        TableResult GetAbsLinkEffectivityAttributeValues(Int32 absLinkId, Int32 versionId);
        /// <summary>
        /// AbsLink attribute values are untyped Object with a unitId, while AbsLink effectivity
        /// attribute values are strings.
        /// </summary>
        [OperationContract]
        void SetAbsLinkAttributeValue(Int32 absLinkId, String attributeName, Object attributeValue, String unitId);
        [OperationContract]
        void DelAbsLinkAttributeValue(Int32 absLinkId, String attributeName);
        [OperationContract]
        TableResult GetAbsLinkAttributeValues(Int32 absLinkId);
        [OperationContract]
        TableResult GetAbsLinkImageAttributeValue(Int32 absLinkId, String attributeName);
        /// <summary>
        /// Link types for the three directions arrive as strings whose format is not defined here.
        /// mode and options are plain Int32 values.
        /// </summary>
        [OperationContract]
        TableResult GetDynamicTree(Int32 versionId, Int32 ruleId, Int32 finalProductId, Int32[] path, Object[] quickParamValues, Int32 fixedContextId, String verticalDownLinkTypes, String verticalUpLinkTypes, String horizontalLinkTypes, Boolean exactStructure, Boolean needAttributes, Boolean onlyPassedVersions, Int32 mode, Int32 options);
        [OperationContract]
        TableResult GetDynamicLinkedObjects(Int32 versionId, Int32 ruleId, Int32 finalProductId, Int32[] path, Object[] quickParamValues, Int32 fixedContextId, String verticalDownLinkTypes, String verticalUpLinkTypes, String horizontalLinkTypes, Boolean exactStructure, Int32 mode, Int32 options);
        /// <summary>
        /// Версии 4.0+: дерево, связанные объекты и полное дерево с режимом вывода объектов конфигурации.
        /// </summary>
        [OperationContract(Name = "GetDynamicTree_V4")]
        TableResult GetDynamicTree(Int32 versionId, Int32 ruleId, Int32 finalProductId, Int32[] path, Object[] quickParamValues, Int32 fixedContextId, String verticalDownLinkTypes, String verticalUpLinkTypes, String horizontalLinkTypes, Boolean exactStructure, Boolean needAttributes, Boolean onlyPassedVersions, Int32 objectConfigurationOutputMode);
        /// <summary>
        /// This V4 overload replaces mode and options with objectConfigurationOutputMode. Its Name
        /// keeps it apart from the overload above.
        /// </summary>
        [OperationContract(Name = "GetDynamicLinkedObjects_V4")]
        TableResult GetDynamicLinkedObjects(Int32 versionId, Int32 ruleId, Int32 finalProductId, Int32[] path, Object[] quickParamValues, Int32 fixedContextId, String verticalDownLinkTypes, String verticalUpLinkTypes, String horizontalLinkTypes, Boolean exactStructure, Int32 objectConfigurationOutputMode);
        /// <summary>
        /// Takes a versionConfId and a single linkTypes string, with no path or fixedContextId.
        /// includeRootRow adds a flag the other tree calls lack.
        /// </summary>
        [OperationContract]
        TableResult GetDynamicFullTree(Int32 versionId, Int32 versionConfId, Int32 ruleId, Int32 finalProductId, Object[] quickParamValues, String linkTypes, Boolean exactStructure, Boolean includeRootRow, Boolean onlyPassedVersions, Int32 objectConfigurationOutputMode);
        /// <summary>
        /// Returns an Int32 for a fixed context built from a version, rule and final product.
        /// FixLink and FixAbsLink take a fixedContextId.
        /// </summary>
        [OperationContract]
        Int32 SetTempFixedContext(Int32 versionId, Int32 effRuleId, Int32 finalProductId);
        [OperationContract]
        void FixLink(Int32 fixedContextId, Int32 linkId, Int32 versionId);
        /// <summary>
        /// Unlike UnfixOccurrence and UnfixAbsLink, this unfix call also takes a versionId.
        /// </summary>
        [OperationContract]
        void UnfixLink(Int32 fixedContextId, Int32 linkId, Int32 versionId);
        [OperationContract]
        void FixAbsLink(Int32 fixedContextId, Int32 absLinkId, Int32 versionId);
        [OperationContract]
        void UnfixAbsLink(Int32 fixedContextId, Int32 absLinkId);
        /// <summary>
        /// Differs from SetRuleComponentParamValue by taking isNoValue instead of isQuickChange.
        /// </summary>
        [OperationContract]
        void SetRuleComponentParam(Int32 ruleComponentId, Int32 paramType, String paramName, String paramValue, Boolean isAnyValue, Boolean isNoValue);
        [OperationContract]
        TableResult GetRuleParams(Int32 ruleId);
        /// <summary>
        /// Works at rule level by ruleId, not per component. It carries isQuickChange and a default
        /// value with its defaultValueType.
        /// </summary>
        [OperationContract]
        void UpdateRuleParam(Int32 ruleId, Int32 paramType, String paramName, Boolean isQuickChange, Int32 defaultValueType, String defaultValue);
        /// <summary>
        /// The ii-prefixed calls repeat AddVersionEff, DelVersionEff and the version-effectivity
        /// setters with an extra rootVersionId argument.
        /// </summary>
        [OperationContract]
        Int32 iiAddVersionEff(Int32 versionId, Int32 rootVersionId, Int32 effTypeId);
        [OperationContract]
        void iiDelVersionFromEff(Int32 versionId, Int32 rootVersionId, Int32 effId);
        [OperationContract]
        void iiSetVersionEffContext(Int32 versionEffId, Int32 contextVersionId, Int32 rootVersionId);
        [OperationContract]
        void iiSetVersionEffAttrValue(Int32 versionEffId, String attrName, String attrValue, Int32 rootVersionId);
        [OperationContract]
        void iiDelVersionEffAttrValue(Int32 versionEffId, String attrName, Int32 rootVersionId);
    }
}
