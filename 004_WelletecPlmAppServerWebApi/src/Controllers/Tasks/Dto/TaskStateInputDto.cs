namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;

/// <summary>Входная модель для запроса смены состояния задачи</summary>
public class TaskStateInputDto
{
    /// <summary>ID задачи</summary>
    public int taskId { get; set; }

    /// <summary>Состояние задачи</summary>
    public int state { get; set; }

    /// <summary>Комментарий</summary>
    public string? comment { get; set; }
}
