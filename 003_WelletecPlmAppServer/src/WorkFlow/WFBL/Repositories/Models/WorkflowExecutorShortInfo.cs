using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает модель краткой информации об исполнителе.
/// </summary>
public sealed class WorkflowExecutorShortInfo
{
    /// <summary>
    /// Идентификатор пользователя.
    /// </summary>
    [Column("_ID_USER")]
    public int? UserId { get; set; }
    /// <summary>
    /// Идентификатор должности.
    /// </summary>
    [Column("_ID_ROLE")]
    public int? PostId { get; set; }
    /// <summary>
    /// Идентификатор группы.
    /// </summary>
    [Column("_USER_GROUP_ID")]
    public int? GroupId { get; set; }
}
