using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    /// <summary>
    /// One row of the workload query. It has the same columns and types as the mode-2 task rows, so
    /// keep the three classes in step. Each property is bound through its Column attribute name.
    /// Flag fields are int, and dates use non-nullable DateTime.
    /// </summary>
    public class GetUserWorkLoadOutputDto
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
        /// _AUTHOR_NAME
        /// </summary>
        [Column("_AUTHOR_NAME")]
        public string AuthorName { get; set; }

        /// <summary>
        /// _AUTHOR_FULLNAME
        /// </summary>
        [Column("_AUTHOR_FULLNAME")]
        public string AuthorFullname { get; set; }

        /// <summary>
        /// _ID_WORKER
        /// </summary>
        [Column("_ID_WORKER")]
        public int IdWorker { get; set; }

        /// <summary>
        /// _WORKER_NAME
        /// </summary>
        [Column("_WORKER_NAME")]
        public string WorkerName { get; set; }

        /// <summary>
        /// _WORKER_FULLNAME
        /// </summary>
        [Column("_WORKER_FULLNAME")]
        public string WorkerFullname { get; set; }

        /// <summary>
        /// _IS_TRUSTED
        /// </summary>
        [Column("_IS_TRUSTED")]
        public int IsTrusted { get; set; }

        /// <summary>
        /// _WORKLOAD
        /// </summary>
        [Column("_WORKLOAD")]
        public int Workload { get; set; }

        /// <summary>
        /// _USELOAD
        /// </summary>
        [Column("_USELOAD")]
        public int UseLoad { get; set; }

        /// <summary>
        /// _ID_CHECKER
        /// </summary>
        [Column("_ID_CHECKER")]
        public int IdChecker { get; set; }

        /// <summary>
        /// _CHECKER_NAME
        /// </summary>
        [Column("_CHECKER_NAME")]
        public string CheckerName { get; set; }

        /// <summary>
        /// _CHECKER_FULLNAME
        /// </summary>
        [Column("_CHECKER_FULLNAME")]
        public string CheckerFullname { get; set; }

        /// <summary>
        /// _IS_SUBSCRIBER
        /// </summary>
        [Column("_IS_SUBSCRIBER")]
        public int IsSubscriber { get; set; }

        /// <summary>
        /// _SUBS_QUANTITY
        /// </summary>
        [Column("_SUBS_QUANTITY")]
        public int SubsQuantity { get; set; }

        /// <summary>
        /// _IS_SUMMARY
        /// </summary>
        [Column("_IS_SUMMARY")]
        public int IsSummary { get; set; }

        /// <summary>
        /// _IS_FAVORITE
        /// </summary>
        [Column("_IS_FAVORITE")]
        public int IsFavorite { get; set; }

        /// <summary>
        /// _ATTACHMENTS
        /// </summary>
        [Column("_ATTACHMENTS")]
        public int Attachments { get; set; }

        /// <summary>
        /// _NOTES
        /// </summary>
        [Column("_NOTES")]
        public int Notes { get; set; }

        /// <summary>
        /// _CORRESPONDENCE
        /// </summary>
        [Column("_CORRESPONDENCE")]
        public int Correspondence { get; set; }

        /// <summary>
        /// _RESOURCECONFLICT
        /// </summary>
        [Column("_RESOURCECONFLICT")]
        public int ResourceConflict { get; set; }

        /// <summary>
        /// _TIMECONFLICT
        /// </summary>
        [Column("_TIMECONFLICT")]
        public int TimeConflict { get; set; }

        /// <summary>
        /// _PROJECT_ID
        /// </summary>
        [Column("_PROJECT_ID")]
        public int ProjectId { get; set; }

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
        /// _WORKER_RECEIVED
        /// </summary>
        [Column("_WORKER_RECEIVED")]
        public int WorkerReceived { get; set; }

        /// <summary>
        /// _CHECKER_RECEIVED
        /// </summary>
        [Column("_CHECKER_RECEIVED")]
        public int CheckerReceived { get; set; }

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
