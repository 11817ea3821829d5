/*
 * Carries one task row to the web API. Each auto-property names its source result column through
 * the Column attribute from the shared mapping namespace. The class has no logic, so every default
 * comes from the language: 0 for the int and double fields, and null for strings and nullable
 * dates. The row mixes the task's own schedule columns with joined author, worker and checker
 * names and with per-user counters and flags.
 */
using Welletec.Plm.Common.Mapping;
using AppServer.Contracts.DbAdministrator;
using System;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class TaskDto
    {
        [Column("_ID_TASK")]
        public int id { get; set; }
        [Column("_TOPIC")]
        public string topic { get; set; }
        [Column("_DESCRIPTION")]
        public string description { get; set; }
        [Column("_ID_AUTHOR")]
        public int idAuthor { get; set; }
        /// <summary>
        /// Durations are typed double, unlike the int counters, so fractional values such as 1.5
        /// survive the mapping.
        /// </summary>
        [Column("_PLAN_DURATION")]
        public double planDuration { get; set; }
        /// <summary>
        /// Every date here is DateTime?, so a task with no planned or actual date holds null rather
        /// than DateTime.MinValue. Code reading these dates must handle that null.
        /// </summary>
        [Column("_PLAN_START")]
        public DateTime? planStart { get; set; }
        [Column("_PLAN_FINISH")]
        public DateTime? planFinish { get; set; }
        [Column("_DEADLINE")]
        public DateTime? deadline { get; set; }
        [Column("_DURATION")]
        public double duration { get; set; }
        [Column("_START")]
        public DateTime? start { get; set; }
        [Column("_FINISH")]
        public DateTime? finish { get; set; }
        [Column("_LAST_START")]
        public DateTime? lastStart { get; set; }
        [Column("_PRIORITY")]
        public int priority { get; set; }
        [Column("_COMPLETION")]
        public int completion { get; set; }
        [Column("_STATE")]
        public int state { get; set; }
        [Column("_CALCDIRECTION")]
        public int calcDirection { get; set; }
        [Column("_START_RESTRICTION")]
        public int startRestriction { get; set; }
        [Column("_FINISH_RESTRICTION")]
        public int finishRestriction { get; set; }
        /// <summary>
        /// _ID_PARENT and _WBS_POS are plain ints, so a task with neither column set reads as 0 for
        /// both.
        /// </summary>
        [Column("_ID_PARENT")]
        public int idParent { get; set; }
        [Column("_WBS_POS")]
        public int wbsPos { get; set; }
        /// <summary>
        /// The author is carried as an id plus two name columns. Worker and checker repeat this id,
        /// name and fullname pattern, so callers can show people without a second lookup.
        /// </summary>
        [Column("_AUTHOR_NAME")]
        public string authorName { get; set; }
        [Column("_AUTHOR_FULLNAME")]
        public string authorFullname { get; set; }
        [Column("_ID_WORKER")]
        public int idWorker { get; set; }
        [Column("_WORKER_NAME")]
        public string workerName { get; set; }
        [Column("_WORKER_FULLNAME")]
        public string workerFullname { get; set; }
        /// <summary>
        /// _IS_TRUSTED and the other _IS_ columns map to int, not bool. Checks on them compare
        /// numbers, for example isSummary != 0.
        /// </summary>
        [Column("_IS_TRUSTED")]
        public int isTrusted { get; set; }
        [Column("_WORKLOAD")]
        public int workload { get; set; }
        [Column("_USELOAD")]
        public int useload { get; set; }
        [Column("_ID_CHECKER")]
        public int idChecker { get; set; }
        [Column("_CHECKER_NAME")]
        public string checkerName { get; set; }
        [Column("_CHECKER_FULLNAME")]
        public string checkerFullname { get; set; }
        [Column("_IS_SUBSCRIBER")]
        public int isSubscriber { get; set; }
        [Column("_SUBS_QUANTITY")]
        public int subsQuantity { get; set; }
        [Column("_IS_SUMMARY")]
        public int isSummary { get; set; }
        [Column("_IS_FAVORITE")]
        public int isFavorite { get; set; }
        /// <summary>
        /// Attachments, notes and correspondence are int columns rather than lists, so only a
        /// single number per task arrives here.
        /// </summary>
        [Column("_ATTACHMENTS")]
        public int attachments { get; set; }
        [Column("_NOTES")]
        public int notes { get; set; }
        [Column("_CORRESPONDENCE")]
        public int correspondence { get; set; }
        [Column("_RESOURCECONFLICT")]
        public int resourceConflict { get; set; }
        [Column("_TIMECONFLICT")]
        public int timeConflict { get; set; }
        [Column("_PROJECT_ID")]
        public int projectId { get; set; }
        [Column("_MILESTONE")]
        public int milestone { get; set; }
        [Column("_STARTMODE")]
        public int startMode { get; set; }
        [Column("_TBP_ID")]
        public int tbpId { get; set; }
        [Column("_PDM_OBJECT_ID")]
        public int pdmObjectId { get; set; }
        [Column("_START_POINT")]
        public int startPoint { get; set; }
        [Column("_BP_ID")]
        public int bpId { get; set; }
        [Column("_WORKER_RECEIVED")]
        public int workerReceived { get; set; }
        [Column("_CHECKER_RECEIVED")]
        public int checkerReceived { get; set; }
        [Column("_PLAN_WORK")]
        public int planWork { get; set; }
        [Column("_WORK")]
        public int work { get; set; }
        [Column("_FIXED_PROP")]
        public int fixedProp { get; set; }
        [Column("_IS_PLAN")]
        public int isPlan { get; set; }
        /// <summary>
        /// _IS_ARCHIVED is the last mapped column. A new task column needs its own property
        /// carrying a matching Column attribute before it is carried.
        /// </summary>
        [Column("_IS_ARCHIVED")]
        public int isArchived { get; set; }
    }
}
