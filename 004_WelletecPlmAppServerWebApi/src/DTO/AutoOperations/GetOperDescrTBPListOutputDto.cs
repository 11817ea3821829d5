using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;

/// <summary>
/// Id comes from _ID_ROUTE, and State maps _WF_STATE onto TypicalRouteUseStates.
/// </summary>
public sealed class GetOperDescrTBPListOutputDto
{
    /// <summary>
    /// Ид типового БП
    /// </summary>
    [Column("_ID_ROUTE")]
    public int Id { get; set; }

    /// <summary>
    /// Наименование
    /// </summary>
    [Column("_ROUTENAME")]
    public string Name { get; set; }

    /// <summary>
    /// Состояние типового БП
    /// </summary>
    [Column("_WF_STATE")]
    public TypicalRouteUseStates State { get; set; }
}
