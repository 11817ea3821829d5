/*
 * Signature kind: enhanced (0, the default) or simple (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum SignTypes
    {
        [Display(Name = "Усиленная")]
        Strong,

        [Display(Name = "Простая")]
        Simple
    }
}
