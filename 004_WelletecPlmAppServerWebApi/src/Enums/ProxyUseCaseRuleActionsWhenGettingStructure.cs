/*
 * Rule action for structure: do not receive it (0, the default), add it (1), or replace the
 * document (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ProxyUseCaseRuleActionsWhenGettingStructure
    {
        [Display(Name = "Не получать")]
        DoNotReceive,

        [Display(Name = "Добавлять")]
        Add,

        [Display(Name = "Заменить документ")]
        Replace
    }
}
