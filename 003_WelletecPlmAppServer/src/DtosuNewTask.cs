/*
 * Groups small column-tagged shapes for task, plan, attachment and sync values in one namespace
 * block. Most shapes that set or update tasks pair a task id with an integer error code and a
 * message string, and differ only in which of state, milestone and plan markers they add. Several
 * shapes are identical in members: the new-task and new-milestone shapes, the two single-result
 * shapes, and the task and plan attribute shapes. Marker values are held as int or short rather
 * than bool, so callers compare them numerically.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Holds one created task id; DtosuNewMilestone below carries the same _INIDTASK member.
    /// </summary>
    internal class DtosuNewTask
    {
        [Column]
        public int _INIDTASK { get; set; }
    }

    internal class DtosuNewMilestone
    {
        [Column]
        public int _INIDTASK { get; set; }
    }

    internal class DtosuNewLink
    {
        [Column]
        public int _INIDLINK { get; set; }
    }

    internal class DtosuNewTaskAttachment
    {
        [Column]
        public int _INIDTASKATTACHMENT { get; set; }
    }

    /// <summary>
    /// _IS_SUMMARY and _IS_PLAN are shorts, so a caller tests them against numbers such as zero
    /// rather than true or false.
    /// </summary>
    internal class DtosuGetTask_2
    {
        [Column]
        public int _ID_TASK { get; set; }
        [Column]
        public string _TOPIC { get; set; }
        [Column]
        public string _DESCRIPTION { get; set; }
        [Column]
        public int _ID_AUTHOR { get; set; }
        [Column]
        public short _IS_SUMMARY { get; set; }
        [Column]
        public short _IS_PLAN { get; set; }
    }

    /// <summary>
    /// A single integer result; DtosuGetExistPrior has the identical shape.
    /// </summary>
    internal class DtosuGetExistParent
    {
        [Column]
        public int _REZ { get; set; }
    }

    internal class DtosuGetExistPrior
    {
        [Column]
        public int _REZ { get; set; }
    }

    internal class DtosuNewPlanVersion
    {
        [Column]
        public int _INID_PLAN_VERSION { get; set; }
    }

    /// <summary>
    /// The topicality answer is an int, not a bool.
    /// </summary>
    internal class DtosuCheckTopicalityPlanVersion
    {
        [Column]
        public int _IS_TOPICAL_VERSION { get; set; }
    }

    internal class DtosuNewPlanTask
    {
        [Column]
        public int _INID_PLAN_TASK { get; set; }
    }

    /// <summary>
    /// _TYPES is one integer holding the actor types for a version.
    /// </summary>
    internal class DtosuGetActorTypesForVersion
    {
        [Column]
        public int _TYPES { get; set; }
    }

    /// <summary>
    /// Describes one task attribute with its type, a list string and an int telling whether only
    /// list items are allowed.
    /// </summary>
    internal class DtosuGetTaskAttributes
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _ATTRTYPE { get; set; }
        [Column]
        public string _LIST { get; set; }
        [Column]
        public int _ONLYLISTITEMS { get; set; }
    }

    /// <summary>
    /// Same members as the task attribute shape, kept as a separate type for plan attributes.
    /// </summary>
    internal class DtosuGetPlanAttributes
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _ATTRTYPE { get; set; }
        [Column]
        public string _LIST { get; set; }
        [Column]
        public int _ONLYLISTITEMS { get; set; }
    }

    /// <summary>
    /// Extends the attribute shape with _USEDFOR, which tells which of the task and plan uses the
    /// attribute covers.
    /// </summary>
    internal class DtosuGetTaskPlanAttributes
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _ATTRTYPE { get; set; }
        [Column]
        public string _LIST { get; set; }
        [Column]
        public int _ONLYLISTITEMS { get; set; }
        [Column]
        public int _USEDFOR { get; set; }
    }

    /// <summary>
    /// Pairs a setting id with an integer notify value.
    /// </summary>
    internal class DtosuGetTaskNotifySettings
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public int _NOTIFY { get; set; }
    }

    /// <summary>
    /// Per-task result of a state change: besides the error pair it carries the new state,
    /// milestone and plan marker.
    /// </summary>
    internal class DtosuSetTasksStates
    {
        [Column]
        public int _TASK_ID { get; set; }
        [Column]
        public int _TASK_STATE { get; set; }
        [Column]
        public int _MILESTONE { get; set; }
        [Column]
        public short _IS_PLAN { get; set; }
        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }

    /// <summary>
    /// Same as the state-change result but without _TASK_STATE.
    /// </summary>
    internal class DtosuSetTaskPlanParameters
    {
        [Column]
        public int _TASK_ID { get; set; }
        [Column]
        public int _MILESTONE { get; set; }
        [Column]
        public short _IS_PLAN { get; set; }
        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }

    /// <summary>
    /// The smallest result shape: just the task id and the error pair.
    /// </summary>
    internal class DtosuSetWorkerToTasks
    {
        [Column]
        public int _TASK_ID { get; set; }
        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }

    /// <summary>
    /// Same members as the state-change result shape.
    /// </summary>
    internal class DtosuSetCheckerToTasks
    {
        [Column]
        public int _TASK_ID { get; set; }
        [Column]
        public int _TASK_STATE { get; set; }
        [Column]
        public int _MILESTONE { get; set; }
        [Column]
        public short _IS_PLAN { get; set; }
        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }

    /// <summary>
    /// Carries the milestone but no plan marker, unlike the state and checker results.
    /// </summary>
    internal class DtosuSetActualWorkToTasks
    {
        [Column]
        public int _TASK_ID { get; set; }
        [Column]
        public int _MILESTONE { get; set; }

        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }

    internal class DtosuUpdatePropsToTasks
    {
        [Column]
        public int _TASK_ID { get; set; }

        [Column]
        public int _MILESTONE { get; set; }

        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }

    /// <summary>
    /// Carries the plan marker but no milestone.
    /// </summary>
    internal class DtosuUpdateAttrValueToTasks
    {
        [Column]
        public int _TASK_ID { get; set; }
        [Column]
        public short _IS_PLAN { get; set; }
        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }

    /// <summary>
    /// _ACTOR_ID is nullable, so a result can report a task with no actor attached.
    /// </summary>
    internal class DtosuSetSubscribersToTasks
    {
        [Column]
        public int _TASK_ID { get; set; }

        [ColumnNullable]
        public int? _ACTOR_ID { get; set; }

        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }

    /// <summary>
    /// Describes one attachment of a single note; _SIZE is a long, so sizes past the int range fit.
    /// </summary>
    internal class DtosuGetNoteAttachmentsList
    {
        [Column]
        public int _ATTACHMENT_ID { get; set; }
        [Column]
        public string _FILE_NAME { get; set; }
        [Column]
        public string _FILE_EXTENSION { get; set; }
        [Column]
        public long _SIZE { get; set; }
        [Column]
        public System.DateTime _ATTACH_DATE { get; set; }
        /// <summary>
        /// The author id may be null while the author name strings are still plain strings.
        /// </summary>
        [ColumnNullable]
        public int? _AUTHOR_ID { get; set; }
        [Column]
        public string _AUTHOR_NAME { get; set; }
        [Column]
        public string _AUTHOR_FULLNAME { get; set; }
    }
    /// <summary>
    /// Like the single-note list, with _NOTE_ID added so attachments from several notes can be told
    /// apart.
    /// </summary>
    internal class DtosuGetNotesAttachmentsList
    {
        [Column]
        public int _ATTACHMENT_ID { get; set; }
        [Column]
        public int _NOTE_ID { get; set; }
        [Column]
        public string _FILE_NAME { get; set; }
        [Column]
        public string _FILE_EXTENSION { get; set; }
        [Column]
        public long _SIZE { get; set; }
        [Column]
        public System.DateTime _ATTACH_DATE { get; set; }
        [ColumnNullable]
        public int? _AUTHOR_ID { get; set; }
        [Column]
        public string _AUTHOR_NAME { get; set; }
        [Column]
        public string _AUTHOR_FULLNAME { get; set; }
    }

    /// <summary>
    /// Links a task to one attachment, with a URL, a name and integer stereotype, object and
    /// attachment type values.
    /// </summary>
    internal class DtosuGetTasksAttachments
    {
        [Column]
        public int _ID_TASK { get; set; }
        [Column]
        public int _ID_TASK_ATTACHMENT { get; set; }
        [Column]
        public string _URL { get; set; }
        [Column]
        public string _ATTACHMENT_NAME { get; set; }
        [Column]
        public int _STEREO_TYPE { get; set; }
        [Column]
        public int _ID_OBJECT { get; set; }
        [Column]
        public int _ATTACHMENT_TYPE { get; set; }
    }

    /// <summary>
    /// A single int telling whether sync is in use, tested numerically.
    /// </summary>
    internal class DtoPROC_UsingSync
    {
        [Column]
        public int _USESYNCH { get; set; }
    }

    /// <summary>
    /// A single int answer to whether a sync exists.
    /// </summary>
    internal class DtoPROC_IsSyncExists
    {
        [Column]
        public int _IsSyncExists { get; set; }
    }
}
