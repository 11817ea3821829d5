/*
 * Request writing one rule for the proxy use case given by ProxyUseCaseId: a command type, then,
 * for each of attributes, structure and alt view, an action enum and an int request flag. These
 * are the fields GetProxyUseCaseRulesOutputDto reads, minus Application.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class SetProxyUseCaseRuleInputDto
    {
        public int ProxyUseCaseId { get; set; }

        public ProxyUseCaseRuleCommandTypes CommandType { get; set; }

        public ProxyUseCaseRuleActionsWhenGettingAttributes ActionWhenGettingAttributes { get; set; }

        public int NeedRequestForGettingAttributes { get; set; }

        public ProxyUseCaseRuleActionsWhenGettingStructure ActionWhenGettingStructure { get; set; }

        public int NeedRequestForGettingStructure { get; set; }

        public ProxyUseCaseRuleActionsWhenGettingAltView ActionWhenGettingAltView { get; set; }

        public int NeedRequestForGettingAltView { get; set; }
    }
}
