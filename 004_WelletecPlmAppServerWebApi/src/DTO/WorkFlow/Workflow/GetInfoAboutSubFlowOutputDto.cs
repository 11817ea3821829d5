/*
 * Row describing a stage that hosts a sub-flow. It holds the stage's task, dates and state, the
 * assigned role or user and mail, and the child process and its route name. It also holds flags
 * for stopping, transforming, owner assignment and auto-completion. Each property takes the column
 * named in its Column attribute, and StageId reads _ID_OPERATION like the single-stage row.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class GetInfoAboutSubFlowOutputDto
{
    [Column("_ID_OPERATION")]
    public int StageId { get; set; }
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }
    [Column("_TASK")]
    public string Task { get; set; }
    [Column("_CRITICALTERM")]
    public int? CriticalTerm { get; set; }
    [Column("_DATE_EXECUTION_PLAN")]
    public DateTime? DateExecutionPlan { get; set; }
    [Column("_DATE_SEND")]
    public DateTime? DateSend { get; set; }
    [Column("_DATE_START")]
    public DateTime? DateStart { get; set; }
    [Column("_DATE_STOP")]
    public DateTime? DateStop { get; set; }
    [Column("_POSSIBLE_DEACTUATED")]
    public bool PossibleDeactuated { get; set; }
    [Column("_ACTUATED")]
    public bool Actuated { get; set; }
    [Column("_STATE")]
    public StageStates State { get; set; }
    [Column("_ID_ROLE")]
    public int? RoleId { get; set; }
    [Column("_ROLE_NAME")]
    public string RoleName { get; set; }
    [Column("_ID_USER")]
    public int? UserId { get; set; }
    [Column("_USER_NAME")]
    public string UserName { get; set; }
    [Column("_USER_FULLNAME")]
    public string UserFullName { get; set; }
    [Column("_MAIL")]
    public string Mail { get; set; }
    /// <summary>
    /// ChildProcessId is a nullable int and can hold null; ChildRouteName, read from
    /// _CHILD_ROUTENAME, belongs with it.
    /// </summary>
    [Column("_ID_CHILD_PROC")]
    public int? ChildProcessId { get; set; }
    [Column("_CHILD_ROUTENAME")]
    public string ChildRouteName { get; set; }
    /// <summary>
    /// Stop and IsChildTypical are plain bools here, while the route-task row declares
    /// IsChildTypical as bool?.
    /// </summary>
    [Column("_STOP")]
    public bool Stop { get; set; }
    [Column("_IS_CHILD_TYPICAL")]
    public bool IsChildTypical { get; set; }
    [Column("_CANTRANSFORM")]
    public bool CanTransform { get; set; }
    [Column("_TIME_PLAN")]
    public int? TimePlan { get; set; }
    /// <summary>
    /// FromBpStart is nullable here, while the stage and multi-task rows declare it as a
    /// non-nullable enum.
    /// </summary>
    [Column("_FROM_BPSTART")]
    public LimitPointTypes? FromBpStart { get; set; }
    [Column("_ACCEPT_ID")]
    public int? AcceptId { get; set; }
    [Column("_ACCEPT_NAME")]
    public string AcceptName { get; set; }
    [Column("_SIGNROLE_ID")]
    public int? SignRoleId { get; set; }
    [Column("_SIGNROLE_NAME")]
    public string SignRoleName { get; set; }
    [Column("_ASSIGN_OWNER")]
    public bool AssignOwner { get; set; }
    [Column("_ID_TBP_STAGE")]
    public int? TBPStageId { get; set; }
    [Column("_NUMB")]
    public int? Numb { get; set; }
    [Column("_RECEIVED")]
    public bool Received { get; set; }
    [Column("_RESOLUTION")]
    public string Resolution { get; set; }
    /// <summary>
    /// IsAutoCompletion appears only in this row among the workflow output rows in this folder.
    /// </summary>
    [Column("_IS_AUTO_COMPLETION")]
    public bool IsAutoCompletion { get; set; }
}
