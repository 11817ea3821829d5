namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Изменяемый исполнитель мультизадания.
/// </summary>
public class UpdateMultitaskExecutor
{
    public RouteExecutorDto? Executor { get; set; }
}
