namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Базовые/общие свойства стадии или подпроцесса для обновления.
/// </summary>
public class UpdateRouteStageOrSubFlowDto
{
    /// <summary>
    /// Секция "Исполнитель и должность/роль".
    /// </summary>
    public RouteExecutorDto? ExecutorSection { get; set; }
}
