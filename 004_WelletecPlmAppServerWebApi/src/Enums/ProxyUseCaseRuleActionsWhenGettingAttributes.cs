/*
 * Rule action for attributes: do not receive them (0, the default) or receive them (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ProxyUseCaseRuleActionsWhenGettingAttributes
    {
        [Display(Name = "Не получать")]
        DoNotReceive,

        [Display(Name = "Получать")]
        Receive
    }
}
