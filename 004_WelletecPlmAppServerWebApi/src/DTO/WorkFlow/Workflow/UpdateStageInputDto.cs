/*
 * Request to update one stage, identified by the non-nullable StageId; every other field except
 * Task is nullable, so the caller can send null instead of zero or false.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class UpdateStageInputDto
{
    public string Task { get; set; }
    public int? CriticalTerm { get; set; }
    public DateTime? DatePlan { get; set; }
    public bool? CanControl { get; set; }
    public bool? IsActive { get; set; }
    public int? RoleId { get; set; }
    public int? UserId { get; set; }
    public bool? CanTransform { get; set; }
    public int StageId { get; set; }
    public int? TimeConstraint { get; set; }
    public LimitPointTypes? FromBpStart { get; set; }
}
