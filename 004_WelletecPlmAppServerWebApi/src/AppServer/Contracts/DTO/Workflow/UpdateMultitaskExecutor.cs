namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Изменяемый исполнитель мультизадания.
/// </summary>
public class UpdateMultitaskExecutor
{
    /// <summary> Id исполнителя мультизадания. </summary>
    public int ExecutorId { get; set; }

    public RouteExecutorDto? Executor { get; set; }

    public MultitaskSignRoleDto? SignRole { get; set; }
}
