/*
 * Holds one task row in the narrowest shape shown here. It has no object id, stereo type, person
 * names, counters or conflict flags, only the task's own schedule, state, hierarchy and link ids.
 * Every property carries a Column attribute, and GetTasksByObjectsMode0OutputDto repeats this
 * exact list with _OBJECT_ID and _STEREO_TYPE in front.
 */
using Welletec.Plm.Common.Mapping;
using System;
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class GetTasksExMode1OutputDto
{
    [Column("_ID_TASK")]
    public int IdTask { get; set; }
    [Column("_TOPIC")]
    public string Topic { get; set; }
    [Column("_DESCRIPTION")]
    public string Description { get; set; }

    [Column("_ID_AUTHOR")]
    public int IdAuthor { get; set; }
    [Column("_PLAN_DURATION")]
    public double PlanDuration { get; set; }
    /// <summary>
    /// PlanStart, PlanFinish and Deadline are non-nullable, unlike RangeStart and RangeEnd in
    /// GetTasksExInputDto, so an absent date shows up as DateTime.MinValue.
    /// </summary>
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
    /// <summary>
    /// IdParent and WbsPos are plain ints, so an unset parent reads as 0 with no null to mark it.
    /// </summary>
    [Column("_ID_PARENT")]
    public int IdParent { get; set; }
    [Column("_WBS_POS")]
    public int WbsPos { get; set; }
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
    [Column("_IS_PLAN")]
    public int IsPlan { get; set; }
    [Column("_IS_ARCHIVED")]
    public int IsArchived { get; set; }
}
