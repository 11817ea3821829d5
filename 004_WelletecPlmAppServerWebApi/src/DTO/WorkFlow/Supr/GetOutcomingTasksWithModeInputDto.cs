namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

/// <summary>
/// Модель входного объекта контроллера WorkFlowInfoController метода GetOutcomingTasks
/// </summary>
public class GetOutcomingTasksWithModeInputDto : GetOutcomingTasksInputDto
{
    /// <summary>
    /// Режим перевода в список задач. 1 - обычный. 2 - задача в перечне с вычисляемыми полями.
    /// </summary>

    public int Mode { get; set; }
}
