/*
 * Carries settings for creating a stage: task text, timing limits, control and transform flags, an
 * assignee given as a post, user or role, and a limit point type.
 */
using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class V4_CreateStageInputDto
{
    public string Task { get; set; }
    
    public int? CriticalTerm { get; set; }
    
    public DateTime? DatePlan { get; set; }
    
    public bool CanControl { get; set; }
    
    public bool IsActive { get; set; }
    
    public int? PostId { get; set; }
    
    public int? UserId { get; set; }
    
    public bool CanTransform { get; set; }
    
    public int? TimeConstraint { get; set; }
    
    /// <summary>
    /// Non-nullable, so an omitted value becomes the enum's zero member.
    /// </summary>
    public LimitPointTypes FromBpStart { get; set; }
    
    public int? RoleId { get; set; }
}
