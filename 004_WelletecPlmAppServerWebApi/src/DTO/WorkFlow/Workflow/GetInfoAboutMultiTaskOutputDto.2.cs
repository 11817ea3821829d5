/*
 * Row describing a multi-task stage: its stage and route ids, task text, planned, start and stop
 * dates, activation flags, state, time plan and quorum settings. Each property reads the column
 * named in its Column attribute. Here StageId reads _ID_STAGE, whereas the single-stage and
 * sub-flow rows map StageId from _ID_OPERATION.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class GetInfoAboutMultiTaskOutputDto
{
    [Column("_ID_STAGE")]
    public int StageId { get; set; }
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }
    [Column("_TASK")]
    public string Task { get; set; }
    [Column("_CRITICALTERM")]
    public int? CriticalTerm { get; set; }
    [Column("_DATE_EXECUTION_PLAN")]
    public DateTime? DateExecutionPlan { get; set; }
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
    [Column("_TIME_PLAN")]
    public int? TimePlan { get; set; }
    /// <summary>
    /// FromBPStart is a non-nullable enum here, while the sub-flow and route-task rows declare it
    /// nullable.
    /// </summary>
    [Column("_FROM_BPSTART")]
    public LimitPointTypes FromBPStart { get; set; }
    [Column("_ID_TBP_STAGE")]
    public int? TBPStageId { get; set; }
    /// <summary>
    /// Quorum is a plain int and is read together with QuorumUnit, which gives its unit.
    /// </summary>
    [Column("_QUORUM")]
    public int Quorum { get; set; }
    [Column("_QUORUM_UNIT")]
    public QuorumUnits QuorumUnit { get; set; }
    [Column("_REJECT_IMMEDIATE")]
    public bool RejectImmediate { get; set; }
    [Column("_APPOINTER_WORKERS")]
    public AppointerWorkers AppointerWorkers { get; set; }
    [Column("_NUMB")]
    public int? Numb { get; set; }
    [Column("_RECEIVED")]
    public bool Received { get; set; }
    [Column("_RESOLUTION")]
    public string Resolution { get; set; }
}
