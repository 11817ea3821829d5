/*
 * Rule action for an alternative view: do not format it (0, the default) or format it (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ProxyUseCaseRuleActionsWhenGettingAltView
    {
        [Display(Name = "Не форматировать")]
        DoNotForm,

        [Display(Name = "Форматировать")]
        Form
    }
}
