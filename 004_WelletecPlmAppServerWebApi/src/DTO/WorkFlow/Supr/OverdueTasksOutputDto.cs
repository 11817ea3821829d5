/*
 * Holds one task row as a flat set of settable properties, each tagged with a ColumnAttribute
 * whose string names the column it is paired with. The class computes and checks nothing: values
 * go in through the setters and come out through the getters, so every rule on them belongs to
 * whatever code fills it. Its property list and tag strings match TasksPlansByPeriodOutputDto
 * property for property. A change meant to reach both shapes has to be made in both.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using System;
    using Welletec.Plm.Common.Mapping;

    public class OverdueTasksOutputDto
    {
        /// <summary>
        /// The attribute carries the tag string separately from the property name, so a property
        /// can be renamed without touching its tag, but editing a tag string changes the column it
        /// is paired with.
        /// </summary>
        [ColumnAttribute("_ID_TASK")]
        public int IdTask { get; set; }
        /// <summary>
        /// The text properties are declared string?, so with nullable annotations on, a reader must
        /// handle null for every topic, description and name field.
        /// </summary>
        [ColumnAttribute("_TOPIC")]
        public string? Topic { get; set; }
        [ColumnAttribute("_DESCRIPTION")]
        public string? Description { get; set; }
        [ColumnAttribute("_ID_AUTHOR")]
        public int IdAuthor { get; set; }
        /// <summary>
        /// PlanDuration and Duration are double, so fractional amounts are kept as they are; this
        /// class fixes no unit for them.
        /// </summary>
        [ColumnAttribute("_PLAN_DURATION")]
        public double PlanDuration { get; set; }
        /// <summary>
        /// Every date property here is a non-nullable DateTime, so no date on an instance is ever
        /// null; a date that was never set reads as DateTime.MinValue.
        /// </summary>
        [ColumnAttribute("_PLAN_START")]
        public DateTime PlanStart { get; set; }
        [ColumnAttribute("_PLAN_FINISH")]
        public DateTime PlanFinish { get; set; }
        [ColumnAttribute("_DEADLINE")]
        public DateTime Deadline { get; set; }
        [ColumnAttribute("_DURATION")]
        public double Duration { get; set; }
        [ColumnAttribute("_START")]
        public DateTime Start { get; set; }
        [ColumnAttribute("_FINISH")]
        public DateTime Finish { get; set; }
        [ColumnAttribute("_LAST_START")]
        public DateTime LastStart { get; set; }
        [ColumnAttribute("_PRIORITY")]
        public int Priority { get; set; }
        [ColumnAttribute("_COMPLETION")]
        public int Completion { get; set; }
        [ColumnAttribute("_STATE")]
        public int State { get; set; }
        [ColumnAttribute("_CALCDIRECTION")]
        public int CalcDirection { get; set; }
        [ColumnAttribute("_START_RESTRICTION")]
        public int StartRestriction { get; set; }
        [ColumnAttribute("_FINISH_RESTRICTION")]
        public int FinishRestriction { get; set; }
        [ColumnAttribute("_ID_PARENT")]
        public int IdParent { get; set; }
        [ColumnAttribute("_WBS_POS")]
        public int WbsPos { get; set; }
        [ColumnAttribute("_AUTHOR_NAME")]
        public string? AuthorName { get; set; }
        [ColumnAttribute("_AUTHOR_FULLNAME")]
        public string? AuthorFullname { get; set; }
        [ColumnAttribute("_ID_WORKER")]
        public int IdWorker { get; set; }
        [ColumnAttribute("_WORKER_NAME")]
        public string? WorkerName { get; set; }
        [ColumnAttribute("_WORKER_FULLNAME")]
        public string? WorkerFullname { get; set; }
        /// <summary>
        /// IsTrusted and the other Is-prefixed markers are int rather than bool, and nothing in the
        /// type limits them to 0 and 1, so compare them as numbers.
        /// </summary>
        [ColumnAttribute("_IS_TRUSTED")]
        public int IsTrusted { get; set; }
        [ColumnAttribute("_WORKLOAD")]
        public int Workload { get; set; }
        [ColumnAttribute("_USELOAD")]
        public int UseLoad { get; set; }
        [ColumnAttribute("_ID_CHECKER")]
        public int IdChecker { get; set; }
        [ColumnAttribute("_CHECKER_NAME")]
        public string? CheckerName { get; set; }
        [ColumnAttribute("_CHECKER_FULLNAME")]
        public string? CheckerFullname { get; set; }
        [ColumnAttribute("_IS_SUBSCRIBER")]
        public int IsSubscriber { get; set; }
        /// <summary>
        /// SubsQuantity, Attachments, Notes and Correspondence are plain ints with no range set
        /// here; zero is also what any unset one reads as.
        /// </summary>
        [ColumnAttribute("_SUBS_QUANTITY")]
        public int SubsQuantity { get; set; }
        [ColumnAttribute("_IS_SUMMARY")]
        public int IsSummary { get; set; }
        [ColumnAttribute("_IS_FAVORITE")]
        public int IsFavorite { get; set; }
        [ColumnAttribute("_ATTACHMENTS")]
        public int Attachments { get; set; }
        [ColumnAttribute("_NOTES")]
        public int Notes { get; set; }
        [ColumnAttribute("_CORRESPONDENCE")]
        public int Correspondence { get; set; }
        [ColumnAttribute("_RESOURCECONFLICT")]
        public int ResourceConflict { get; set; }
        [ColumnAttribute("_TIMECONFLICT")]
        public int TimeConflict { get; set; }
        [ColumnAttribute("_PROJECT_ID")]
        public int ProjectId { get; set; }
        [ColumnAttribute("_MILESTONE")]
        public int Milestone { get; set; }
        [ColumnAttribute("_STARTMODE")]
        public int StartMode { get; set; }
        [ColumnAttribute("_TBP_ID")]
        public int TbpId { get; set; }
        [ColumnAttribute("_PDM_OBJECT_ID")]
        public int PdmObjectId { get; set; }
        [ColumnAttribute("_START_POINT")]
        public int StartPoint { get; set; }
        [ColumnAttribute("_BP_ID")]
        public int BpId { get; set; }
        [ColumnAttribute("_WORKER_RECEIVED")]
        public int WorkerReceived { get; set; }
        [ColumnAttribute("_CHECKER_RECEIVED")]
        public int CheckerReceived { get; set; }
        [ColumnAttribute("_IS_PLAN")]
        public int IsPlan { get; set; }
        [ColumnAttribute("_IS_ARCHIVED")]
        public int IsArchived { get; set; }
    }
}
