/*
 * Row for one task in a route's task list. It holds the operation id and state, the assigned role
 * or user, and the task text. It also holds send, start, critical and stop dates, the child
 * process and its state, and the stage type. Most of the transform, delegate and next-step
 * settings of the single-stage row appear here as nullable values. Every property except
 * HasReturnSequence is bound to a column through its Column attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class GetRouteTasksOutputDto
{
    [Column("_ID_OPERATION")]
    public int OperationId { get; set; }
    [Column("_STATE")]
    public StageStates State { get; set; }
    [Column("_ID_ROLE")]
    public int? RoleId { get; set; }
    [Column("_ROLENAME")]
    public string RoleName { get; set; }
    [Column("_ID_USER")]
    public int? UserId { get; set; }
    [Column("_USERNAME")]
    public string UserName { get; set; }
    [Column("_USER_FULLNAME")]
    public string UserFullName { get; set; }
    [Column("_TASK")]
    public string Task { get; set; }
    [Column("_DATE_SEND")]
    public DateTime? DateSend { get; set; }
    [Column("_DATE_START")]
    public DateTime? DateStart { get; set; }
    [Column("_TIME_LIMIT")]
    public int? TimeLimit { get; set; }
    /// <summary>
    /// PlanEnd is read from _DATE_CRITICAL.
    /// </summary>
    [Column("_DATE_CRITICAL")]
    public DateTime? PlanEnd { get; set; }
    [Column("_DATE_STOP")]
    public DateTime? DateStop { get; set; }
    [Column("_YOU")]
    public bool You { get; set; }
    [Column("_ID_CHILD")]
    public int? ChildId { get; set; }
    [Column("_IS_CHILD_TYPICAL")]
    public bool? IsChildTypical { get; set; }
    /// <summary>
    /// ChildState uses the process-level ProcessStates enum and is nullable, while State uses
    /// StageStates.
    /// </summary>
    [Column("_CHILD_STATE")]
    public ProcessStates? ChildState { get; set; }
    [Column("_TYPE")]
    public StageTypes Type { get; set; }
    [Column("_STOP")]
    public bool Stop { get; set; }
    [Column("_CANTRANSFORM")]
    public bool? CanTransform { get; set; }
    [Column("_TIME_PLAN")]
    public int? TimePlan { get; set; }
    [Column("_FROM_BPSTART")]
    public LimitPointTypes? FromBpStart { get; set; }
    [Column("_ACCEPT_ID")]
    public int? AcceptedId { get; set; }
    [Column("_ACCEPT_NAME")]
    public string AcceptName { get; set; }
    /// <summary>
    /// SignalRoleId and SignalRoleName read _SIGNROLE_ID and _SIGNROLE_NAME, the columns other rows
    /// expose as SignRole members.
    /// </summary>
    [Column("_SIGNROLE_ID")]
    public int? SignalRoleId { get; set; }
    [Column("_SIGNROLE_NAME")]
    public string SignalRoleName { get; set; }
    /// <summary>
    /// Numb is a non-nullable int here, while the stage, sub-flow and multi-task rows declare it
    /// int?.
    /// </summary>
    [Column("_NUMB")]
    public int Numb { get; set; }
    [Column("_ID_TBP_STAGE")]
    public int? TBpStageId { get; set; }
    [Column("_POSSIBLE_DEACTUATED")]
    public bool PossibleDeactuated { get; set; }
    [Column("_ACTUATED")]
    public bool Actuated { get; set; }
    [Column("_ASSIGN_OWNER")]
    public bool? AssignOwner { get; set; }
    [Column("_RESOLUTION")]
    public string Resolution { get; set; }
    [Column("_CANDELEGATE")]
    public bool? CanDelegate { get; set; }
    [Column("_NEXTSTEP")]
    public StageNextSteps? NextStep { get; set; }
    /// <summary>
    /// HasReturnSequence has no Column attribute, so it is not tied to any column name and stays
    /// false unless other code sets it.
    /// </summary>
    public bool HasReturnSequence { get; set; }
}
