/*
 * Value types of a task attribute: string (0, the default), integer, real number, and date with
 * time.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum TaskAttributeTypes
    {
        [Display(Name = "Строковый")]
        String,

        [Display(Name = "Целочисленный")]
        Integer,

        [Display(Name = "Вещественный")]
        RealNumber,

        [Display(Name = "Дата и время")]
        Date
    }
}
