/*
 * Row describing one workflow stage. It holds the task and its dates, the activation and state
 * values, and the assigned role or user. It also holds the accepting and signing roles, and flags
 * for transforming, delegating and the step that follows. Every property takes its value from the
 * column named in its Column attribute. Several property names differ from their columns, so the
 * attribute, not the name, decides the source.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class GetInfoAboutStageOutputDto
{
    /// <summary>
    /// StageId reads _ID_OPERATION, the same column the route-task row exposes as OperationId.
    /// </summary>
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
    /// <summary>
    /// IsActive reads _ACTUATED, which the other stage rows expose as Actuated.
    /// </summary>
    [Column("_ACTUATED")]
    public bool IsActive { get; set; }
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
    [Column("_CANTRANSFORM")]
    public bool CanTransform { get; set; }
    /// <summary>
    /// TimeConstraint reads _TIME_PLAN, the column other rows call TimePlan; UpdateStageInputDto
    /// uses the same property name TimeConstraint.
    /// </summary>
    [Column("_TIME_PLAN")]
    public int? TimeConstraint { get; set; }
    [Column("_FROM_BPSTART")]
    public LimitPointTypes FromBPStart { get; set; }
    [Column("_ACCEPT_ID")]
    public int? AcceptedId { get; set; }
    [Column("_ACCEPT_NAME")]
    public string AcceptName { get; set; }
    /// <summary>
    /// SingRoleId, spelled as it stands, reads _SIGNROLE_ID and pairs with SignRoleName.
    /// </summary>
    [Column("_SIGNROLE_ID")]
    public int? SingRoleId { get; set; }
    [Column("_SIGNROLE_NAME")]
    public string SignRoleName { get; set; }
    [Column("_ID_TBP_STAGE")]
    public int? TBPStageId { get; set; }
    [Column("_NUMB")]
    public int? Numb { get; set; }
    [Column("_RECEIVED")]
    public bool Received { get; set; }
    [Column("_ASSIGN_OWNER")]
    public bool AssignOwner { get; set; }
    [Column("_RESOLUTION")]
    public string Resolution { get; set; }
    [Column("_CANDELEGATE")]
    public bool CanDelegate { get; set; }
    [Column("_NEXTSTEP")]
    public StageNextSteps NextStep { get; set; }
}
