/*
 * Request updating a sub-flow identified by the non-nullable SubFlowId; every other member except
 * Task is nullable, including UserId, TRouteId, the limits, dates and flags, and may arrive as
 * null.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class UpdateSubFlowInputDto
{
    public int SubFlowId { get; set; }
    public int? UserId { get; set; }
    public string Task { get; set; }
    public int? TimeLimit { get; set; }
    public DateTime? PlanEnd { get; set; }
    public bool? CanControl { get; set; }
    public bool? IsActive { get; set; }
    public bool? CanStopWith { get; set; }
    public bool? CanTransform { get; set; }
    public int? TRouteId { get; set; }
    public int? TimeConstraint { get; set; }
    public LimitPointTypes? FromBPStart { get; set; }
}
