/*
 * Reads the first object of type "DynamicStructure" from the query model and resolves its
 * selection settings. If the object has a positive CONFIGURATION_VERSION_ID, the stored
 * configuration and its quick parameter values are loaded from the database. Otherwise the rule,
 * the final product and the conditions are taken from the object itself and its "Parameters" link.
 * When the structure is dynamic, the collected QuickParameters are passed to the effectivity
 * system to build DynamicRule. The three flags are then read from the object in both branches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Effectivity;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.CommonModel;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Integration
{
    internal class SelectionParameters
    {
        public bool IsDynamicStructure { get; }

        public int RuleId { get; }
        public int FinalProductId { get; }

        public bool FixStructureIntoIntContext { get; }
        public bool UseIntegrationContext { get; }
        public bool ReturnObjectsWithoutPassedVersions { get; }

        public Rule DynamicRule { get; }
        public QuickParameters QuickParamValues { get; }
        public int VersionConfId { get; }

        public SelectionParameters(Model query, EffectivitySystem effectivity, DbSession db, int lockId)
        {
            var dynStruct = query.Objects.FirstOrDefault(x => "DynamicStructure".EqualsIgnoreCase(x.Type));
            // With no such object every property keeps its default (false, 0 or null), and the
            // flags below are never read.
            if (dynStruct is null)
            {
                IsDynamicStructure = false;
                return;
            }
            // Convert.ToInt32 turns a null value into 0, so a missing id selects the model-based
            // branch.
            VersionConfId = Convert.ToInt32(dynStruct["CONFIGURATION_VERSION_ID"]);
            if (VersionConfId > 0) // 전달된 id는 상세 정보를 옵션을 DB에 조회해야 함
            {
                var versionConfOption = DbLoodsmanSession.GetVersionConfOptions<DtoGetVersionConfOptions>(db, VersionConfId, lockId: lockId, resultSelector: Result.SingleOrDefault);
                if (versionConfOption is null)
                {
                    Error.ThrowObjectConfigurationNotExistsOrNoAccess(VersionConfId);
                }
                // For a stored configuration that is not dynamic, the ids, quick parameters and
                // DynamicRule stay at their defaults, but the flags are still read.
                IsDynamicStructure = Convert.ToBoolean(versionConfOption._IS_DYNAMIC_STRUCTURE);
                if (IsDynamicStructure)
                {
                    FinalProductId = versionConfOption._FINAL_PRODUCT_ID.GetValueOrDefault();
                    RuleId = versionConfOption._RULE_ID.GetValueOrDefault();
                    QuickParamValues = new QuickParameters();
                    var confQuickParams = DbLoodsmanSession.GetVersionConfQuickParamValues<List<DtoGetVersionConfQuickParamValues>>(db, VersionConfId, lockId: lockId, resultSelector: Result.List);
                    // Type 0 rows hold the state condition; SingleOrDefault throws if more than
                    // one exists.
                    var stateCondParam = confQuickParams.SingleOrDefault(x => x._PARAMTYPE == 0);
                    if (stateCondParam != null)
                    {
                        QuickParamValues.StateCondition = new QuickParameterValue(stateCondParam._PARAMVALUE, stateCondParam._ISANYVALUE);
                    }
                    // Type 1 rows become attribute conditions keyed by parameter name; a repeated
                    // name makes ToDictionary throw.
                    QuickParamValues.AttributeConditions = confQuickParams.Where(x => x._PARAMTYPE == 1).ToDictionary(x => x._PARAMNAME, x => new QuickParameterValue(x._PARAMVALUE, x._ISANYVALUE));
                    DynamicRule = effectivity.GetRule(RuleId, QuickParamValues);
                }
            }
            else // DynamicStructure – Model-based object. 이때 추가 파라미터 StateCondition и AttributeConditions происходит из объекта Parameters.
            {
                IsDynamicStructure = true;
                RuleId = Convert.ToInt32(dynStruct["RULE_ID"]);
                FinalProductId = Convert.ToInt32(dynStruct["FINAL_PRODUCT_ID"]);
                QuickParamValues = new QuickParameters();
                var paramsObj = dynStruct.Links.FirstOrDefault(x => "Parameters".EqualsIgnoreCase(x.Type));
                if (paramsObj != null)
                {
                    var stateCondition = paramsObj.Properties.Find("StateCondition");
                    if (stateCondition != null)
                    {
                        // Here the "any value" flag is derived from the text itself through
                        // IsAnyValue, whereas stored rows carry it as a separate column.
                        QuickParamValues.StateCondition = new QuickParameterValue(stateCondition.Value, IsAnyValue(stateCondition.Value));
                    }
                    // The attribute conditions come from the properties of the link's child
                    // object. Without a Parameters link they are never assigned, but the rule is
                    // still built.
                    QuickParamValues.AttributeConditions = paramsObj.Child.Properties.ToDictionary(x => x.Name, x => new QuickParameterValue(x.Value, IsAnyValue(x.Value)));
                }
                DynamicRule = effectivity.GetRule(RuleId, QuickParamValues);
            }

            FixStructureIntoIntContext = CommonModelNames.IsTrue(dynStruct["FIX_STRUCTURE"]);
            // A missing USE_INTEGRATION_CONTEXT counts as TRUE and a missing
            // RETURN_OBJECTS_WITHOUT_PASSED_VERSIONS as FALSE; FIX_STRUCTURE is passed as it
            // stands.
            UseIntegrationContext = CommonModelNames.IsTrue(dynStruct["USE_INTEGRATION_CONTEXT"] ?? "TRUE");
            ReturnObjectsWithoutPassedVersions = CommonModelNames.IsTrue(dynStruct["RETURN_OBJECTS_WITHOUT_PASSED_VERSIONS"] ?? "FALSE");
        }

        /// <summary>
        /// True only for the marker "ANY_VALUE", compared without regard to case, e.g. "any_value".
        /// </summary>
        private static bool IsAnyValue( string paramValue)
        {
            return "ANY_VALUE".EqualsIgnoreCase(paramValue);
        }
    }
}
