using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

/// <summary>
/// A route item that the process can be returned to.
/// </summary>
public class PossibleReturnRouteTask
{
    [Column("_ID_ITEM")]
    public int Id { get; set; }

    [Column("_ITEM_TYPE")]
    public StageTypes Type { get; set; }

    [Column("_ITEM_STATE")]
    public StageStates State { get; set; }

    /// <summary>
    /// Tells a task apart from other items, since a task can be gone to twice.
    /// </summary>
    [Column("_SEQ_TYPE")]
    public RouteItemSequenceTypes SeqType { get; set; } //Необходим для определения кнопки перейти к операции в случае задачи(её можно перейти дважды)

    [Column("_TASK")]
    public string? Task { get; set; }

    /// <summary>
    /// True when the current user may call the task right now.
    /// </summary>
    [Column("_ACTIVE")]
    public bool IsActive { get; set; } //Индикация, что этот в данный момент пользователь может вызвать задачу
}
