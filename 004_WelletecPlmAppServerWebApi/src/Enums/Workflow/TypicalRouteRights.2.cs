namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Тип прав на типовой маршрут.
/// </summary>
public enum TypicalRouteRights
{
    /// <summary>Никаких.</summary>
    None,

    /// <summary>Просмотр.</summary>
    Use,

    /// <summary>Просмотр и редактирование.</summary>
    UseAndEdit
}
