namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;

/// <summary>
/// With [ApiController], SetState reads this from the request body. The lower-case names are the
/// JSON names it expects.
/// </summary>
public class TaskStateInputDto
{
    /// <summary>
    /// Идентификатор задачи
    /// </summary>
    public int taskId { get; set; }

    /// <summary>
    /// Присваиваемое состояние 
    /// </summary>
    public int state { get; set; }
    
    /// <summary>
    /// Комментарий
    /// </summary>
    public string? comment { get; set; }
}
