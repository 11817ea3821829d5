namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Варианты действия с атрибутами при получении прокси-объекта.
/// </summary>
public enum ProxyUseCaseRuleActionsWhenGettingAttributes
{
    /// <summary>
    /// Не получать.
    /// </summary>
    DoNotReceive,

    /// <summary>
    /// Получать.
    /// </summary>
    Receive
}
