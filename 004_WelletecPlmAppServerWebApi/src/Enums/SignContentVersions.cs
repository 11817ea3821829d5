/*
 * Selects which of three signed-content versions applies; FirstVersion is 0 and so the default.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum SignContentVersions
    {
        [Display(Name = "Первая версия")]
        FirstVersion,

        [Display(Name = "Вторая версия")]
        SecondVersion,

        [Display(Name = "Третья версия")]
        ThirdVersion
    }
}
