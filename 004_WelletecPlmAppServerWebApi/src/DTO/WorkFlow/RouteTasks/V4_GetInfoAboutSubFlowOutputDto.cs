/*
 * Holds one row describing a stage and the subprocess attached to it: the stage's task text, term,
 * dates and flags, its role and user, the child process id, name and state, the accept and
 * sign-role settings, and the user group. Each property is tagged with an underscore-prefixed
 * column name through the Column attribute. Property names often differ from those columns, as
 * StageId does for _ID_OPERATION, so trace data by column name rather than by property name.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class V4_GetInfoAboutSubFlowOutputDto
{
    /// <remarks>Бывший параметр ID</remarks>
    [Column("_ID_OPERATION")]
    public int StageId { get; set; }

    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }
    
    [Column("_TASK")]
    public string Task { get; set; }
    
    /// <summary>в днях</summary>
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
    
    /// <summary>
    /// PossibleDeactuated and Actuated are plain bools, so unlike the nullable ids and dates they
    /// cannot hold an absent value.
    /// </summary>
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
    /// ChildProcessId is nullable and ChildRouteName is a reference, so both can be null in a row.
    /// </summary>
    [Column("_ID_CHILD_PROC")]
    public int? ChildProcessId { get; set; }
    
    [Column("_CHILD_ROUTENAME")]
    public string ChildRouteName { get; set; }
    
    /// <summary>
    /// ChildRouteState is the only property here without a Column attribute, so it is not paired
    /// with any column name and stays null unless code assigns it.
    /// </summary>
    public ProcessStates? ChildRouteState { get; set; }
    
    [Column("_STOP")]
    public bool Stop { get; set; }
    
    [Column("_IS_CHILD_TYPICAL")]
    public bool IsChildTypical { get; set; }
    
    [Column("_CANTRANSFORM")]
    public bool CanTransform { get; set; }
    
    /// <remarks>Бывший параметр _TIMELIMIT_FOR_BPSTART</remarks>
    [Column("_TIME_PLAN")]
    public int? TimePlan { get; set; }
    
    /// <remarks>Бывший параметр @_FROM_BPSTART</remarks>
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
    
    [Column("_IS_AUTO_COMPLETION")]
    public bool IsAutoCompletion { get; set; }
    
    /// <summary>
    /// GroupId and GroupName use _USER_GROUP_ID and _USER_GROUP_NAME, the same column names as in
    /// the stage-path and task-list rows.
    /// </summary>
    [Column("_USER_GROUP_ID")]
    public int? GroupId { get; set; }

    [Column("_USER_GROUP_NAME")]
    public string GroupName { get; set; }
}
