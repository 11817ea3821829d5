namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Варианты доступности подписывания.
/// </summary>
public enum AllowedSignRoleTypes
{
    /// <summary>
    /// Таким вариантом является как "Ограничения наследуются", так и "Не определено".
    /// </summary>
    AllowedToAll,

    /// <summary>
    /// Варианты доступности ЭП "Запрещено подписывать", "Доступно для проверки значения атрибута раздела".
    /// </summary>
    Prohibited,

    /// <summary>
    /// Варианты доступности ЭП "Доступно при выполнении условия", "Значение атрибута определяется разделом".
    /// </summary>
    AllowedWithRestrictions
}
