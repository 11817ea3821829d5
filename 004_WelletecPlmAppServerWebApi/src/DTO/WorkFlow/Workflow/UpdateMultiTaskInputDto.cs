/*
 * Request with the editable settings of a multi-task: task text, time limit and plan end, flags,
 * time constraint, quorum and appointer choice.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class UpdateMultiTaskInputDto
{
    public int MultiTaskId { get; set; }
    public string Task { get; set; }
    public int? TimeLimit { get; set; }
    public DateTime? PlanEnd { get; set; }
    public bool CanControl { get; set; }
    public bool IsActive { get; set; }
    public int? TimeConstraint { get; set; }
    public LimitPointTypes CheckBPStart { get; set; }
    public int Quorum { get; set; }
    /// <summary>
    /// Range(1, 2) checks the enum's underlying number, so only 1 and 2 pass; an omitted field
    /// keeps the Percentage initializer.
    /// </summary>
    [Range(1, 2)]
    public QuorumUnits QuorumUnit { get; set; } = QuorumUnits.Percentage;
    public bool RejectImmediate { get; set; }
    public AppointerWorkers AppointWorkers { get; set; }
    public bool CheckAccess { get; set; }
}
