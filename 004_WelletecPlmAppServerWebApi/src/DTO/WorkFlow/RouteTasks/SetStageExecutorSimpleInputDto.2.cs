namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

/// <summary>
/// Like the executor input, but it also carries an access-check flag.
/// </summary>
public sealed class SetStageExecutorSimpleInputDto
{
    /// <summary>
    /// Устанавливает исполнителя этапа.
    /// Присутствует в случае установки ответственного.
    /// </summary>
    public int? UserId { get; set; }

    /// <summary>
    /// Устанавливает должность для согласующего этапа.
    /// Присутствует в случае установки должности согласующего.
    /// </summary>
    public int? PostId { get; set; }

    /// <summary>
    /// Флаг проверки прав доступа (необходим с учётом WTSetStagePerformerConsiderAccessState).
    /// </summary>
    public bool CheckAccess { get; set; } = true;
}
