/*
 * Row of rules for a proxy use case: a command type and an application id. Then, for each of
 * attributes, structure and alt view, it holds an action enum paired with an int request flag.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetProxyUseCaseRulesOutputDto
    {
        [ColumnAttribute("_COMMAND")]
        public ProxyUseCaseRuleCommandTypes CommandType { get; set; }

        [ColumnAttribute("_APPLICATION")]
        public int Application { get; set; }

        [ColumnAttribute("_GET_ATTRIBUTES")]
        public ProxyUseCaseRuleActionsWhenGettingAttributes ActionWhenGettingAttributes { get; set; }

        /// <summary>
        /// Each NeedRequest property is a plain int placed after its action enum;
        /// SetProxyUseCaseRuleInputDto sends the same pairs back.
        /// </summary>
        [ColumnAttribute("_REQUEST_ATTRIBUTE")]
        public int NeedRequestForGettingAttributes { get; set; }

        [ColumnAttribute("_GET_STRUCTURE")]
        public ProxyUseCaseRuleActionsWhenGettingStructure ActionWhenGettingStructure { get; set; }

        [ColumnAttribute("_REQUEST_STRUCTURE")]
        public int NeedRequestForGettingStructure { get; set; }

        [ColumnAttribute("_GET_SV")]
        public ProxyUseCaseRuleActionsWhenGettingAltView ActionWhenGettingAltView { get; set; }

        [ColumnAttribute("_REQUEST_SV")]
        public int NeedRequestForGettingAltView { get; set; }
    }
}
