/*
 * Holds one task row of the outgoing-tasks result in its mode 1 form, which the Mode comment on
 * GetOutcomingTasksWithModeInputDto calls the ordinary one. Each property is tied by its Column
 * attribute to the named result column. It carries task, schedule and hierarchy columns only, with
 * no author, worker or checker names and no flags or counters.
 */
using System;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class GetOutcomingTasksMode1OutputDto
{
    [Column("_ID_TASK")]
    public int IdTask { get; set; }


    [Column("_TOPIC")]
    public string? Topic { get; set; }


    [Column("_DESCRIPTION")]
    public string? Description { get; set; }


    [Column("_ID_AUTHOR")]
    public int IdAuthor { get; set; }


    /// <summary>
    /// PlanDuration and Duration are doubles; the six dates are non-nullable DateTime and keep
    /// DateTime.MinValue when left unassigned.
    /// </summary>
    [Column("_PLAN_DURATION")]
    public double PlanDuration { get; set; }


    [Column("_PLAN_START")]
    public DateTime PlanStart { get; set; }


    [Column("_PLAN_FINISH")]
    public DateTime PlanFinish { get; set; }


    [Column("_DEADLINE")]
    public DateTime Deadline { get; set; }


    [Column("_DURATION")]
    public double Duration { get; set; }


    [Column("_START")]
    public DateTime Start { get; set; }


    [Column("_FINISH")]
    public DateTime Finish { get; set; }


    [Column("_LAST_START")]
    public DateTime LastStart { get; set; }


    [Column("_PRIORITY")]
    public int Priority { get; set; }


    [Column("_COMPLETION")]
    public int Completion { get; set; }


    [Column("_STATE")]
    public int State { get; set; }


    [Column("_CALCDIRECTION")]
    public int CalcDirection { get; set; }


    [Column("_START_RESTRICTION")]
    public int StartRestriction { get; set; }


    [Column("_FINISH_RESTRICTION")]
    public int FinishRestriction { get; set; }


    [Column("_ID_PARENT")]
    public int IdParent { get; set; }


    [Column("_WBS_POS")]
    public int WbsPos { get; set; }


    /// <summary>
    /// Milestone to BpId follow WbsPos directly here, whereas the mode 2 shape inserts its extra
    /// columns between them.
    /// </summary>
    [Column("_MILESTONE")]
    public int Milestone { get; set; }


    [Column("_STARTMODE")]
    public int StartMode { get; set; }


    [Column("_TBP_ID")]
    public int TbpId { get; set; }


    [Column("_PDM_OBJECT_ID")]
    public int PdmObjectId { get; set; }


    [Column("_START_POINT")]
    public int StartPoint { get; set; }


    [Column("_BP_ID")]
    public int BpId { get; set; }
}
