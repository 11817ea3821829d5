namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

/// <summary>
/// Either field may be sent; a null field means that kind of assignment is not being made.
/// </summary>
public sealed class SetStageExecutorInputDto
{
    /// <summary>
    /// Устанавливает исполнителя этапа.
    /// Присутствует в случае установки ответственного.
    /// </summary>
    public int? UserId { get; set; }

    /// <summary>
    /// Устанавливает должность для согласующего стадии.
    /// Присутствует в случае установки должности согласующего.
    /// </summary>
    public int? PostId { get; set; }
}
