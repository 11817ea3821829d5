/*
 * Value types of auto-operation variables, 0 to 5: string (the default), integer, real, logical,
 * computed and list.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum AutoOperationVariablesTypes
    {
        [Display(Name = "Строковый")]
        String = 0,

        [Display(Name = "Целочисленный")]
        Integer,

        [Display(Name = "Вещественный")]
        RealNumber,

        [Display(Name = "Логический")]
        Logical,

        [Display(Name = "Вычисляемый")]
        Computed,

        [Display(Name = "Список")]
        List
    }
}
