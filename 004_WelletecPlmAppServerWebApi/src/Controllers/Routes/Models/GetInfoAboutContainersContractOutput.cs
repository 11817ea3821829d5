/*
 * Row shape for container data: container id, task, the min and max stage numbers it spans, and
 * its state, each taken from the column its attribute names.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models;

public sealed class GetInfoAboutContainersContractOutput
{
    [Column("_CONTAINER_ID")]
    public int Id { get; set; }
    
    [Column("_TASK")]
    public string Task { get; set; }
    
    [Column("_MIN_STAGE_NUMB")]
    public int MinStageNumber { get; set; }
    
    [Column("_MAX_STAGE_NUMB")]
    public int MaxStageNumber { get; set; }
    
    [Column("_CONTAINER_STATE")]
    public RouteItemStates State { get; set; }
}
