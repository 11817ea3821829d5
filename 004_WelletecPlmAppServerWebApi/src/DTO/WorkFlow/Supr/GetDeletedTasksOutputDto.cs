/*
 * Holds one deleted-task record. Each public property carries a Column attribute naming its source
 * column, such as _ID_EVENT for IdEvent. The record combines the task's scheduling fields with the
 * author's identity, counts, conflict markers, the project id and the linked ids. Flags are int
 * rather than bool, and dates are non-nullable DateTime. An unassigned date therefore reads as
 * DateTime.MinValue, and an unassigned number reads as 0.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetDeletedTasksOutputDto
    {
        /// <summary>
        /// IdEvent and Type appear only in this deleted-task shape among these task DTOs, and they
        /// bracket IdTask.
        /// </summary>
        [Column("_ID_EVENT")]
        public int IdEvent { get; set; }

        [Column("_ID_TASK")]
        public int IdTask { get; set; }

        [Column("_TYPE")]
        public int Type { get; set; }

        [Column("_TOPIC")]
        public string Topic { get; set; }

        [Column("_DESCRIPTION")]
        public string Description { get; set; }

        /// <summary>
        /// Here the author's id, name and full name sit together ahead of the schedule fields. This
        /// shape has no worker or checker columns.
        /// </summary>
        [Column("_ID_AUTHOR")]
        public int IdAuthor { get; set; }

        [Column("_AUTHOR_NAME")]
        public string AuthorName { get; set; }

        [Column("_AUTHOR_FULLNAME")]
        public string AuthorFullname { get; set; }

        /// <summary>
        /// Durations are double and dates are DateTime. Neither type is nullable, so this class
        /// cannot represent a null column value for them.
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

        [Column("_SUBS_QUANTITY")]
        public int SubsQuantity { get; set; }

        /// <summary>
        /// IsSummary, Attachments, Notes and the two conflict fields are plain ints. They hold
        /// whatever number is assigned, not true or false.
        /// </summary>
        [Column("_IS_SUMMARY")]
        public int IsSummary { get; set; }

        [Column("_ATTACHMENTS")]
        public int Attachments { get; set; }

        [Column("_NOTES")]
        public int Notes { get; set; }

        [Column("_RESOURCECONFLICT")]
        public int ResourceConflict { get; set; }

        [Column("_TIMECONFLICT")]
        public int TimeConflict { get; set; }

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

        [Column("_IS_PLAN")]
        public int IsPlan { get; set; }

        [Column("_IS_ARCHIVED")]
        public int IsArchived { get; set; }
    }
}
