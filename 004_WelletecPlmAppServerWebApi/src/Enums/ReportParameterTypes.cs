/*
 * Report parameter value types: five scalar kinds (integer, float, string, boolean, date) numbered
 * 0 to 4, then five list kinds picking object types, states, users, roles or special units,
 * numbered 5 to 9.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ReportParameterTypes
    {
        [Display(Name = "Целое")]
        Integer,

        [Display(Name = "Вещественное")]
        Float,

        [Display(Name = "Строковое")]
        String,

        [Display(Name = "Логическое")]
        Boolean,

        [Display(Name = "Дата")]
        Date,

        [Display(Name = "Типы объектов")]
        TypesList,

        [Display(Name = "Состояния")]
        StatesList,

        [Display(Name = "Пользователи")]
        UsersList,

        [Display(Name = "Роли")]
        RolesList,

        [Display(Name = "Особые подразделения")]
        UnitsList
    }
}
