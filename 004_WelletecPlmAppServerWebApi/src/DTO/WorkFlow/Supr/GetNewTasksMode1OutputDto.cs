/*
 * Task row with the task columns of GetLinksMode1OutputDto but without the link's own columns
 * IdLink, SourceTaskId, LinkType and Lag, so it starts directly at IdTask. It has the same
 * scheduling, state, hierarchy and marker columns in the same order, and each is tagged with its
 * Column name. Values are plain types: ints read zero and strings null if never set, and dates are
 * non-nullable DateTime that read DateTime.MinValue when absent.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetNewTasksMode1OutputDto
    {
        /// <summary>
        /// IdTask is the row's only identifier, since no link id is present.
        /// </summary>
        [Column("_ID_TASK")]
        public int IdTask { get; set; }
        [Column("_TOPIC")]
        public string Topic { get; set; }
        [Column("_DESCRIPTION")]
        public string Description { get; set; }
        [Column("_ID_AUTHOR")]
        public int IdAuthor { get; set; }
        /// <summary>
        /// PlanDuration and Duration are doubles, so fractional durations are kept.
        /// </summary>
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
        /// IdParent and WbsPos are plain ints, so a top-level task can only show up as some integer
        /// such as zero.
        /// </summary>
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_WBS_POS")]
        public int WbsPos { get; set; }
        /// <summary>
        /// Milestone and StartMode are int codes, compared as numbers.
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
