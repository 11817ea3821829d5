namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Базовые/общие свойства мультизадания для обновления.
/// </summary>
public class UpdateRouteMultitaskDto
{
    /// <summary>
    /// Секция "Исполнители": добавление и изменение.
    /// </summary>
    public UpdateMultitaskExecutorsSection? ExecutorsSection { get; set; }
}

/// <summary>
/// Исполнители мультизадания: добавляемые, изменяемые и удаляемые (по id исполнителя).
/// </summary>
public class UpdateMultitaskExecutorsSection
{
    public AddMultitaskExecutor[]? AddExecutors { get; set; }

    public UpdateMultitaskExecutor[]? UpdateExecutors { get; set; }

    public int[]? DeleteExecutorsIds { get; set; }
}
