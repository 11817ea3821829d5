namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// FT15480 Варианты действия с кешем модели при получении прокси-объекта.
/// </summary>
public enum ProxyUseCaseRuleActionsWhenGettingAltView
{
    /// <summary>
    /// Не формировать.
    /// </summary>
    DoNotForm,

    /// <summary>
    /// Формировать.
    /// </summary>
    Form
}
