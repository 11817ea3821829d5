using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models;

/// <summary>
/// Информация о главном объекте, вложенного в маршрут.
/// </summary>
public sealed class WorkflowRouteMainObject
{
    /// <summary>
    /// Id объекта.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Тип объекта.
    /// </summary>
    public string? Type { get; set; }

    /// <summary>
    /// Имя объекта.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Версия объекта.
    /// </summary>
    public string? Version { get; set; }

    /// <summary>
    /// Состояние объекта.
    /// </summary>
    public string? State { get; set; }

    /// <summary>
    /// Уровень доступа объекта.
    /// </summary>
    public AccessLevels AccessLevel { get; set; }

    /// <summary>
    /// Уровень блокировки объекта.
    /// </summary>
    public ObjectLockedVariants LockLevel { get; set; }

    /// <summary>
    /// Является ли главный объект документом.
    /// </summary>
    public bool IsDocument { get; set; }
}
