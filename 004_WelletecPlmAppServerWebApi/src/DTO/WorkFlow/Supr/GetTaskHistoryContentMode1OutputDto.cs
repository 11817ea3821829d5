/*
 * Carries a full task record for one event, one property per Column name. Its task fields are
 * close to those of GetTaskMode1OutputDto and GetTaskMode2OutputDto, but several column names are
 * spelled differently. For example, _PLAN_DATE_START here is _PLAN_START there, _TASK_STATE is
 * _STATE, and _CALC_DIRECTION is _CALCDIRECTION, so attributes can't be copied between the types
 * unchanged. Flags such as IsSummary, IsNote and Milestone are ints, not bools. Unlike the task
 * types, it has no IsArchived column.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

using System;
using Welletec.Plm.Common.Mapping;

public class GetTaskHistoryContentMode1OutputDto
{
    [Column("_ID_EVENT")]
    public int IdEvent { get; set; }
    [Column("_ID_SOURCE_TASK")]
    public int IdSourceTask { get; set; }
    [Column("_TYPE")]
    public int Type { get; set; }
    [Column("_ID_PARENT")]
    public int IdParent { get; set; }
    [Column("_TOPIC")]
    public string Topic { get; set; }
    [Column("_DESCRIPTION")]
    public string Description { get; set; }
    [Column("_ID_AUTHOR")]
    public int IdAuthor { get; set; }
    [Column("_AUTHOR_NAME")]
    public string AuthorName { get; set; }
    [Column("_AUTHOR_FULLNAME")]
    public string AuthorFullname { get; set; }
    [Column("_ID_WORKER")]
    public int IdWorker { get; set; }
    [Column("_WORKER_NAME")]
    public string WorkerName { get; set; }
    [Column("_WORKER_FULLNAME")]
    public string WorkerFullname { get; set; }
    /// <summary>
    /// The six date properties here are non-nullable DateTime, so none of them can hold null.
    /// </summary>
    [Column("_PLAN_DATE_START")]
    public DateTime PlanDateStart { get; set; }
    [Column("_PLAN_DATE_FINISH")]
    public DateTime PlanDateFinish { get; set; }
    [Column("_DEADLINE")]
    public DateTime Deadline { get; set; }
    [Column("_DATE_START")]
    public DateTime DateStart { get; set; }
    [Column("_DATE_FINISH")]
    public DateTime DateFinish { get; set; }
    [Column("_LAST_START")]
    public DateTime LastStart { get; set; }
    /// <summary>
    /// Duration and PlanDuration are the only doubles in this type; every other numeric property is
    /// an int.
    /// </summary>
    [Column("_DURATION")]
    public double Duration { get; set; }
    [Column("_PRIORITY")]
    public int Priority { get; set; }
    [Column("_COMPLETION")]
    public int Completion { get; set; }
    [Column("_TASK_STATE")]
    public int TaskState { get; set; }
    [Column("_CHILD_NUM")]
    public int ChildNum { get; set; }
    [Column("_CALC_DIRECTION")]
    public int CalcDirection { get; set; }
    [Column("_BEGIN_RESTRICTION")]
    public int BeginRestriction { get; set; }
    [Column("_END_RESTRICTION")]
    public int EndRestriction { get; set; }
    [Column("_PLAN_DURATION")]
    public double PlanDuration { get; set; }
    [Column("_IS_SUMMARY")]
    public int IsSummary { get; set; }
    [Column("_IS_ATTACHMENT")]
    public int IsAttachment { get; set; }
    [Column("_IS_NOTE")]
    public int IsNote { get; set; }
    /// <summary>
    /// Spelled _SUBS_QUANT here but _SUBS_QUANTITY in GetTaskMode2OutputDto.
    /// </summary>
    [Column("_SUBS_QUANT")]
    public int SubsQuant { get; set; }
    /// <summary>
    /// Named _ID_PROJECT here, while GetTaskMode2OutputDto uses _PROJECT_ID.
    /// </summary>
    [Column("_ID_PROJECT")]
    public int IdProject { get; set; }
    [Column("_TIME_CONFLICT")]
    public int TimeConflict { get; set; }
    [Column("_RESOURCE_CONFLICT")]
    public int ResourceConflict { get; set; }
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
}
