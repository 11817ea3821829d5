using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    /// <summary>
    /// One row of the mode-1 task query, filled column by column through the Column attributes. It
    /// is a subset of the mode-2 row. It has no author, worker or checker names, no workload or
    /// conflict fields, no counters and no _PROJECT_ID. Code that reads mode-1 results cannot rely
    /// on those fields. Flag columns are carried as int, and dates use non-nullable DateTime.
    /// </summary>
    public class GetTasksMode1OutputDto
    {
        /// <summary>
        /// _ID_TASK
        /// </summary>
        [Column("_ID_TASK")]
        public int IdTask { get; set; }

        /// <summary>
        /// _TOPIC
        /// </summary>
        [Column("_TOPIC")]
        public string Topic { get; set; }

        /// <summary>
        /// _DESCRIPTION
        /// </summary>
        [Column("_DESCRIPTION")]
        public string Description { get; set; }

        /// <summary>
        /// _ID_AUTHOR
        /// </summary>
        [Column("_ID_AUTHOR")]
        public int IdAuthor { get; set; }

        /// <summary>
        /// _PLAN_DURATION
        /// </summary>
        [Column("_PLAN_DURATION")]
        public double PlanDuration { get; set; }

        /// <summary>
        /// _PLAN_START
        /// </summary>
        [Column("_PLAN_START")]
        public System.DateTime PlanStart { get; set; }

        /// <summary>
        /// _PLAN_FINISH
        /// </summary>
        [Column("_PLAN_FINISH")]
        public System.DateTime PlanFinish { get; set; }

        /// <summary>
        /// _DEADLINE
        /// </summary>
        [Column("_DEADLINE")]
        public System.DateTime Deadline { get; set; }

        /// <summary>
        /// _DURATION
        /// </summary>
        [Column("_DURATION")]
        public double Duration { get; set; }

        /// <summary>
        /// _START
        /// </summary>
        [Column("_START")]
        public System.DateTime Start { get; set; }

        /// <summary>
        /// _FINISH
        /// </summary>
        [Column("_FINISH")]
        public System.DateTime Finish { get; set; }

        /// <summary>
        /// _LAST_START
        /// </summary>
        [Column("_LAST_START")]
        public System.DateTime LastStart { get; set; }

        /// <summary>
        /// _PRIORITY
        /// </summary>
        [Column("_PRIORITY")]
        public int Priority { get; set; }

        /// <summary>
        /// _COMPLETION
        /// </summary>
        [Column("_COMPLETION")]
        public int Completion { get; set; }

        /// <summary>
        /// _STATE
        /// </summary>
        [Column("_STATE")]
        public int State { get; set; }

        /// <summary>
        /// _CALCDIRECTION
        /// </summary>
        [Column("_CALCDIRECTION")]
        public int CalcDirection { get; set; }

        /// <summary>
        /// _START_RESTRICTION
        /// </summary>
        [Column("_START_RESTRICTION")]
        public int StartRestriction { get; set; }

        /// <summary>
        /// _FINISH_RESTRICTION
        /// </summary>
        [Column("_FINISH_RESTRICTION")]
        public int FinishRestriction { get; set; }

        /// <summary>
        /// _ID_PARENT
        /// </summary>
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }

        /// <summary>
        /// _WBS_POS
        /// </summary>
        [Column("_WBS_POS")]
        public int WbsPos { get; set; }

        /// <summary>
        /// _MILESTONE
        /// </summary>
        [Column("_MILESTONE")]
        public int Milestone { get; set; }

        /// <summary>
        /// _STARTMODE
        /// </summary>
        [Column("_STARTMODE")]
        public int StartMode { get; set; }

        /// <summary>
        /// _TBP_ID
        /// </summary>
        [Column("_TBP_ID")]
        public int TbpId { get; set; }

        /// <summary>
        /// _PDM_OBJECT_ID
        /// </summary>
        [Column("_PDM_OBJECT_ID")]
        public int PdmObjectId { get; set; }

        /// <summary>
        /// _START_POINT
        /// </summary>
        [Column("_START_POINT")]
        public int StartPoint { get; set; }

        /// <summary>
        /// _BP_ID
        /// </summary>
        [Column("_BP_ID")]
        public int BpId { get; set; }

        /// <summary>
        /// _IS_PLAN
        /// </summary>
        [Column("_IS_PLAN")]
        public int IsPlan { get; set; }

        /// <summary>
        /// _IS_ARCHIVED
        /// </summary>
        [Column("_IS_ARCHIVED")]
        public int IsArchived { get; set; }
    }
}
