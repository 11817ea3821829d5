namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

/// <summary>
/// Параметры для изменения задачи на подпроцесс.
/// </summary>
public sealed class V4_TransformStageToSubProcessInputDto
{
    /// <summary>
    /// Идентификатор типового бизнес-процесса, который использоваться как подпроцесс.
    /// </summary>
    public int? TypicalRouteId { get; set; }
}
