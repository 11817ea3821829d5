/*
 * Picks detailed (1) or brief (2) letter information; no member is 0, so a default value matches
 * neither.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum LetterInfoModes
    {
        [Display(Name = "Подробная информация")]
        Detailed = 1,

        [Display(Name = "Краткая информация")]
        Brief
    }
}
