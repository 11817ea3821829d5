namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Варианты состояния использования типового маршрута.
/// </summary>
public enum TypicalRouteUseStates
{
    /// <summary>Использование маршрута запрещено.</summary>
    NotAllowForUse,

    /// <summary>Использование маршрута разрешено.</summary>
    AllowForUse
}
