/*
 * Where a script runs, with explicit codes 0 to 4: a user module (the default), a server report, a
 * workflow auto operation, a background conversion, or a server event.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ScriptWorkAreas
    {
        [Display(Name = "Модуль пользователя")]
        UserDefined = 0,

        [Display(Name = "Серверный отчет")]
        ServerReports = 1,

        [Display(Name = "Автоматическая операция")]
        WorkFlowAutoOperations = 2,

        [Display(Name = "Фоновالمикросервис")]
        BackgroundConversions = 3,

        /// <summary>
        /// Серверные события
        /// </summary>
        [Display(Name = "Серверные события")]
        ServerEvents = 4
    }
}
