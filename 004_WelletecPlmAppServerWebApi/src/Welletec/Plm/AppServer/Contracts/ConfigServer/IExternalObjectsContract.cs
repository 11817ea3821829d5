/*
 * Declares the WCF operations that bind object types to external business-object servers and map
 * their types, attributes, states and links to the external side. It also configures integration
 * of types with Polynom through binding rules. Several generations of the same operation coexist.
 * The first form identifies things by type and attribute names and usually returns object, a
 * numbered 2 form keys on an int classId, and a 3 form binds by type and server name only.
 * Binding-rule operations are grouped by type, group name and concept name, and most come in sets
 * of Add or Set, Get, Update and Del sharing that key.
 */
using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Отвечает за внешние объекты.
    /// </summary>
    [ServiceContract]
    public interface IExternalObjectsContract
    {
        /// <summary>
        /// Unbinding takes only the bindId of a binding, while binding takes the type and server
        /// names.
        /// </summary>
        [OperationContract()]
        object UnBindServerFromType(int bindId);
        /// <summary>
        /// Unmapping addresses the mapping by type and attribute name only, without the external
        /// attribute that MapPDMAttrToBOAttr takes.
        /// </summary>
        [OperationContract()]
        object UnMapPDMAttr(string stType, string stAttr);
        [OperationContract()]
        object BindServerToType(string stType, string stServer, string boClass, string productSource);
        /// <summary>
        /// Extends BindServerToType with a stateSource argument and returns void instead of object.
        /// UpdateServerToTypeBound2 adds the same argument to the update.
        /// </summary>
        [OperationContract()]
        void BindServerToType2(string stType, string stServer, string boClass, string productSource,
                                      string stateSource);
        /// <summary>
        /// Servers are deleted by name. NewBOServer and UpdateBOServer take the server, client,
        /// version, option flags and a connection string, and UpdateBOServer moves the name from
        /// stName to stNewName.
        /// </summary>
        [OperationContract()]
        object DelBOServer(string stName);
        [OperationContract()]
        TableResult GetBOServers();
        [OperationContract()]
        TableResult GetTypesBO();
        [OperationContract()]
        object UpdateServerToTypeBound(int bindId, string boClass, string productSource);
        [OperationContract()]
        void UpdateServerToTypeBound2(int bindId, string boClass, string productSource, string stateSource);
        [OperationContract()]
        object UpdateBOServer(string stName, string stNewName, string stServer, string stClient, string stVersion, int inOptions, string connectionString);
        [OperationContract()]
        object NewBOServer(string stName,string stServer, string stClient, string stVersion, int inOptions, string connectionString);
        [OperationContract()]
        object MapPDMAttrToBOAttr(string stType, string stAttr, string stObject);
        /// <summary>
        /// State mappings are keyed by type name, state name and external state value, so an update
        /// needs both the old and the new external value.
        /// </summary>
        [OperationContract()]
        void AddTypeStateBOState(string stType, string state, string boState);
        [OperationContract()]
        void UpdateTypeStateBOState(string stType, string state, string oldBoState, string newBoState);
        [OperationContract()]
        void DelTypeStateBOState(string stType, string state, string boState);
        [OperationContract()]
        TableResult GetTypeStateBOStates(string stType, string state);
        /// <summary>
        /// The 2 variants key on an int classId instead of a type name. AddTypeServerClass is the
        /// operation here that returns an int and takes the type, server and class names.
        /// </summary>
        [OperationContract()]
        void MapPDMAttrToBOAttr2(int classId, string attrName, string boAttr);
        [OperationContract()]
        void UnMapPDMAttr2(int classId, string attrName);
        /// <summary>
        /// The 3 variants bind, update and unbind by type and server names only. The node is passed
        /// through the update rather than at binding.
        /// </summary>
        [OperationContract()]
        void BindServerToType3(string typeName, string serverName);
        [OperationContract()]
        void UpdateServerToTypeBound3(string typeName, string serverName, string node);
        [OperationContract()]
        void UnBindServerFromType3(string typeName, string serverName);
        [OperationContract()]
        void AddTypeStateBOState2(int classId, string stateName, string boState);
        [OperationContract()]
        void UpdateTypeStateBOState2(int classId, string stateName, string oldBoState, string newBoState);
        [OperationContract()]
        void DelTypeStateBOState2(int classId, string stateName, string boState);
        [OperationContract()]
        TableResult GetClassStateBOStates(int classId, string stateName);
        [OperationContract()]
        TableResult GetClassAttrs(int classId);
        /// <summary>
        /// Creating a class takes its type and server by name. UpdateTypeServerClass and
        /// DeleteTypeServerClass take classId and have no type or server parameter to change.
        /// </summary>
        [OperationContract()]
        int AddTypeServerClass(string typeName, string serverName, string className, string boClass, string productSource, string stateSource, string node);
        [OperationContract()]
        void UpdateTypeServerClass(int classId, string className, string boClass, string productSource, string stateSource, string node);
        [OperationContract()]
        void DeleteTypeServerClass(int classId);
        [OperationContract()]
        TableResult GetTypeServer(string typeName);
        /// <summary>
        /// Links of a class are mapped per classId and typesLinkId, while the link-attribute
        /// operations below key on a linkBOId.
        /// </summary>
        [OperationContract()]
        TableResult GetTypeClassBOLinks(int classId);
        [OperationContract()]
        TableResult GetClassBOLinkAttrs(int linkBOId);
        /// <summary>
        /// Maps one type link to an external link code and a quantity code. UnMapClassBOLink needs
        /// only the class and link ids.
        /// </summary>
        [OperationContract()]
        int MapClassBOLink(int classId, int typesLinkId, string linkBOCode, string quantityBOCode);
        [OperationContract()]
        void UnMapClassBOLink(int classId, int typesLinkId);
        [OperationContract()]
        void MapClassBOLinkAttr(int linkBOId, string attrName, string attrLinkBOCode);
        [OperationContract()]
        void UnMapClassBOLinkAttr(int linkBOId, string attrName);
        /// <summary>
        /// Returns an int. The delete, update and ordering calls for these rules take an int
        /// boIndependentAttrBindingRuleId instead of names.
        /// </summary>
        [OperationContract]
        int AddBOIndependentAttrBindingRule(string typeName, string attributeName, string groupName, string conceptName, string bindingRule);
        /// <summary>
        /// Registering an independent attribute takes only type and attribute names.
        /// UpdateBOIndependentAttribute later sets its allowEdit flag.
        /// </summary>
        [OperationContract]
        void AddBOIndependentAttribute(string typeName, string attributeName);
        [OperationContract]
        void AddBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName, string attributeName);
        /// <summary>
        /// Link attributes are identified by four strings: type, parent type, link and attribute
        /// names. The same four are repeated across Add, Del, Get and Update.
        /// </summary>
        [OperationContract]
        int AddBOIndependentLinkAttrBindingRule(string typeName, string parentTypeName, string linkName, string attributeName, string groupName, string conceptName, string bindingRule);
        /// <summary>
        /// A state mapping here is keyed by type, group, concept and state name plus the external
        /// state value. The 1 and 2 delete and get forms differ by whether that value is passed.
        /// </summary>
        [OperationContract]
        void AddBOStateAndTypeState(string typeName, string groupName, string conceptName, string stateName, string boStateValue);
        /// <summary>
        /// Type binding rules are added with an int result but deleted and reordered by type, group
        /// and concept names. UpdateBOTypeBindingRule takes old and new group and concept names.
        /// </summary>
        [OperationContract]
        int AddBOTypeBindingRule(string typeName, string groupName, string conceptName, string bindingRule);
        [OperationContract]
        int AddPolynomClassificationBindingRule(string typeName, string groupName, string conceptName, string bindingRule);
        /// <summary>
        /// ClassifyTypeInPolynom and IntegrateTypeWithPolynom each take a type name and return an
        /// int. Their Disable, Get and Update counterparts also key on the type name alone.
        /// </summary>
        [OperationContract]
        int ClassifyTypeInPolynom(string typeName);
        /// <summary>
        /// Dependent attribute rules have no Add operation. They are written through
        /// SetBODependentAttributeBindingRule and removed by type, group, concept and attribute
        /// names.
        /// </summary>
        [OperationContract]
        void DelBODependentAttributeBindingRule(string typeName, string groupName, string conceptName, string attributeName);
        [OperationContract]
        void DelBODependentLinkAttrBindingRule(string typeName, string groupName, string conceptName, string parentTypeName, string linkName, string attributeName);
        [OperationContract]
        void DelBOIndependentAttrBindingRule(int boIndependentAttrBindingRuleId);
        [OperationContract]
        void DelBOIndependentAttribute(string typeName, string attributeName);
        [OperationContract]
        void DelBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName, string attributeName);
        [OperationContract]
        void DelBOIndependentLinkAttrBindingRule(int boIndependentLinkAttrBindingRuleId);
        /// <summary>
        /// Key attribute and state binding rules are addressed by type, group and concept alone.
        /// They have Set, Get and Del operations and no Add or ordering call.
        /// </summary>
        [OperationContract]
        void DelBOKeyAttrBindingRule(string typeName, string groupName, string conceptName);
        [OperationContract]
        void DelBOLinkBindingRule(string typeName, string groupName, string conceptName, string childTypeName, string linkName);
        /// <summary>
        /// Link quantity rules add a boPropertyName to the link key of type, group, concept, child
        /// type and link names.
        /// </summary>
        [OperationContract]
        void DelBOLinkQuantityBindingRule(string typeName, string groupName, string conceptName, string childTypeName, string linkName, string boPropertyName);
        [OperationContract]
        void DelBOStateAndTypeState1(string typeName, string groupName, string conceptName, string stateName);
        [OperationContract]
        void DelBOStateAndTypeState2(string typeName, string groupName, string conceptName, string stateName, string boStateValue);
        [OperationContract]
        void DelBOStateBindingRule(string typeName, string groupName, string conceptName);
        [OperationContract]
        void DelBOTypeBindingRule(string typeName, string groupName, string conceptName);
        [OperationContract]
        void DelPolynomClassificationBindingRule(string typeName, string groupName, string conceptName);
        [OperationContract]
        void DisableClassificationTypeInPolynom(string typeName);
        [OperationContract]
        void DisableIndependentIntegrationWithPolynom(string typeName);
        [OperationContract]
        void DisableIntegrationTypeWithPolynom(string typeName);
        [OperationContract]
        void EnableIndependentIntegrationWithPolynom(string typeName);
        [OperationContract]
        TableResult GetBODependentAttributeBindingRules(string typeName, string groupName, string conceptName);
        [OperationContract]
        TableResult GetBOIndependentAttrBindingRules(string typeName, string attributeName);
        [OperationContract]
        TableResult GetBOIndependentAttributes(string typeName);
        [OperationContract]
        TableResult GetBOIndependentAttributesWithBR(string typeName);
        [OperationContract]
        TableResult GetBOIndependentLinkAttrBindingRules(string typeName, string parentTypeName, string linkName, string attributeName);
        [OperationContract]
        TableResult GetBOIntegratedTypes();
        [OperationContract]
        TableResult GetBOKeyAttrBindingRule(string typeName, string groupName, string conceptName);
        [OperationContract]
        TableResult GetBOLinkAndQuantityBindingRules(string typeName, string groupName, string conceptName);
        [OperationContract]
        TableResult GetBOLinkBindingRules(string typeName, string groupName, string conceptName);
        [OperationContract]
        TableResult GetBOLinkQuantityBindingRules(string typeName, string groupName, string conceptName, string childTypeName, string linkName);
        [OperationContract]
        TableResult GetBOStateAndTypeStates1(string typeName, string groupName, string conceptName);
        [OperationContract]
        TableResult GetBOStateAndTypeStates2(string typeName, string groupName, string conceptName, string stateName);
        /// <summary>
        /// Takes the same key as GetBOStateAndTypeStates1, while the 2 form also narrows the read
        /// to one state name.
        /// </summary>
        [OperationContract]
        TableResult GetBOStateAndTypeStatesAll(string typeName, string groupName, string conceptName);
        [OperationContract]
        TableResult GetBOStateBindingRule(string typeName, string groupName, string conceptName);
        [OperationContract]
        TableResult GetBOTypeBindingRules(string typeName);
        [OperationContract]
        TableResult GetBOTypeLinks(string typeName, string groupName, string conceptName);
        /// <summary>
        /// Unlike its neighbours, this operation takes no arguments and returns a typed list of
        /// TypeAssociationDto instead of a TableResult.
        /// </summary>
        [OperationContract]
        List<global::AppServer.Contracts.DTO.ExternalObjects.TypeAssociationDto> GetTypesAssociationsInternal();
        [OperationContract]
        TableResult GetClassificationTypeInPolynom(string typeName);
        [OperationContract]
        TableResult GetIntegrationTypeWithPolynom(string typeName);
        /// <summary>
        /// The link forms of these lists take a single parent name rather than the parent type and
        /// link names used elsewhere.
        /// </summary>
        [OperationContract]
        TableResult GetNonIntegratedBODependentAttrList(string typeName, string groupName, string conceptName);
        [OperationContract]
        TableResult GetNonIntegratedBODependentLinkAttrList(string typeName, string groupName, string conceptName, string parentName);
        [OperationContract]
        TableResult GetNonIntegratedBOIndependentAttrList(string typeName);
        [OperationContract]
        TableResult GetNonIntegratedBOIndependentLinkAttrList(string typeName, string parentName);
        [OperationContract]
        TableResult GetPolynomClassificationBindingRules(string typeName);
        [OperationContract]
        TableResult GetTypeAndPolynomRelation(string typeName);
        [OperationContract]
        int IntegrateTypeWithPolynom(string typeName);
        /// <summary>
        /// Set forms for dependent rules take an allowEdit flag and the rule text together, so both
        /// are written in one call.
        /// </summary>
        [OperationContract]
        void SetBODependentAttributeBindingRule(string typeName, string groupName, string conceptName, string attributeName, bool allowEdit, string bindingRule);
        [OperationContract]
        void SetBODependentLinkAttrBindingRule(string typeName, string groupName, string conceptName, string parentTypeName, string linkName, string attributeName, bool allowEdit, string bindingRule);
        /// <summary>
        /// Ordering calls take an int order. Three of them key on an int id, but
        /// SetBOTypeBindingRuleOrder keys on type, group and concept names.
        /// </summary>
        [OperationContract]
        void SetBOIndependentAttrBindingRuleOrder(int boIndependentAttrBindingRuleId, int order);
        [OperationContract]
        void SetBOIndependentLinkAttrBindingRuleOrder(int boIndependentLinkAttrBindingRuleId, int order);
        [OperationContract]
        void SetBOKeyAttrBindingRule(string typeName, string groupName, string conceptName, string bindingRule);
        [OperationContract]
        void SetBOLinkBindingRule(string typeName, string groupName, string conceptName, string childTypeName, string linkName, string bindingRule);
        [OperationContract]
        void SetBOLinkQuantityBindingRule(string typeName, string groupName, string conceptName, string childTypeName, string linkName, string boPropertyName, string bindingRule);
        [OperationContract]
        void SetBOLinkQuantityBindingRuleOrder(int linkQuantityBindingRuleId, int order);
        [OperationContract]
        void SetBOStateBindingRule(string typeName, string groupName, string conceptName, string bindingRule);
        [OperationContract]
        void SetBOTypeBindingRuleOrder(string typeName, string groupName, string conceptName, int order);
        [OperationContract]
        void UpdateBOIndependentAttrBindingRule(int boIndependentAttrBindingRuleId, string groupName, string conceptName, string bindingRule);
        [OperationContract]
        void UpdateBOIndependentAttribute(string typeName, string attributeName, bool allowEdit);
        [OperationContract]
        void UpdateBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName, string attributeName, bool allowEdit);
        [OperationContract]
        void UpdateBOIndependentLinkAttrBindingRule(int boIndependentLinkAttrBindingRuleId, string groupName, string conceptName, string bindingRule);
        [OperationContract]
        void UpdateBOStateAndTypeState(string typeName, string groupName, string conceptName, string stateName, string boStateValueOld, string boStateValueNew);
        [OperationContract]
        void UpdateBOTypeBindingRule(string typeName, string groupNameOld, string conceptNameOld, string groupNameNew, string conceptNameNew, string bindingRule);
        /// <summary>
        /// Sets the version and copy flags of a type's Polynom classification in one call.
        /// </summary>
        [OperationContract]
        void UpdateClassificationTypeInPolynom(string typeName, bool onCreateVersion, bool onCreateCopy);
        [OperationContract]
        void UpdatePolynomClassificationBindingRule(string typeName, string groupNameOld, string conceptNameOld, string groupNameNew, string conceptNameNew, string bindingRule);
        /// <summary>
        /// Takes an int associationType and a bool allowNonBOObjects, which are set together by
        /// type name.
        /// </summary>
        [OperationContract]
        void UpdateTypeWithPolynom(string typeName, int associationType, bool allowNonBOObjects);
    }
}
