namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Перечисление режимов получения типовых маршрутов.
/// </summary>
public enum GetTypicalRouteGroupModes
{
    /// <summary>Все.</summary>
    All,

    /// <summary>Вернуть все доступные.</summary>
    AllAllowed,

    /// <summary>Вернуть доступные только для текущего пользователя.</summary>
    AllowedForCurrentUser
}
