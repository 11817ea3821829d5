namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

/// <summary>
/// Модель входного объекта контроллера WorkFlowInfoController метода GetOutcomingTasks
/// </summary>
public class GetOutcomingTasksInputDto
{
    /// <summary>
    /// Код пользователя
    /// </summary>
    public int UserId { get; set; }
    /// <summary>
    /// Массив состояний задач, которые необходимо включить в выборку.
    /// </summary>
    public int[]? StateList { get; set; }

    /// <summary>
    /// Массив дополнительных атрибутов задачи
    /// </summary>
    public string[]? AttrList { get; set; }
}
