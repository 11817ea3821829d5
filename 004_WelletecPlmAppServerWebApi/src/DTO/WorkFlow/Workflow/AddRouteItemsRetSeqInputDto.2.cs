namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

/// <summary>
/// Объект входящий параметров для создания новой стадии бизнес-процесса.
/// </summary>
public class AddRouteItemsRetSeqInputDto
{
    /// <summary>
    /// Идентификатор стадии, к которой необходимо привязать стрелку. Стадия, с которой будет идти сдвиг.
    /// </summary>
    public int FirstStageId { get; set; }

    /// <summary>
    /// Идентификатор стадии, к которой необходимо привязать стрелку. Стадия куда будет сдвиг.
    /// </summary>
    public int SecondStageId { get; set; }
}
