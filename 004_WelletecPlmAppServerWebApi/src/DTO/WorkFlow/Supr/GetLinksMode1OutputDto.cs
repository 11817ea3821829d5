/*
 * Link row without the Direction, IsPlan and IsArchived columns of GetLinksAllMode1OutputDto, and
 * otherwise the same columns in the same order. It joins the link's own columns (IdLink,
 * SourceTaskId, LinkType, Lag) with the scheduling, state and hierarchy columns of the task in
 * IdTask. Every property is a plain int, double, string or non-nullable DateTime. If they are
 * never set, numbers read as zero, strings as null and dates as DateTime.MinValue.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetLinksMode1OutputDto
    {
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        /// <summary>
        /// SourceTaskId and IdTask are two separate task ids on one link row.
        /// </summary>
        [Column("_SOURCE_TASK_ID")]
        public int SourceTaskId { get; set; }
        [Column("_ID_TASK")]
        public int IdTask { get; set; }
        [Column("_LINKTYPE")]
        public int LinkType { get; set; }
        /// <summary>
        /// Lag is an int and the two durations are doubles, so fractions survive only in durations.
        /// </summary>
        [Column("_LAG")]
        public int Lag { get; set; }
        [Column("_TOPIC")]
        public string Topic { get; set; }
        [Column("_DESCRIPTION")]
        public string Description { get; set; }
        [Column("_ID_AUTHOR")]
        public int IdAuthor { get; set; }
        [Column("_PLAN_DURATION")]
        public Double PlanDuration { get; set; }
        [Column("_PLAN_START")]
        public DateTime PlanStart { get; set; }
        [Column("_PLAN_FINISH")]
        public DateTime PlanFinish { get; set; }
        [Column("_DEADLINE")]
        public DateTime Deadline { get; set; }
        [Column("_DURATION")]
        public Double Duration { get; set; }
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
        /// IdParent and WbsPos are plain ints, so a task with no parent can only show up as an
        /// integer value such as zero.
        /// </summary>
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_WBS_POS")]
        public int WbsPos { get; set; }
        /// <summary>
        /// Milestone and the ids below are ints, so each marker is compared as a number.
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
}
