namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Возможные типы команд, возможно исполнение правил ПО.
/// </summary>
/// <remarks>
/// Старое название - ProxyUseCaseRuleCommandTypes.
/// </remarks>
public enum ProxyUseCaseRuleCommandTypes
{
    /// <summary>Взять информацию из интеграции.</summary>
    TakeInformationFromIntegration = 1,

    /// <summary>Вернуть и сохранить изменяемые объекты в интеграции.</summary>
    ReturnAndSaveMutableObjectToIntegration = 2,

    /// <summary>Сохранить документ, который открыт в приложении.</summary>
    SaveDocumentThatOpenInTheTool = 3
}
