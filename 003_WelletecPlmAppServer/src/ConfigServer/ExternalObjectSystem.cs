/*
 * Exposes configuration operations for external (BO) servers and for integrating and classifying
 * types with Polynom, mostly as thin wrappers over DbLoodsmanSession calls on the shared db
 * session. Write operations call the database first and then MetaCacheSystem.UpdateCache, so the
 * cached metadata catches up only after a write has gone through. Binding-rule writes parse the
 * JSON before touching the database. Add operations, and the classification update, first read the
 * existing (group, concept) pairs and pick a free group name. Older method names do no work and
 * pass their own name, sometimes with a replacement's name, to Error helpers. GetTypesAssociations
 * builds its DTO tree from the cache alone and serializes it.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;
using AppServer.Contracts.DTO.ExternalObjects;
using Welletec.Plm.AppServer.Polynom.Integration.Models;
using System.ComponentModel;
using System.Text.Json;

namespace Welletec.Plm.AppServer.ConfigServer
{
    /// <summary>
    /// Two kinds of method make up this contract. Live ones forward their arguments plus db to a
    /// DbLoodsmanSession call. Retired ones name a replacement member on this same class through
    /// nameof, so renaming a replacement also changes the name reported to callers.
    /// </summary>
    internal class ExternalObjectSystem : ServiceComponentBase, IExternalObjectsContract
    {
        /// <summary>
        /// Shared metadata cache. GetTypeServer and GetTypesAssociationsInternal read from it, and
        /// write methods refresh it after a successful database call.
        /// </summary>
        private MetaCacheSystem MetaCacheSystem { get; }
        /// <summary>
        /// The session provider and HTTP context accessor go straight to the base constructor. Only
        /// the cache is checked here.
        /// </summary>
        public ExternalObjectSystem(DbSessionProvider dbSessionProvider, MetaCacheSystem metaCacheSystem, IHttpContextAccessor httpContextAccessor)
            : base(dbSessionProvider, httpContextAccessor)
        {
            // A null cache fails at construction, so later calls such as UpdateCache never meet a
            // null here.
            MetaCacheSystem = metaCacheSystem ?? throw new ArgumentNullException(nameof(metaCacheSystem));
        }

        /// <summary>
        /// No database work is done. The method's own name goes to Error.ThrowMethodNotSupported,
        /// and whatever that yields is the result.
        /// </summary>
        public object NewBOServer(string stName, string stServer, string stClient, string stVersion, int inOptions, string connectionString)
        {
            return Error.ThrowMethodNotSupported(nameof(NewBOServer));
        }

        /// <summary>
        /// Updates a server record and refreshes the cache. It reports success with the constant 1
        /// and not with a value from the database.
        /// </summary>
        public object UpdateBOServer(string stName, string stNewName, string stServer, string stClient, string stVersion, int inOptions, string connectionString)
        {
            // The database call receives stName, stVersion, inOptions and connectionString in that
            // order.
            DbLoodsmanSession.CED_UpdateBOServer(db, stName, stVersion, inOptions, connectionString);	
            // The refresh comes after the write. If the database call throws, the cache is left as
            // it was.
            MetaCacheSystem.UpdateCache();
            return 1;
        }

        public object DelBOServer(string stName)
        {
            return Error.ThrowMethodNotSupported(nameof(DelBOServer));
        }

        /// <summary>
        /// Reads the server list straight from the database, not the cache, and shapes the rows
        /// with the plain MethodResult builder.
        /// </summary>
        public TableResult GetBOServers()
        {
            return DbLoodsmanSession.CVI_GetBOServers(db, MethodResult);
        }

        /// <summary>
        /// Retired. The error names GetBOIntegratedTypes as the method to use in its place.
        /// </summary>
        public TableResult GetTypesBO()
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(GetTypesBO), nameof(GetBOIntegratedTypes));
        }

        /// <summary>
        /// Checks the cache before asking the database. Types.Values is scanned in order, and the
        /// first type whose Name is ordinally equal to typeName counts; the match is
        /// case-sensitive.
        /// </summary>
        public TableResult GetTypeServer(string typeName)
        {
            var type = MetaCacheSystem.Types.Values.FirstOrDefault(x => x.Name == typeName);
            // For an unknown name, or a null typeName that matches no entry, the result is a
            // TableResult built from null, and the database is never called.
            if (type == null)
            {
                return new TableResult(null);
            }
            // The database query uses the name as given, not the cached type object found above.
            return DbLoodsmanSession.MD_GetServerNameForType(db, typeName, MethodResult);	
        }

        public object MapPDMAttrToBOAttr(string stType, string stAttr, string stObject)
        {
            return Error.ThrowMethodNotSupported(nameof(MapPDMAttrToBOAttr));
        }

        /// <summary>
        /// The replacement SetBODependentAttributeBindingRule is keyed by type, group and concept
        /// names rather than classId, so callers must change their arguments as well as the method
        /// name.
        /// </summary>
        public void MapPDMAttrToBOAttr2(int classId, string attrName, string boAttr)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(MapPDMAttrToBOAttr2), nameof(SetBODependentAttributeBindingRule));
        }

        public object UnMapPDMAttr(string stType, string stAttr)
        {
            return Error.ThrowMethodNotSupported(nameof(UnMapPDMAttr));
        }

        public void UnMapPDMAttr2(int classId, string attrName)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(UnMapPDMAttr2), nameof(DelBODependentAttributeBindingRule));
        }

        /// <summary>
        /// The three BindServerToType variants all point to IntegrateTypeWithPolynom, which takes
        /// only a type name. Server, class and source arguments have no counterpart there.
        /// </summary>
        public object BindServerToType(string type, string server, string boClass, string productSource)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(BindServerToType), nameof(IntegrateTypeWithPolynom));
        }

        public void BindServerToType2(string type, string server, string boClass, string productSource, string stateSource)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(BindServerToType2), nameof(IntegrateTypeWithPolynom));
        }

        public void BindServerToType3(string typeName, string serverName)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(BindServerToType3), nameof(IntegrateTypeWithPolynom));
        }

        /// <summary>
        /// The UpdateServerToTypeBound variants point to UpdateBOTypeBindingRule, except the third,
        /// which points to UpdateTypeWithPolynom.
        /// </summary>
        public object UpdateServerToTypeBound(int bindId, string boClass, string productSource)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(UpdateServerToTypeBound), nameof(UpdateBOTypeBindingRule));
        }

        public void UpdateServerToTypeBound2(int bindId, string boClass, string productSource, string stateSource)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(UpdateServerToTypeBound2), nameof(UpdateBOTypeBindingRule));
        }

        public void UpdateServerToTypeBound3(string typeName, string serverName, string node)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(UpdateServerToTypeBound3), nameof(UpdateTypeWithPolynom));
        }

        public object UnBindServerFromType(int bindId)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(UnBindServerFromType), nameof(DelBOTypeBindingRule));
        }

        public void UnBindServerFromType3(string typeName, string serverName)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(UnBindServerFromType3), nameof(DisableIntegrationTypeWithPolynom));
        }

        /// <summary>
        /// The first overloads of the type-state mapping calls name no successor. The second
        /// overloads point to the BO state and type state methods further down.
        /// </summary>
        public void AddTypeStateBOState(string type, string state, string boState)
        {
            Error.ThrowMethodNotSupported(nameof(AddTypeStateBOState));
        }

        public void AddTypeStateBOState2(int classId, string stateName, string boState)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(AddTypeStateBOState2), nameof(AddBOStateAndTypeState));
        }

        public void UpdateTypeStateBOState(string type, string state, string oldBoState, string newBoState)
        {
            Error.ThrowMethodNotSupported(nameof(UpdateTypeStateBOState));
        }

        public void UpdateTypeStateBOState2(int classId, string stateName, string oldBoState, string newBoState)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(UpdateTypeStateBOState2), nameof(UpdateBOStateAndTypeState));
        }

        public void DelTypeStateBOState(string type, string state, string boState)
        {
            Error.ThrowMethodNotSupported(nameof(DelTypeStateBOState));
        }

        public void DelTypeStateBOState2(int classId, string stateName, string boState)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(DelTypeStateBOState2), nameof(DelBOStateAndTypeState2));
        }

        /// <summary>
        /// Both state readers are retired. GetClassStateBOStates points to
        /// GetBOStateAndTypeStates1, which is keyed by type, group and concept.
        /// </summary>
        public TableResult GetTypeStateBOStates(string type, string state)
        {
            return Error.ThrowMethodNotSupported(nameof(GetTypeStateBOStates));
        }

        public TableResult GetClassStateBOStates(int classId, string stateName)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(GetClassStateBOStates), nameof(GetBOStateAndTypeStates1));
        }

        public TableResult GetClassAttrs(int classId)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(GetClassAttrs), nameof(GetBODependentAttributeBindingRules));
        }

        /// <summary>
        /// Class-level server bindings are replaced by type binding rules. Add, update and delete
        /// map to AddBOTypeBindingRule, UpdateBOTypeBindingRule and DelBOTypeBindingRule.
        /// </summary>
        public int AddTypeServerClass(string typeName, string serverName, string className, string boClass, string productSource, string stateSource, string node)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(AddTypeServerClass), nameof(AddBOTypeBindingRule));
        }

        public void UpdateTypeServerClass(int classId, string className, string boClass, string productSource, string stateSource, string node)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(UpdateTypeServerClass), nameof(UpdateBOTypeBindingRule));
        }

        public void DeleteTypeServerClass(int classId)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(DeleteTypeServerClass), nameof(DelBOTypeBindingRule));
        }

        public TableResult GetTypeClassBOLinks(int classId)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(GetTypeClassBOLinks), nameof(GetBOLinkAndQuantityBindingRules));
        }

        public TableResult GetClassBOLinkAttrs(int linkBOId)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(GetClassBOLinkAttrs), nameof(GetBODependentAttributeBindingRules));
        }

        /// <summary>
        /// The link mapping calls keyed by numeric ids point to the link and dependent link
        /// attribute binding-rule methods, which use names instead.
        /// </summary>
        public int MapClassBOLink(int classId, int typesLinkId, string linkBOCode, string quantityBOCode)
        {
            return Error.ThrowMethodNotSupportedUseNewMethod(nameof(MapClassBOLink), nameof(SetBOLinkBindingRule));
        }

        public void UnMapClassBOLink(int classId, int typesLinkId)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(UnMapClassBOLink), nameof(DelBOLinkBindingRule));
        }

        public void MapClassBOLinkAttr(int linkBOId, string attrName, string attrLinkBOCode)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(MapClassBOLinkAttr), nameof(SetBODependentLinkAttrBindingRule));
        }

        public void UnMapClassBOLinkAttr(int linkBOId, string attrName)
        {
            Error.ThrowMethodNotSupportedUseNewMethod(nameof(UnMapClassBOLinkAttr), nameof(DelBODependentLinkAttrBindingRule));
        }

        /// <summary>
        /// Read-only query for a type's integration settings. The cache is not consulted.
        /// </summary>
        public TableResult GetIntegrationTypeWithPolynom(string typeName)
        {
            return DbLoodsmanSession.BO_GetIntegrationTypeWithPolynom(db, typeName, MethodResult);
        }

        /// <summary>
        /// The binding-rule readers in this class use MethodResultUnicodeLongColumns with the
        /// _BINDING_RULE column name, where the other readers use MethodResult.
        /// </summary>
        public TableResult GetBOTypeBindingRules(string typeName)
        {
            return DbLoodsmanSession.BO_GetBOTypeBindingRules(db, typeName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// Returns the database's integer result, captured before the cache refresh so the refresh
        /// cannot change it.
        /// </summary>
        public int IntegrateTypeWithPolynom(string typeName)
        {
            var result = DbLoodsmanSession.BO_IntegrateTypeWithPolynom(db, typeName);
            MetaCacheSystem.UpdateCache();
            return result;
        }

        /// <summary>
        /// Same flow as IntegrateTypeWithPolynom, with the association type and the non-BO flag
        /// passed through unchanged.
        /// </summary>
        public int IntegrateTypeWithPolynomEx(string typeName, int associationType, bool allowNonBOObjects)
        {
            var result = DbLoodsmanSession.BO_IntegrateTypeWithPolynomEx(db, typeName, associationType, allowNonBOObjects);
            MetaCacheSystem.UpdateCache();
            return result;
        }

        /// <summary>
        /// Turns integration off for the type, then refreshes the cache.
        /// </summary>
        public void DisableIntegrationTypeWithPolynom(string typeName)
        {
            DbLoodsmanSession.BO_DisableIntegrationTypeWithPolynom(db, typeName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Changes the settings of an existing integration. There is no return value, and the cache
        /// is refreshed afterwards.
        /// </summary>
        public void UpdateTypeWithPolynom(string typeName, int associationType, bool allowNonBOObjects)
        {
            DbLoodsmanSession.BO_UpdateTypeWithPolynom(db, typeName, associationType, allowNonBOObjects);
            MetaCacheSystem.UpdateCache();
        }
        /// <summary>
        /// Finds a group name that, paired with the unchanged concept, is not yet in hashSet, using
        /// the set's equality for BindingRuleUniqueId. If the starting pair is free, its Group is
        /// returned unchanged, null included. Otherwise suffixes are tried in turn: with "Main"
        /// taken, and "Main (1)" taken too, the loop tries "Main (1)", then returns "Main (2)".
        /// </summary>
        private string GenerateUniqueGroupNameIfExists(BindingRuleUniqueId initialId, HashSet<BindingRuleUniqueId> hashSet)
        {
            var inGroup = initialId.Group;
            var serialNumber = 0;
            // The loop is capped at 1000 tries. After the thousandth, the last candidate, such as
            // "Main (1000)", is returned whether or not it is free.
            while (hashSet.Contains(initialId) && serialNumber < 1000)
            {
                serialNumber += 1;
                // Each suffix is built from the saved original group, so suffixes never pile up as
                // "Main (1) (2)". A blank or whitespace group produces "(1)", "(2)" and so on.
                initialId.Group = string.IsNullOrWhiteSpace(inGroup) ?
                                    $"({serialNumber})" :
                                    $"{inGroup} ({serialNumber})";
            }
            return initialId.Group;
        }

        /// <summary>
        /// Checks only that the JSON parses. The parsed rule is thrown away, and nothing is
        /// compared with the kind.
        /// </summary>
        private static void ValidateBindingRule(BindingRuleKind kind, string jsonContent)
        {
            try
            {
                // Runs before any database call in each caller, so a rule that fails to parse
                // never reaches the database.
                BindingRule.FromJson(jsonContent);
            }
            catch (JsonException ex)
            {
                // Only JsonException is turned into the format error. The error carries the
                // Description text of kind and the parser's message. Any other exception from
                // FromJson passes through unchanged.
                Error.ThrowWrongBingingRuleJsonFormat(Description.GetDescription(kind), ex.Message);
            }
        }

        /// <summary>
        /// Validates the rule, reads the type's existing rules, then stores the new one under a
        /// group name free for this concept. Example: with ("G", "C") already bound and none of its
        /// suffixed forms, a request for ("G", "C") is stored as ("G (1)", "C"). The integer from
        /// the database call is returned after the cache refresh.
        /// </summary>
        public int AddBOTypeBindingRule(string typeName, string groupName, string conceptName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.Type, bindingRule);
            // Rows come back typed as DtoBO_GetBOTypeBindingRules. Only their group and concept
            // names go into the set used for the uniqueness check.
            var ids = DbLoodsmanSession.BO_GetBOTypeBindingRules(db, typeName, Result.List<DtoBO_GetBOTypeBindingRules>)
                .Select(x => new BindingRuleUniqueId(x._GROUP_NAME, x._CONCEPT_NAME))
                .ToHashSet();
            var allocatedGroupName = GenerateUniqueGroupNameIfExists(new BindingRuleUniqueId(groupName, conceptName), ids);
            // The allocated group name is stored, not groupName, so callers should read the rules
            // back to learn the final group.
            var result = DbLoodsmanSession.BO_AddBOTypeBindingRule(db, typeName, allocatedGroupName, conceptName, bindingRule);
            MetaCacheSystem.UpdateCache();
            return result;
        }

        /// <summary>
        /// Validates and then updates the rule. The new group and concept names are passed on as
        /// given, with no suffix allocation.
        /// </summary>
        public void UpdateBOTypeBindingRule(string typeName, string groupNameOld, string conceptNameOld, string groupNameNew, string conceptNameNew, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.Type, bindingRule);
            DbLoodsmanSession.BO_UpdateBOTypeBindingRule(db, typeName, groupNameOld, conceptNameOld, groupNameNew, conceptNameNew, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Only changes the rule's position and refreshes the cache. No JSON is involved, so
        /// nothing is validated.
        /// </summary>
        public void SetBOTypeBindingRuleOrder(string typeName, string groupName, string conceptName, int order)
        {
            DbLoodsmanSession.BO_SetBOTypeBindingRuleOrder(db, typeName, groupName, conceptName, order);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Deletes the rule named by type, group and concept, then refreshes the cache.
        /// </summary>
        public void DelBOTypeBindingRule(string typeName, string groupName, string conceptName)
        {
            DbLoodsmanSession.BO_DelBOTypeBindingRule(db, typeName, groupName, conceptName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// The key-attribute rule hangs off the type binding named by type, group and concept. Its
        /// JSON is checked under the KeyAttr kind before the write.
        /// </summary>
        public void SetBOKeyAttrBindingRule(string typeName, string groupName, string conceptName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.KeyAttr, bindingRule);
            DbLoodsmanSession.BO_SetBOKeyAttrBindingRule(db, typeName, groupName, conceptName, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOKeyAttrBindingRule(string typeName, string groupName, string conceptName)
        {
            DbLoodsmanSession.BO_DelBOKeyAttrBindingRule(db, typeName, groupName, conceptName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Reads the key-attribute rule of one type binding, with the _BINDING_RULE column passed
        /// to the long-text result builder.
        /// </summary>
        public TableResult GetBOKeyAttrBindingRule(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetBOKeyAttrBindingRule(db, typeName, groupName, conceptName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// State binding rule for one type binding. A parse failure reports the State kind's
        /// description.
        /// </summary>
        public void SetBOStateBindingRule(string typeName, string groupName, string conceptName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.State, bindingRule);
            DbLoodsmanSession.BO_SetBOStateBindingRule(db, typeName, groupName, conceptName, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOStateBindingRule(string typeName, string groupName, string conceptName)
        {
            DbLoodsmanSession.BO_DelBOStateBindingRule(db, typeName, groupName, conceptName);
            MetaCacheSystem.UpdateCache();
        }

        public TableResult GetBOStateBindingRule(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetBOStateBindingRule(db, typeName, groupName, conceptName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// Maps a type state to a BO state value for one type binding. The value is plain text
        /// rather than JSON, so there is no validation step.
        /// </summary>
        public void AddBOStateAndTypeState(string typeName, string groupName, string conceptName, string stateName, string boStateValue)
        {
            DbLoodsmanSession.BO_AddBOStateAndTypeState(db, typeName, groupName, conceptName, stateName, boStateValue);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Replaces boStateValueOld with boStateValueNew for the given state, then refreshes the
        /// cache.
        /// </summary>
        public void UpdateBOStateAndTypeState(string typeName, string groupName, string conceptName, string stateName, string boStateValueOld, string boStateValueNew)
        {
            DbLoodsmanSession.BO_UpdateBOStateAndTypeState(db, typeName, groupName, conceptName, stateName, boStateValueOld, boStateValueNew);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Takes no BO state value, unlike DelBOStateAndTypeState2, which also names the value to
        /// remove.
        /// </summary>
        public void DelBOStateAndTypeState1(string typeName, string groupName, string conceptName, string stateName)
        {
            DbLoodsmanSession.BO_DelBOStateAndTypeState1(db, typeName, groupName, conceptName, stateName);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOStateAndTypeState2(string typeName, string groupName, string conceptName, string stateName, string boStateValue)
        {
            DbLoodsmanSession.BO_DelBOStateAndTypeState2(db, typeName, groupName, conceptName, stateName, boStateValue);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// The three state readers differ only in their keys. Version 1 takes type, group and
        /// concept, version 2 adds stateName, and All uses the same keys as version 1.
        /// </summary>
        public TableResult GetBOStateAndTypeStates1(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetBOStateAndTypeStates1(db, typeName, groupName, conceptName, MethodResult);
        }

        public TableResult GetBOStateAndTypeStates2(string typeName, string groupName, string conceptName, string stateName)
        {
            return DbLoodsmanSession.BO_GetBOStateAndTypeStates2(db, typeName, groupName, conceptName, stateName, MethodResult);
        }

        public TableResult GetBOStateAndTypeStatesAll(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetBOStateAndTypeStatesAll(db, typeName, groupName, conceptName, MethodResult);
        }

        /// <summary>
        /// The link rule is keyed by the child type and link name under the parent's type binding.
        /// Its JSON is checked as the Link kind.
        /// </summary>
        public void SetBOLinkBindingRule(string typeName, string groupName, string conceptName, string childTypeName, string linkName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.Link, bindingRule);
            DbLoodsmanSession.BO_SetBOLinkBindingRule(db, typeName, groupName, conceptName, childTypeName, linkName, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOLinkBindingRule(string typeName, string groupName, string conceptName, string childTypeName, string linkName)
        {
            DbLoodsmanSession.BO_DelBOLinkBindingRule(db, typeName, groupName, conceptName, childTypeName, linkName);
            MetaCacheSystem.UpdateCache();
        }

        public TableResult GetBOLinkBindingRules(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetBOLinkBindingRules(db, typeName, groupName, conceptName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// Asks the result builder to treat two columns, the link rule and the quantity rule, as
        /// Unicode, since each row carries both.
        /// </summary>
        public TableResult GetBOLinkAndQuantityBindingRules(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetBOLinkAndQuantityBindingRules(db, typeName, groupName, conceptName, 
                MethodResultUnicodeColumns("_LINK_BINDING_RULE", "_QUANTITY_BINDING_RULE"));
        }

        /// <summary>
        /// The quantity rule adds boPropertyName to the link's key, so one link can hold several
        /// quantity rules.
        /// </summary>
        public void SetBOLinkQuantityBindingRule(string typeName, string groupName, string conceptName, string childTypeName, string linkName, string boPropertyName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.LinkQuantity, bindingRule);
            DbLoodsmanSession.BO_SetBOLinkQuantityBindingRule(db, typeName, groupName, conceptName, childTypeName, linkName, boPropertyName, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOLinkQuantityBindingRule(string typeName, string groupName, string conceptName, string childTypeName, string linkName, string boPropertyName)
        {
            DbLoodsmanSession.BO_DelBOLinkQuantityBindingRule(db, typeName, groupName, conceptName, childTypeName, linkName, boPropertyName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Reorders a quantity rule by its numeric id alone, with no type or link names needed.
        /// </summary>
        public void SetBOLinkQuantityBindingRuleOrder(int linkQuantityBindingRuleId, int order)
        {
            DbLoodsmanSession.BO_SetBOLinkQuantityBindingRuleOrder(db, linkQuantityBindingRuleId, order);
            MetaCacheSystem.UpdateCache();
        }

        public TableResult GetBOLinkQuantityBindingRules(string typeName, string groupName, string conceptName, string childTypeName, string linkName)
        {
            return DbLoodsmanSession.BO_GetBOLinkQuantityBindingRules(db, typeName, groupName, conceptName, childTypeName, linkName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// allowEdit is stored with the rule. The JSON is checked as DependentAttribute before the
        /// write.
        /// </summary>
        public void SetBODependentAttributeBindingRule(string typeName, string groupName, string conceptName, string attributeName, bool allowEdit, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.DependentAttribute, bindingRule);
            DbLoodsmanSession.BO_SetBODependentAttributeBindingRule(db, typeName, groupName, conceptName, attributeName, allowEdit, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBODependentAttributeBindingRule(string typeName, string groupName, string conceptName, string attributeName)
        {
            DbLoodsmanSession.BO_DelBODependentAttributeBindingRule(db, typeName, groupName, conceptName, attributeName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Like the dependent attribute rule, but the attribute belongs to the link from
        /// parentTypeName named linkName.
        /// </summary>
        public void SetBODependentLinkAttrBindingRule(string typeName, string groupName, string conceptName, string parentTypeName, string linkName, string attributeName, bool allowEdit, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.DependentLinkAttr, bindingRule);
            DbLoodsmanSession.BO_SetBODependentLinkAttrBindingRule(db, typeName, groupName, conceptName, parentTypeName, linkName, attributeName, allowEdit, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBODependentLinkAttrBindingRule(string typeName, string groupName, string conceptName, string parentTypeName, string linkName, string attributeName)
        {
            DbLoodsmanSession.BO_DelBODependentLinkAttrBindingRule(db, typeName, groupName, conceptName, parentTypeName, linkName, attributeName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// One reader serves dependent attribute rules. No separate reader for dependent link
        /// attribute rules is declared here.
        /// </summary>
        public TableResult GetBODependentAttributeBindingRules(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetBODependentAttributeBindingRules(db, typeName, groupName, conceptName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// Independent attributes are registered per type, with no group or concept and no JSON, so
        /// nothing is validated before the write.
        /// </summary>
        public void AddBOIndependentAttribute(string typeName, string attributeName)
        {
            DbLoodsmanSession.BO_AddBOIndependentAttribute(db, typeName, attributeName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Only the editability flag changes here. Binding rules for the attribute are managed by
        /// the IndependentAttrBindingRule methods.
        /// </summary>
        public void UpdateBOIndependentAttribute(string typeName, string attributeName, bool allowEdit)
        {
            DbLoodsmanSession.BO_UpdateBOIndependentAttribute(db, typeName, attributeName, allowEdit);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOIndependentAttribute(string typeName, string attributeName)
        {
            DbLoodsmanSession.BO_DelBOIndependentAttribute(db, typeName, attributeName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// The link-attribute counterpart of AddBOIndependentAttribute, keyed additionally by
        /// parent type and link name.
        /// </summary>
        public void AddBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName, string attributeName)
        {
            DbLoodsmanSession.BO_AddBOIndependentLinkAttr(db, typeName, parentTypeName, linkName, attributeName);
            MetaCacheSystem.UpdateCache();
        }

        public void UpdateBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName, string attributeName, bool allowEdit)
        {
            DbLoodsmanSession.BO_UpdateBOIndependentLinkAttr(db, typeName, parentTypeName, linkName, attributeName, allowEdit);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOIndependentLinkAttr(string typeName, string parentTypeName, string linkName, string attributeName)
        {
            DbLoodsmanSession.BO_DelBOIndependentLinkAttr(db, typeName, parentTypeName, linkName, attributeName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// The plain list uses MethodResult. The WithBR variant below includes binding-rule text,
        /// so it uses the long-Unicode builder.
        /// </summary>
        public TableResult GetBOIndependentAttributes(string typeName)
        {
            return DbLoodsmanSession.BO_GetBOIndependentAttributes(db, typeName, MethodResult);
        }

        public TableResult GetBOIndependentAttributesWithBR(string typeName)
        {
            return DbLoodsmanSession.BO_GetBOIndependentAttributesWithBR(db, typeName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// Uniqueness is checked only among rules of this type and attribute. The same (group,
        /// concept) pair on another attribute does not force a suffix.
        /// </summary>
        public int AddBOIndependentAttrBindingRule(string typeName, string attributeName, string groupName, string conceptName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.IndependentAttr, bindingRule);
            var ids = DbLoodsmanSession.BO_GetBOIndependentAttrBindingRules(db, typeName, attributeName, Result.List<DtoBO_GetBOIndependentAttrBindingRules>)
                .Select(x => new BindingRuleUniqueId(x._GROUP_NAME, x._CONCEPT_NAME))
                .ToHashSet();
            var allocatedGroupName = GenerateUniqueGroupNameIfExists(new BindingRuleUniqueId(groupName, conceptName), ids);
            int result = DbLoodsmanSession.BO_AddBOIndependentAttrBindingRule(db, typeName, attributeName, allocatedGroupName, conceptName, bindingRule);
            MetaCacheSystem.UpdateCache();
            return result;
        }

        /// <summary>
        /// Update is addressed by rule id. The given group name is stored as passed, with no suffix
        /// allocation.
        /// </summary>
        public void UpdateBOIndependentAttrBindingRule(int boIndependentAttrBindingRuleId, string groupName, string conceptName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.IndependentAttr, bindingRule);
            DbLoodsmanSession.BO_UpdateBOIndependentAttrBindingRule(db, boIndependentAttrBindingRuleId, groupName, conceptName, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// The order and delete calls for independent rules take only the rule id.
        /// </summary>
        public void SetBOIndependentAttrBindingRuleOrder(int boIndependentAttrBindingRuleId, int order)
        {
            DbLoodsmanSession.BO_SetBOIndependentAttrBindingRuleOrder(db, boIndependentAttrBindingRuleId, order);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOIndependentAttrBindingRule(int boIndependentAttrBindingRuleId)
        {
            DbLoodsmanSession.BO_DelBOIndependentAttrBindingRule(db, boIndependentAttrBindingRuleId);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Same flow as AddBOIndependentAttrBindingRule. The existing-pairs set is scoped to the
        /// type, parent type, link name and attribute.
        /// </summary>
        public int AddBOIndependentLinkAttrBindingRule(string typeName, string parentTypeName, string linkName, string attributeName, string groupName, string conceptName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.IndependentLinkAttr, bindingRule);
            var ids = DbLoodsmanSession.BO_GetBOIndependentLinkAttrBindingRules(db, typeName, parentTypeName, linkName, attributeName, Result.List<DtoBO_GetBOIndependentLinkAttrBindingRules>)
                .Select(x => new BindingRuleUniqueId(x._GROUP_NAME, x._CONCEPT_NAME))
                .ToHashSet();
            var allocatedGroupName = GenerateUniqueGroupNameIfExists(new BindingRuleUniqueId(groupName, conceptName), ids);
            int result = DbLoodsmanSession.BO_AddBOIndependentLinkAttrBindingRule(db, typeName, parentTypeName, linkName, attributeName, allocatedGroupName, conceptName, bindingRule);
            MetaCacheSystem.UpdateCache();
            return result;
        }

        /// <summary>
        /// Addressed by id. The JSON is checked as IndependentLinkAttr, and the names are passed as
        /// given.
        /// </summary>
        public void UpdateBOIndependentLinkAttrBindingRule(int boIndependentLinkAttrBindingRuleId, string groupName, string conceptName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.IndependentLinkAttr, bindingRule);
            DbLoodsmanSession.BO_UpdateBOIndependentLinkAttrBindingRule(db, boIndependentLinkAttrBindingRuleId, groupName, conceptName, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        public void SetBOIndependentLinkAttrBindingRuleOrder(int boIndependentLinkAttrBindingRuleId, int order)
        {
            DbLoodsmanSession.BO_SetBOIndependentLinkAttrBindingRuleOrder(db, boIndependentLinkAttrBindingRuleId, order);
            MetaCacheSystem.UpdateCache();
        }

        public void DelBOIndependentLinkAttrBindingRule(int boIndependentLinkAttrBindingRuleId)
        {
            DbLoodsmanSession.BO_DelBOIndependentLinkAttrBindingRule(db, boIndependentLinkAttrBindingRuleId);
            MetaCacheSystem.UpdateCache();
        }
        
        /// <summary>
        /// The readers below return stored rules for one independent attribute or link attribute,
        /// with the binding-rule column read as long Unicode.
        /// </summary>
        public TableResult GetBOIndependentAttrBindingRules(string typeName, string attributeName)
        {
            return DbLoodsmanSession.BO_GetBOIndependentAttrBindingRules(db, typeName, attributeName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        public TableResult GetBOIndependentLinkAttrBindingRules(string typeName, string parentTypeName, string linkName, string attributeName)
        {
            return DbLoodsmanSession.BO_GetBOIndependentLinkAttrBindingRules(db, typeName, parentTypeName, linkName, attributeName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// Lists the type's links for one type binding, straight from the database.
        /// </summary>
        public TableResult GetBOTypeLinks(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetBOTypeLinks(db, typeName, groupName, conceptName, MethodResult);
        }

        /// <summary>
        /// The four NonIntegrated readers list candidates not yet bound, scoped by binding, by
        /// binding and parent, by type, or by type and parent.
        /// </summary>
        public TableResult GetNonIntegratedBODependentAttrList(string typeName, string groupName, string conceptName)
        {
            return DbLoodsmanSession.BO_GetNonIntegratedBODependentAttrList(db, typeName, groupName, conceptName, MethodResult);
        }
        public TableResult GetNonIntegratedBODependentLinkAttrList(string typeName, string groupName, string conceptName, string parentName)
        {
            return DbLoodsmanSession.BO_GetNonIntegratedBODependentLinkAttrList(db, typeName, groupName, conceptName, parentName, MethodResult);
        }
        public TableResult GetNonIntegratedBOIndependentAttrList(string typeName)
        {
            return DbLoodsmanSession.BO_GetNonIntegratedBOIndependentAttrList(db, typeName, MethodResult);
        }
        public TableResult GetNonIntegratedBOIndependentLinkAttrList(string typeName, string parentName)
        {
            return DbLoodsmanSession.BO_GetNonIntegratedBOIndependentLinkAttrList(db, typeName, parentName, MethodResult);
        }

        /// <summary>
        /// Lists the integrated types. This is the replacement named by GetTypesBO.
        /// </summary>
        public TableResult GetBOIntegratedTypes()
        {
            return DbLoodsmanSession.BO_GetBOIntegratedTypes(db, MethodResult);
        }

        /// <summary>
        /// Turns on classification for the type, refreshes the cache and returns the database
        /// result.
        /// </summary>
        public int ClassifyTypeInPolynom(string typeName)
        {
            var result = DbLoodsmanSession.BO_ClassifyTypeInPolynom(db, typeName);
            MetaCacheSystem.UpdateCache();
            return result;
        }

        public void DisableClassificationTypeInPolynom(string typeName)
        {
            DbLoodsmanSession.BO_DisableClassificationTypeInPolynom(db, typeName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Both flags are stored as given. Which events they govern is decided by the database
        /// side.
        /// </summary>
        public void UpdateClassificationTypeInPolynom(string typeName, bool onCreateVersion, bool onCreateCopy)
        {
            DbLoodsmanSession.BO_UpdateClassificationTypeInPolynom(db, typeName, onCreateVersion, onCreateCopy);
            MetaCacheSystem.UpdateCache();
        }

        public TableResult GetClassificationTypeInPolynom(string typeName)
        {
            return DbLoodsmanSession.BO_GetClassificationTypeInPolynom(db, typeName, MethodResult);
        }

        /// <summary>
        /// Read-only query of how the type relates to Polynom, without the cache.
        /// </summary>
        public TableResult GetTypeAndPolynomRelation(string typeName)
        {
            return DbLoodsmanSession.BO_GetTypeAndPolynomRelation(db, typeName, MethodResult);
        }
        /// <summary>
        /// Shares the _BINDING_RULE long-Unicode reading with the other rule readers.
        /// </summary>
        public TableResult GetPolynomClassificationBindingRules(string typeName)
        {
            return DbLoodsmanSession.BO_GetPolynomClassificationBindingRules(db, typeName, MethodResultUnicodeLongColumns("_BINDING_RULE"));
        }

        /// <summary>
        /// Same unique-group flow as AddBOTypeBindingRule, applied to classification rules. A bad
        /// rule is reported under the Type kind's description.
        /// </summary>
        public int AddPolynomClassificationBindingRule(string typeName, string groupName, string conceptName, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.Type, bindingRule);
            var ids = DbLoodsmanSession.BO_GetPolynomClassificationBindingRules(db, typeName, Result.List<DtoBO_GetPolynomClassificationBindingRules>)
                .Select(x => new BindingRuleUniqueId(x._GROUP_NAME, x._CONCEPT_NAME))
                .ToHashSet();
            var allocatedGroupName = GenerateUniqueGroupNameIfExists(new BindingRuleUniqueId(groupName, conceptName), ids);
            int result = DbLoodsmanSession.BO_AddPolynomClassificationBindingRule(db, typeName, allocatedGroupName, conceptName, bindingRule);
            MetaCacheSystem.UpdateCache();
            return result;
        }

        /// <summary>
        /// Unlike UpdateBOTypeBindingRule, this update also allocates a free group name for the new
        /// pair before writing.
        /// </summary>
        public void UpdatePolynomClassificationBindingRule(string typeName, string groupNameOld, string conceptNameOld, string groupNameNew, string conceptNameNew, string bindingRule)
        {
            ValidateBindingRule(BindingRuleKind.Type, bindingRule);
            var ids = DbLoodsmanSession.BO_GetPolynomClassificationBindingRules(db, typeName, Result.List<DtoBO_GetPolynomClassificationBindingRules>)
                .Select(x => new BindingRuleUniqueId(x._GROUP_NAME, x._CONCEPT_NAME))
                .ToHashSet();
            // Removing the rule's current pair first stops it clashing with itself. Renaming ("G",
            // "C") to ("G", "C") then keeps "G" instead of producing "G (1)".
            ids.Remove(new BindingRuleUniqueId(groupNameOld, conceptNameOld));
            // The suffixed name, if any, replaces groupNameNew in the write. The old names still
            // identify which row to change.
            var allocatedGroupName = GenerateUniqueGroupNameIfExists(new BindingRuleUniqueId(groupNameNew, conceptNameNew), ids);
            DbLoodsmanSession.BO_UpdatePolynomClassificationBindingRule(db, typeName, groupNameOld, conceptNameOld, allocatedGroupName, conceptNameNew, bindingRule);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Deletes by type, group and concept, then refreshes the cache.
        /// </summary>
        public void DelPolynomClassificationBindingRule(string typeName, string groupName, string conceptName)
        {
            DbLoodsmanSession.BO_DelPolynomClassificationBindingRule(db, typeName, groupName, conceptName);
            MetaCacheSystem.UpdateCache();
        }

        /// <summary>
        /// Serializes with default System.Text.Json options, so property names keep the DTOs' C#
        /// casing unless the DTOs set their own.
        /// </summary>
        public string GetTypesAssociations()
        {
            return JsonSerializer.Serialize(GetTypesAssociationsInternal());
        }

        /// <summary>
        /// Built only from MetaCacheSystem.TypeAssociations, with no database call. It reflects the
        /// cache as of the last UpdateCache.
        /// </summary>
        public List<TypeAssociationDto> GetTypesAssociationsInternal()
        {
            var typeAssociations = new List<TypeAssociationDto>();
            // Each association is mapped in cache order. A null association becomes a null entry
            // rather than being dropped.
            typeAssociations.AddRange(MetaCacheSystem.TypeAssociations.GetTypeAssociations().Select(MapTypeAssociation));
            return typeAssociations;
        }

        /// <summary>
        /// Chooses between two shapes of DTO by the integration flag.
        /// </summary>
        private TypeAssociationDto? MapTypeAssociation(TypeAssociation? type)
        {
            // Returns null rather than throwing on a missing association.
            if (type == null) return null;
            // The check uses == true, so only an integrated type gets server, association type,
            // non-BO flag and type bindings. On the other branch those properties keep their
            // defaults.
            if (type.IsIntegrated == true)
            {
                return new TypeAssociationDto()
                {
                    AllowNonBoObjects = type.AllowNonBoObjects,
                    AssociationType = type.AssociationType,
                    Id = type.Id,
                    Name = type.Name,
                    IsIntegrated = type.IsIntegrated,
                    HasIndependentAttributes = type.HasIndependentAttributes,
                    Server = type.Server,
                    TypeBindings = GetBOTypeBindings(type),
                    IndependentAttrAssociations = GetIndependentAttrAssociations(type),
                    IndependentLinkAttrAssociations = GetIndependentLinkAttrAssociations(type),
                };
            }
            else
            {
                // Independent attribute associations are filled for non-integrated types too, so
                // they appear whether or not the type is integrated.
                return new TypeAssociationDto()
                {
                    Id = type.Id,
                    Name = type.Name,
                    IsIntegrated = type.IsIntegrated,
                    HasIndependentAttributes = type.HasIndependentAttributes,
                    IndependentAttrAssociations = GetIndependentAttrAssociations(type),
                    IndependentLinkAttrAssociations = GetIndependentLinkAttrAssociations(type),
                };
            }
            
        }

        /// <summary>
        /// Turns independent integration on or off for a type. Each change is followed by a cache
        /// refresh.
        /// </summary>
        public void EnableIndependentIntegrationWithPolynom(string typeName)
        {
            DbLoodsmanSession.BO_EnableIndependentIntegrationWithPolynom(db, typeName);
            MetaCacheSystem.UpdateCache();
        }

        public void DisableIndependentIntegrationWithPolynom(string typeName)
        {
            DbLoodsmanSession.BO_DisableIndependentIntegrationWithPolynom(db, typeName);
            MetaCacheSystem.UpdateCache();
        }
        /// <summary>
        /// Copies each type binding and its nested rules into DTOs. A null TypeBindings gives an
        /// empty list, not null.
        /// </summary>
        private static List<TypeBindingDto> GetBOTypeBindings(TypeAssociation type)
        {
            var list = new List<TypeBindingDto>();
            list.AddRange(type.TypeBindings?.Select(tb => new TypeBindingDto()
            {
                Id = tb.Id,
                Order = tb.Order,
                ConceptName = tb.ConceptName,
                GroupName = tb.GroupName,
                BindingRule = GetBindingRule(tb.BindingRule),
                KeyAttrBindingRule = GetBindingRule(tb.KeyAttrBindingRule),
                StateAssociation = tb.StateAssociation == null? null: new()
                {
                    Id = tb.Id,
                    BindingRule = GetBindingRule(tb.StateAssociation.BindingRule),
                    StatesMap = tb.StateAssociation.StatesMap,
                },
                DependentAttrAssociations = GetDependentAttrAssociations(tb),
                DependentLinkAttrAssociations = GetDependentLinkAttrAssociations(tb),
                LinkAssociations = GetLinkAssociations(tb),
            }) ?? Enumerable.Empty<TypeBindingDto>());
            // A new list is always returned, so callers can add to it without affecting the cached
            // association.
            return list;
        }

        /// <summary>
        /// Turns a parsed BindingRule into its DTO, returning null for null. Each nested part that
        /// is null stays null instead of becoming an empty object.
        /// </summary>
        private static Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.BindingRuleDto? GetBindingRule(BindingRule? bindingRule)
        {
            if (bindingRule == null) return null;
            // Concept and path object types pass through ParseObjectType with "" as the fallback,
            // which yields 0. Property object types are passed directly, and a null there also
            // gives 0 because int.TryParse returns false.
            return new Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.BindingRuleDto()
            {
                Affiliation = bindingRule.Affiliation,
                Concept = bindingRule.Concept == null ? null : new Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.ConceptObjDto()
                {
                    AbsoluteCode = bindingRule.Concept.AbsoluteCode,
                    Name = bindingRule.Concept.Name,
                    ObjectType = ParseObjectType(bindingRule.Concept?.ObjectType ?? "")
                },
                Group = bindingRule.Group == null ? null : new Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.GroupObjDto()
                {
                    Name = bindingRule.Group.Name,
                    Location = bindingRule.Group.Location
                },
                Path = bindingRule.Path == null ? null : new List<Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.PathObjDto>(bindingRule.Path.Select(path => new Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.PathObjDto()
                {
                    Concept = path.Concept == null ? null : new Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.ConceptObjDto()
                    {
                        AbsoluteCode = path.Concept.AbsoluteCode,
                        Name = path.Concept.Name,
                        ObjectType = ParseObjectType(path.Concept?.ObjectType ?? "")
                    },
                    Link = path.Link == null ? null : new Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.LinkObjDto()
                    {
                        AbsoluteCode = path.Link.AbsoluteCode,
                        Name = path.Link.Name,
                    }
                })),
                Property = bindingRule.Property == null ? null : new Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.PropertyObjDto()
                {
                    Name = bindingRule.Property.Name,
                    AbsoluteCode = bindingRule.Property.AbsoluteCode,
                    Concept = bindingRule.Property.Concept == null ? null : new Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration.ConceptObjDto()
                    {
                        AbsoluteCode = bindingRule.Property.Concept.AbsoluteCode,
                        Name = bindingRule.Property.Concept.Name,
                        ObjectType = ParseObjectType(bindingRule.Property.Concept.ObjectType)
                    },
                    ObjectType = ParseObjectType(bindingRule.Property.ObjectType)
                },
            };
        }

        /// <summary>
        /// Copies the binding's dependent attribute associations, and an empty list replaces a null
        /// collection.
        /// </summary>
        private static List<DependentAttrAssociationDto> GetDependentAttrAssociations(TypeBinding tb)
        {
            var list = new List<DependentAttrAssociationDto>();
            list.AddRange(tb.DependentAttrAssociations?.Select(assoc => new DependentAttrAssociationDto()
            {
                AllowEdit = assoc.AllowEdit,
                BindingRuleId = assoc.BindingRuleId,
                Name = assoc.Name,
                BindingRule = GetBindingRule(assoc.BindingRule)
            }) ?? Enumerable.Empty<DependentAttrAssociationDto>());
            return list;
        }

        /// <summary>
        /// Carries link, parent and type-pair identifiers along with the rule, so a client can find
        /// the link the attribute sits on.
        /// </summary>
        private static List<DependentLinkAttrAssociationDto> GetDependentLinkAttrAssociations(TypeBinding tb)
        {
            var list = new List<DependentLinkAttrAssociationDto>();
            list.AddRange(tb.DependentLinkAttrAssociations?.Select(assoc => new DependentLinkAttrAssociationDto()
            {
                AllowEdit = assoc.AllowEdit,
                BindingRuleId = assoc.BindingRuleId,
                Name = assoc.Name,
                BindingRule = GetBindingRule(assoc.BindingRule),
                LinkId = assoc.LinkId,
                LinkName = assoc.LinkName,
                ParentId = assoc.ParentId,
                ParentName = assoc.ParentName,
                TypeAndTypeId = assoc.TypeAndTypeId,
            }) ?? Enumerable.Empty<DependentLinkAttrAssociationDto>());
            return list;
        }

        /// <summary>
        /// Each link DTO gets its own list of quantity attributes. A null collection at either
        /// level becomes an empty list.
        /// </summary>
        private static List<LinkAssociationDto> GetLinkAssociations(TypeBinding tb)
        {
            var list = new List<LinkAssociationDto>();
            list.AddRange(tb.LinkAssociations?.Select(assoc => new LinkAssociationDto()
            {
                LinkId = assoc.LinkId,
                LinkName = assoc.LinkName,
                ChildType = assoc.ChildType,
                IsQuantity = assoc.IsQuantity,
                BindingRule = GetBindingRule(assoc.BindingRule),
                QuantityAttrAssociations = new(assoc.QuantityAttrAssociations?.Select(quaAssoc => new QuantityAttrAssociationDto()
                {
                    Name = quaAssoc.Name,
                    Order = quaAssoc.Order,
                    BindingRule = GetBindingRule(quaAssoc.BindingRule),
                }) ?? Enumerable.Empty<QuantityAttrAssociationDto>()),
            }) ?? Enumerable.Empty<LinkAssociationDto>());
            return list;
        }

        /// <summary>
        /// Flattens each independent attribute with all of its rules, each keeping its own id,
        /// group, concept and order.
        /// </summary>
        private List<IndependentAttrAssociationDto> GetIndependentAttrAssociations(TypeAssociation type)
        {
            var list = new List<IndependentAttrAssociationDto>();
            list.AddRange(type.IndependentAttrAssociations?.Select(assoc => new IndependentAttrAssociationDto()
            {
                AllowEdit = assoc.AllowEdit,
                Name = assoc.Name,
                BindingRules = new(assoc.BindingRules?.Select(br => new IndependentAttrBindingDto()
                {
                    BindingRuleId = br.BindingRuleId,
                    ConceptName = br.ConceptName,
                    GroupName = br.GroupName,
                    Order = br.Order,
                    BindingRule = GetBindingRule(br.BindingRule),
                }) ?? Enumerable.Empty<IndependentAttrBindingDto>()),
            }) ?? Enumerable.Empty<IndependentAttrAssociationDto>());
            return list;
        }

        /// <summary>
        /// Same as GetIndependentAttrAssociations, with link and parent identifiers added for
        /// attributes that sit on a link.
        /// </summary>
        private List<IndependentLinkAttrAssociationDto> GetIndependentLinkAttrAssociations(TypeAssociation type)
        {
            var list = new List<IndependentLinkAttrAssociationDto>();
            list.AddRange(type.IndependentLinkAttrAssociations?.Select(assoc => new IndependentLinkAttrAssociationDto()
            {
                AllowEdit = assoc.AllowEdit,
                Name = assoc.Name,
                LinkId = assoc.LinkId,
                LinkName = assoc.LinkName,
                ParentId = assoc.ParentId,
                ParentName = assoc.ParentName,
                TypeAndTypeId = assoc.TypeAndTypeId,
                BindingRules = new(assoc.BindingRules?.Select(br => new IndependentAttrBindingDto()
                {
                    BindingRuleId = br.BindingRuleId,
                    ConceptName = br.ConceptName,
                    GroupName = br.GroupName,
                    Order = br.Order,
                    BindingRule = GetBindingRule(br.BindingRule),
                }) ?? Enumerable.Empty<IndependentAttrBindingDto>()),
            }) ?? Enumerable.Empty<IndependentLinkAttrAssociationDto>());
            return list;
        }

        /// <summary>
        /// Reads an object type stored as text. "12" gives 12, while "abc", null or a value outside
        /// the int range such as "99999999999" gives defValue, which is 0 unless a caller passes
        /// another.
        /// </summary>
        internal static int ParseObjectType(string objectType, int defValue = 0)
        {
            // Uses the default integer parsing, so surrounding whitespace is allowed: " 7" parses
            // as 7.
            if (int.TryParse(objectType, out int value))
            {
                return value;
            }
            return defValue;
        }

        /// <summary>
        /// Tags each validated rule category with the display text that ValidateBindingRule puts
        /// into its error. Changing a Description attribute changes the message users see.
        /// </summary>
        private enum BindingRuleKind
        {
            [Description("Тип")]
            Type = 0,
            [Description("Ключевой атрибут")]
            KeyAttr = 1,
            [Description("Состояние типа")]
            State = 2,
            [Description("Связь типов")]
            Link = 3,
            [Description("Количество связи типов")]
            LinkQuantity = 4,
            [Description("Зависимый атрибут типа")]
            DependentAttribute = 5,
            [Description("Зависимый атрибут связи типов")]
            DependentLinkAttr = 6,
            [Description("Независимый атрибут типа")]
            IndependentAttr = 7,
            [Description("Независимый атрибут связи типов")]
            IndependentLinkAttr = 8,
        }
    }
}
