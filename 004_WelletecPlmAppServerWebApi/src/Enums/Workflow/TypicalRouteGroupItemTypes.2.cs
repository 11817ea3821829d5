namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Варианты значений типов групп типовых маршрутов.
/// </summary>
public enum TypicalRouteGroupItemTypes
{
    /// <summary>Группа.</summary>
    Group = 0,

    /// <summary>Одиночный.</summary>
    Single = 1
}
