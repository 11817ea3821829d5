using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    /// <summary>
    /// Values start at 1, so a default (zero) instance matches no member; keep the explicit numbers
    /// when adding commands.
    /// </summary>
    public enum ProxyUseCaseRuleCommandTypes
    {
        /// <summary>
        /// Получение информации из интеграции
        /// </summary>
        [Display(Name = "Получение информации из прокси-модуля")]
        TakeInformationFromIntegration = 1,

        /// <summary>
        /// Возврат и сохранение в ЛПИ данных об изменяемом объекте
        /// </summary>
        [Display(Name = "Передача данных об изменяемом объекте")]
        ReturnAndSaveMutableObjectToIntegration = 2,

        /// <summary>
        /// Сохранить объект, открытый в приложении
        /// </summary>
        [Display(Name = "Сохранить объект, открытый в приложении")]
        SaveDocumentThatOpenInTheTool = 3
    }
}
