namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Варианты действия со структурой при получении прокси-объекта.
/// </summary>
public enum ProxyUseCaseRuleActionsWhenGettingStructure
{
    /// <summary>
    /// Не получать.
    /// </summary>
    DoNotReceive,
    /// <summary>
    /// Добавить.
    /// </summary>
    Add,
    /// <summary>
    /// Заменить.
    /// </summary>
    Replace
}
