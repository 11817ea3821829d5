/*
 * Holds one row of the second, fuller subscribed-tasks shape, pairing each property with the
 * underscore-prefixed column named in its Column attribute. It adds to
 * GetSubscribedTasksMode1OutputDto the author, worker and checker identities, the subscriber and
 * trust flags, the counters and _PROJECT_ID. Its column set is the same as GetProjectsOutputDto's.
 * The properties only hold values; nothing is computed or validated here.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetSubscribedTasksMode2OutputDto
    {
        [Column("_ID_TASK")]
        public int IdTask { get; set; }

        [Column("_TOPIC")]
        public string? Topic { get; set; }

        /// <summary>
        /// The description may be null, as may the topic above it.
        /// </summary>
        [Column("_DESCRIPTION")]
        public string? Description { get; set; }

        [Column("_ID_AUTHOR")]
        public int IdAuthor { get; set; }

        [Column("_PLAN_DURATION")]
        public double PlanDuration { get; set; }


        /// <summary>
        /// The date columns are non-nullable DateTime, so an unset one holds DateTime.MinValue.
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

        [Column("_ID_PARENT")]
        public int IdParent { get; set; }

        [Column("_WBS_POS")]
        public int WbsPos { get; set; }

        /// <summary>
        /// The null! initialiser leaves AuthorName null until assigned, although its type is
        /// non-nullable. WorkerName and CheckerName behave the same way, while the Fullname columns
        /// are openly nullable.
        /// </summary>
        [Column("_AUTHOR_NAME")]
        public string AuthorName { get; set; } = null!;

        [Column("_AUTHOR_FULLNAME")]
        public string? AuthorFullname { get; set; }

        [Column("_ID_WORKER")]
        public int IdWorker { get; set; }


        [Column("_WORKER_NAME")]
        public string WorkerName { get; set; } = null!;


        [Column("_WORKER_FULLNAME")]
        public string? WorkerFullname { get; set; }

        /// <summary>
        /// Flags such as _IS_TRUSTED and _IS_SUBSCRIBER are ints, not bools, so readers compare
        /// numeric values.
        /// </summary>
        [Column("_IS_TRUSTED")]
        public int IsTrusted { get; set; }

        [Column("_WORKLOAD")]
        public int Workload { get; set; }

        [Column("_USELOAD")]
        public int UseLoad { get; set; }

        [Column("_ID_CHECKER")]
        public int IdChecker { get; set; }


        [Column("_CHECKER_NAME")]
        public string CheckerName { get; set; } = null!;

        [Column("_CHECKER_FULLNAME")]
        public string? CheckerFullname { get; set; }

        [Column("_IS_SUBSCRIBER")]
        public int IsSubscriber { get; set; }

        /// <summary>
        /// SubsQuantity is a plain int count. Nothing here ties it to IsSubscriber or to any list
        /// of subscribers.
        /// </summary>
        [Column("_SUBS_QUANTITY")]
        public int SubsQuantity { get; set; }

        [Column("_IS_SUMMARY")]
        public int IsSummary { get; set; }

        [Column("_IS_FAVORITE")]
        public int IsFavorite { get; set; }

        [Column("_ATTACHMENTS")]
        public int Attachments { get; set; }

        [Column("_NOTES")]
        public int Notes { get; set; }

        [Column("_CORRESPONDENCE")]
        public int Correspondence { get; set; }

        [Column("_RESOURCECONFLICT")]
        public int ResourceConflict { get; set; }

        [Column("_TIMECONFLICT")]
        public int TimeConflict { get; set; }

        /// <summary>
        /// ProjectId is the column that Mode1 lacks, along with the people and counter columns.
        /// </summary>
        [Column("_PROJECT_ID")]
        public int ProjectId { get; set; }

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

        [Column("_WORKER_RECEIVED")]
        public int WorkerReceived { get; set; }

        [Column("_CHECKER_RECEIVED")]
        public int CheckerReceived { get; set; }

        [Column("_IS_PLAN")]
        public int IsPlan { get; set; }

        [Column("_IS_ARCHIVED")]
        public int IsArchived { get; set; }
    }
}
