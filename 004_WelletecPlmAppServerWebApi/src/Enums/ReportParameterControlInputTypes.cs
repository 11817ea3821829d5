/*
 * Input controls a report parameter can use: text box, number spinner, drop-down, list field,
 * check box, date picker, buffer editor and calculator, numbered from 0 in that order.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ReportParameterControlInputTypes
    {
        [Display(Name = "Поле ввода")]
        TextBox,

        [Display(Name = "Выбор числа")]
        SpinEdit,

        [Display(Name = "Выпадающий список")]
        ComboBox,

        [Display(Name = "Поле со списком")]
        ListBox,

        [Display(Name = "Логическое")]
        CheckBox,

        [Display(Name = "Выбор даты")]
        DatePicker,

        [Display(Name = "Редактор буфера")]
        SpeedButtonEdit,

        [Display(Name = "Калькулятор")]
        CalcEdit
    }
}
