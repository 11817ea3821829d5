namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Базовые/общие свойства мультизадания для обновления.
/// </summary>
public class UpdateRouteMultitaskDto
{
    /// <summary>
    /// Секция "Исполнители": добавление и изменение.
    /// </summary>
    public MultitaskExecutorsSectionDto? ExecutorsSection { get; set; }
}

/// <summary>
/// Исполнители мультизадания: добавляемые и изменяемые.
/// </summary>
public class MultitaskExecutorsSectionDto
{
    public AddMultitaskExecutor[]? AddExecutors { get; set; }

    public UpdateMultitaskExecutor[]? UpdateExecutors { get; set; }
}
