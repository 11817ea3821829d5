using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает активную задержку автоопераций.
/// </summary>
public sealed class ActiveAutoOperationWait
{
    /// <summary>
    /// Идентификатор задержки автоопераций.
    /// </summary>
    [Column("_ID_ITEM")]
    public int Id { get; set; }
    /// <summary>
    /// Идентификатор маршрута, в рамках которого запущена задержка.
    /// </summary>
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }
}
