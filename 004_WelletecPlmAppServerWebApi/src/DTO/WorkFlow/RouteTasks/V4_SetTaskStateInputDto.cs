using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

/// <summary>
/// Установка состояния для задачи.
/// </summary>
public sealed class V4_SetTaskStateInputDto
{
    /// <summary>
    /// Состояние, в которое будет переведена задача.
    /// </summary>
    [Required]
    public StageStates State { get; set; }

    /// <summary>
    /// Комментарий к изменению
    /// </summary>
    public string Message { get; set; } = string.Empty;
}
