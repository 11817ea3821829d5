namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

/// <summary>
/// Параметры для отправки задач исполнителям повторно.
/// </summary>
public sealed class V4_RollBackStagesInputDto
{
    /// <summary>
    /// Идентификаторы задач, которые необходимо отправить заново.
    /// </summary>
    public int[] StagesIds { get; set; }

    /// <summary>
    /// Defaults to empty when the request omits it, so it stays non-null unless null is sent.
    /// </summary>
    public string Message { get; set; } = string.Empty;
}
