using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

/// <summary>
/// Объект входящий параметров для создания новой стадии бизнес-процесса.
/// </summary>
public class AddRouteItemsSeqInputDto
{
    /// <summary>
    /// Идентификатор стадии, к которой необходимо привязать стрелку. Стадия, из которой будет идти стрелка.
    /// </summary>
    public int? FirstStageId { get; set; } = null;

    /// <summary>
    /// Идентификатор стадии, к которой необходимо привязать стрелку. Стадия куда будет входить стрелка.
    /// </summary>
    public int SecondStageId { get; set; }

    /// <summary>
    /// Тип последовательности.
    /// </summary>
    public RouteItemSequenceTypes Type { get; set; }
}
