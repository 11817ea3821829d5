namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Добавляемый исполнитель мультизадания.
/// </summary>
public class AddMultitaskExecutor
{
    public RouteExecutorDto? Executor { get; set; }

    public MultitaskSignRoleDto? SignRole { get; set; }
}
