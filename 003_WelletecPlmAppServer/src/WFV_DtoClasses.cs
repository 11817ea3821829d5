using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// One row per stage of a process, with the child process, role, performer and sign-off data
    /// read alongside it. Each property maps to one query column. Properties marked ColumnNullable
    /// are declared nullable, so a missing value stays null. Properties marked Column use plain
    /// value types, which cannot hold null.
    /// </summary>
    internal class DtoWFV_GetInfoAboutSubFlow
    {
        /// <summary>
        /// ID of the state of BP
        /// </summary>
        [Column]
        public int _ID_OPERATION { get; set; }
        /// <summary>
        /// ID of process
        /// </summary>
        [Column]
        public int _ID_ROUTE { get; set; }
        /// <summary>
        /// Name of stage
        /// </summary>
        [Column]
        public string _TASK { get; set; }
        /// <summary>
        /// Proverty critical period
        /// </summary>
        [ColumnNullable]
        public int? _CRITICALTERM { get; set; }
        /// <summary>
        /// Planning date of execution
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_EXECUTION_PLAN { get; set; }
        /// <summary>
        /// Date when the process is issued for execution
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_SEND { get; set; }
        /// <summary>
        /// Date when the transaction began
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        /// <summary>
        /// Transaction completion date
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }
        /// <summary>
        /// Possibility of cancellation
        /// </summary>
        [Column]
        public int _POSSIBLE_DEACTUATED { get; set; }
        /// <summary>
        /// Can be cancelled
        /// </summary>
        [Column]
        public int _ACTUATED { get; set; }
        /// <summary>
        /// Staging status
        /// </summary>
        [Column]
        public int _STATE { get; set; }
        /// <summary>
        /// ID role executed tasks
        /// </summary>
        [ColumnNullable]
        public int? _ID_ROLE { get; set; }
        /// <summary>
        /// Name role of executable task
        /// </summary>
        [Column]
        public string _ROLE_NAME { get; set; }
        /// <summary>
        /// User ID user who has to release the role
        /// </summary>
        [ColumnNullable]
        public int? _ID_USER { get; set; }
        /// <summary>
        /// Name of user-performer of the task
        /// </summary>
        [Column]
        public string _USER_NAME { get; set; }
        /// <summary>
        /// Actor user-performer tasks
        /// </summary>
        [Column]
        public string _USER_FULLNAME { get; set; }
        /// <summary>
        /// Email address of user-performer tasks
        /// </summary>
        [Column]
        public string _MAIL { get; set; }
        /// <summary>
        /// ID process child
        /// </summary>
        [ColumnNullable]
        public int? _ID_CHILD_PROC { get; set; }
        /// <summary>
        /// The name of the child process
        /// </summary>
        [Column]
        public string _CHILD_ROUTENAME { get; set; }
        /// <summary>
        /// An attribute terminator at this stage
        /// </summary>
        [Column]
        public int _STOP { get; set; }
        /// <summary>
        /// Type of child process
        /// </summary>
        [ColumnNullable]
        public int? _IS_CHILD_TYPICAL { get; set; }
        /// <summary>
        /// Atribute cancel the role performer
        /// </summary>
        [Column]
        public int _CANTRANSFORM { get; set; }
        /// <summary>
        /// Planning duration of execution of the stage
        /// </summary>
        [ColumnNullable]
        public int? _TIME_PLAN { get; set; }
        /// <summary>
        /// Sign of using time as a base bp
        /// </summary>
        [Column]
        public int _FROM_BPSTART { get; set; }
        /// <summary>
        /// Sign-offf
        /// </summary>
        [ColumnNullable]
        public int? _ACCEPT_ID { get; set; }
        /// <summary>
        /// Sign-off name
        /// </summary>
        [Column]
        public string _ACCEPT_NAME { get; set; }
        /// <summary>
        /// Signature role
        /// </summary>
        [ColumnNullable]
        public int? _SIGNROLE_ID { get; set; }
        /// <summary>
        /// View Name signing
        /// </summary>
        [Column]
        public string _SIGNROLE_NAME { get; set; }
        /// <summary>
        /// Read as an int flag column. Its meaning is set by the query, not by this class.
        /// </summary>
        [Column]
        public int _ASSIGN_OWNER { get; set; }
        /// <summary>
        /// Nullable, because a stage row may have no matching template stage value.
        /// </summary>
        [ColumnNullable]
        public int? _ID_TBP_STAGE { get; set; }
        /// <summary>
        /// A plain int, so every row must supply a value for this column.
        /// </summary>
        [Column]
        public int _NUMB { get; set; }
        /// <summary>
        /// A plain int, so every row must supply a value for this column.
        /// </summary>
        [Column]
        public int _RECEIVED { get; set; }
        /// <summary>
        /// A plain int, so every row must supply a value for this column.
        /// </summary>
        [Column]
        public int _IS_AUTO_COMPLETION { get; set; }
    }
    /// <summary>
    /// A pair of route IDs, one before copying and one after. The caller can match each old route
    /// to its newly created one.
    /// </summary>
    internal class DtoWFV_StartChildProcess
    {
        /// <summary>
        /// ID route before change (which is being copied)
        /// </summary>
        [Column]
        public int _ID_OLD { get; set; }
        /// <summary>
        /// Newly created process ID
        /// </summary>
        [Column]
        public int _ID_NEW { get; set; }
    }
    /// <summary>
    /// Both the error code and the error message come back in the same row as the IDs. A caller has
    /// to check _ERRCODE before trusting the IDs.
    /// </summary>
    internal class DtoWFV_AddStageDocuments
    {
        /// <summary>
        /// ID-of the stage of the performer
        /// </summary>
        [Column]
        public int _STAGE_ID { get; set; }
        /// <summary>
        /// ID_OBJECT-document object
        /// </summary>
        [Column]
        public int _DOCUMENT_ID { get; set; }
        /// <summary>
        /// ID_LINK object-link
        /// </summary>
        [Column]
        public int _LINK_ID { get; set; }
        /// <summary>
        /// Error signal
        /// </summary>
        [Column]
        public int _ERRCODE { get; set; }
        /// <summary>
        /// Error message text
        /// </summary>
        [Column]
        public string _ERRMSG { get; set; }
    }
    /// <summary>
    /// One row per document attached to a stage. The PDM fields are kept as strings and nullable
    /// ints exactly as the query returns them.
    /// </summary>
    internal class DtoWFV_GetAttachDocListIntoStage
    {
        /// <summary>
        /// Engineering name
        /// </summary>
        [Column]
        public string _BASENAME { get; set; }
        /// <summary>
        /// Document ID in PDM
        /// </summary>
        [Column]
        public int _PDM_OBJECT_ID { get; set; }
        /// <summary>
        /// Object ID of the PDM link
        /// </summary>
        [ColumnNullable]
        public int? _PDM_LINK_ID { get; set; }
        /// <summary>
        /// Document Signature Role
        /// </summary>
        [ColumnNullable]
        public int? _SIGNROLE_ID { get; set; }
        /// <summary>
        /// Document's signature role name
        /// </summary>
        [Column]
        public string _SIGNROLE_NAME { get; set; }
        /// <summary>
        /// The type of the document in PDM
        /// </summary>
        [Column]
        public string _PDM_TYPE { get; set; }
        /// <summary>
        /// Document product in PDM
        /// </summary>
        [Column]
        public string _PDM_PRODUCT { get; set; }
        /// <summary>
        /// Document version in PDM
        /// </summary>
        [Column]
        public string _PDM_VERSION { get; set; }
        /// <summary>
        /// Document status in PDM
        /// </summary>
        [Column]
        public string _PDM_STATE { get; set; }
        /// <summary>
        /// A flag indicating that a PDM object is a document
        /// </summary>
        [ColumnNullable]
        public int? _PDM_ISDOCUMENT { get; set; }
        /// <summary>
        /// Document access level in PDM
        /// </summary>
        [ColumnNullable]
        public int? _PDM_ACCESSLEVEL { get; set; }
        /// <summary>
        /// Signal that PDM object is locked
        /// </summary>
        [ColumnNullable]
        public int? _PDM_LOCKED { get; set; }
    }
    /// <summary>
    /// One row per event handler of a stage. It has the same shape as DtoWFV_GetBProcEventHandlers,
    /// so any change to one should be weighed against the other.
    /// </summary>
    internal class DtoWFV_GetStageHandlerList
    {
        /// <summary>
        /// ID event handler
        /// </summary>
        [Column]
        public int _ID_OPER { get; set; }
        /// <summary>
        /// Event Handler Name
        /// </summary>
        [Column]
        public string _NAME { get; set; }
        /// <summary>
        /// ID event handler description
        /// </summary>
        [Column]
        public int _ID_OPER_DESCR { get; set; }
        /// <summary>
        /// Event type
        /// </summary>
        [Column]
        public int _EVENT_TYPE { get; set; }
        /// <summary>
        /// Event Code
        /// </summary>
        [Column]
        public int _EVENT_CODE { get; set; }
        /// <summary>
        /// Kept as a plain int alongside the event type and code. It is never null.
        /// </summary>
        [Column]
        public int _EVENT_ORDER { get; set; }
    }
    /// <summary>
    /// The type and state of an item, together with the route it is currently in.
    /// </summary>
    internal class DtoWFV_GetInfoAboutItem
    {
        /// <summary>
        /// Type of document
        /// </summary>
        [Column]
        public int _ITEM_TYPE { get; set; }
        /// <summary>
        /// State of object
        /// </summary>
        [Column]
        public int _ITEM_STATE { get; set; }
        /// <summary>
        /// ID of the process actual
        /// </summary>
        [Column]
        public int _ID_ROUTE { get; set; }
        /// <summary>
        /// A plain int flag, so the query must always return a value for it.
        /// </summary>
        [Column]
        public int _IS_TYPICAL { get; set; }
        /// <summary>
        /// State of the process actual
        /// </summary>
        [Column]
        public int _WF_STATE { get; set; }
    }
    /// <summary>
    /// The header row of a route template. _LOCKED and _LOCKED_NAME describe the same lock and are
    /// read together.
    /// </summary>
    internal class DtoWFV_GetInfoAboutTBP
    {
        /// <summary>
        /// Route name
        /// </summary>
        [Column]
        public string _ROUTENAME { get; set; }
        /// <summary>
        /// Feature of the route presence
        /// </summary>
        [Column]
        public int _ACTIVE { get; set; }
        /// <summary>
        /// Date of the tbp 
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_CREATE { get; set; }
        /// <summary>
        /// Date of the last change in the tbp 
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_CHANGE { get; set; }
        /// <summary>
        /// Feature of  tbp  blocking
        /// </summary>
        [Column]
        public int _LOCKED { get; set; }
        /// <summary>
        /// Login name of the tbp blocking user
        /// </summary>
        [Column]
        public string _LOCKED_NAME { get; set; }
        /// <summary>
        /// privilege to change. Depends on the activeness and blocking of the tbp
        /// </summary>
        [Column]
        public int _RIGHTDRV { get; set; }
        /// <summary>
        /// Feature of the tbp automatic naming
        /// </summary>
        [Column]
        public int _AUTONAMED { get; set; }
        /// <summary>
        /// Description of the tbp
        /// </summary>
        [Column]
        public string _DESCRIPTION { get; set; }
    }
    /// <summary>
    /// The header row of a template group. _ID_PARENT is a plain int, so a group with no parent
    /// must still come back with a value.
    /// </summary>
    internal class DtoWFV_GetInfoAboutTBPGroup
    {
        /// <summary>
        /// Tbp group name
        /// </summary>
        [Column]
        public string _GROUPNAME { get; set; }
        /// <summary>
        /// privilege to change. Depends on the activeness and blocking of the tbp
        /// </summary>
        [Column]
        public int _RIGHTDRV { get; set; }
        /// <summary>
        /// ID of the parent tbp group
        /// </summary>
        [Column]
        public int _ID_PARENT { get; set; }
        /// <summary>
        /// Description of the tbp group
        /// </summary>
        [Column]
        public string _DESCRIPTION { get; set; }
    }
    /// <summary>
    /// One calendar exception per row. Day, month and year are separate ints rather than a
    /// DateTime, so any combination of them is not checked here.
    /// </summary>
    internal class DtoWFV_GetExceptionList
    {
        /// <summary>
        /// ID exceptional day
        /// </summary>
        [Column]
        public int _EXCEPTION_ID { get; set; }
        /// <summary>
        /// Day
        /// </summary>
        [Column]
        public int _DAY { get; set; }
        /// <summary>
        /// Month
        /// </summary>
        [Column]
        public int _MONTH { get; set; }
        /// <summary>
        /// Year
        /// </summary>
        [Column]
        public int _YEAR { get; set; }
        /// <summary>
        /// The working day
        /// </summary>
        [Column]
        public int _IS_WORKING { get; set; }
        /// <summary>
        /// It is user labor day
        /// </summary>
        [Column]
        public int _IS_OWN { get; set; }
    }
    /// <summary>
    /// One row per task of a route. It carries many of the same columns as
    /// DtoWFV_GetInfoAboutSubFlow, but some nullability differs. Here _FROM_BPSTART is nullable and
    /// _IS_CHILD_TYPICAL is not.
    /// </summary>
    internal class DtoWFV_GetRouteTasks
    {
        /// <summary>
        /// Task ID
        /// </summary>
        [Column]
        public int _ID_OPERATION { get; set; }
        /// <summary>
        /// State
        /// </summary>
        [Column]
        public int _STATE { get; set; }
        /// <summary>
        /// Role ID
        /// </summary>
        [ColumnNullable]
        public int? _ID_ROLE { get; set; }
        /// <summary>
        /// Role name
        /// </summary>
        [Column]
        public string _ROLENAME { get; set; }
        /// <summary>
        /// User ID
        /// </summary>
        [ColumnNullable]
        public int? _ID_USER { get; set; }
        /// <summary>
        /// User Login Name
        /// </summary>
        [Column]
        public string _USERNAME { get; set; }
        /// <summary>
        /// User Full name
        /// </summary>
        [Column]
        public string _USER_FULLNAME { get; set; }
        /// <summary>
        /// Task name
        /// </summary>
        [Column]
        public string _TASK { get; set; }
        /// <summary>
        /// Date when the process is issued for execution
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_SEND { get; set; }
        /// <summary>
        /// Date when the transaction began
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        /// <summary>
        /// Time allotted for this step (in hours)
        /// </summary>
        [ColumnNullable]
        public int? _TIME_LIMIT { get; set; }
        /// <summary>
        /// Critical execution date
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_CRITICAL { get; set; }
        /// <summary>
        /// Transaction completion date
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }
        /// <summary>
        /// Sign-off ID
        /// </summary>
        [ColumnNullable]
        public int? _ACCEPT_ID { get; set; }
        /// <summary>
        /// Sign-off name
        /// </summary>
        [Column]
        public string _ACCEPT_NAME { get; set; }
        /// <summary>
        /// The flag indicating that the current user is the owner of the role
        /// It is also possible for a user to own the role but be a regular executor, not a head of the role.
        /// </summary>
        [Column]
        public int _YOU { get; set; }
        /// <summary>
        /// Embedded process ID
        /// </summary>
        [ColumnNullable]
        public int? _ID_CHILD { get; set; }
        /// <summary>
        /// Embedded process state ID
        /// </summary>
        [ColumnNullable]
        public int? _CHILD_STATE { get; set; }
        /// <summary>
        /// Type of task specified by the method GetTasks
        /// </summary>
        [Column]
        public int _TYPE { get; set; }
        /// <summary>
        /// An attribute terminator at this stage
        /// </summary>
        [Column]
        public int _STOP { get; set; }
        /// <summary>
        /// Atribute cancel the role performer
        /// </summary>
        [Column]
        public int _CANTRANSFORM { get; set; }
        /// <summary>
        /// Planning duration of execution of the stage
        /// </summary>
        [ColumnNullable]
        public int? _TIME_PLAN { get; set; }
        /// <summary>
        /// Sign of using time as a base bp
        /// </summary>
        [ColumnNullable]
        public int? _FROM_BPSTART { get; set; }
        /// <summary>
        /// Signature role
        /// </summary>
        [ColumnNullable]
        public int? _SIGNROLE_ID { get; set; }
        /// <summary>
        /// View Name signing
        /// </summary>
        [Column]
        public string _SIGNROLE_NAME { get; set; }
        /// <summary>
        /// A plain int, so every row must supply a value for this column.
        /// </summary>
        [Column]
        public int _NUMB { get; set; }
        /// <summary>
        /// Nullable, because a task may have no template stage value.
        /// </summary>
        [ColumnNullable]
        public int? _ID_TBP_STAGE { get; set; }
        /// <summary>
        /// A plain int flag. It is never null in this row.
        /// </summary>
        [Column]
        public int _ACTUATED { get; set; }
        /// <summary>
        /// A plain int flag. It is never null in this row.
        /// </summary>
        [Column]
        public int _POSSIBLE_DEACTUATED { get; set; }
        /// <summary>
        /// A plain int flag. It is never null in this row.
        /// </summary>
        [Column]
        public int _ASSIGN_OWNER { get; set; }
        /// <summary>
        /// Non-nullable here, unlike the nullable column of the same name in
        /// DtoWFV_GetInfoAboutSubFlow.
        /// </summary>
        [Column]
        public int _IS_CHILD_TYPICAL { get; set; }
        /// <summary>
        /// A plain int flag. It is never null in this row.
        /// </summary>
        [Column]
        public int _CANDELEGATE { get; set; }
        /// <summary>
        /// A plain int, so every row must supply a value for this column.
        /// </summary>
        [Column]
        public int _NEXTSTEP { get; set; }
    }
    /// <summary>
    /// One row per recipient of a letter. Either the role fields or the user fields may be null,
    /// depending on the recipient.
    /// </summary>
    internal class DtoWFV_GetGroupLetterRecipients
    {
        /// <summary>
        /// Letter Id
        /// </summary>
        [Column]
        public int _ID_LETTER { get; set; }
        /// <summary>
        /// Role ID
        /// </summary>
        [ColumnNullable]
        public int? _ROLE_ID { get; set; }
        /// <summary>
        /// Role name
        /// </summary>
        [Column]
        public string _ROLENAME { get; set; }
        /// <summary>
        /// User ID
        /// </summary>
        [ColumnNullable]
        public int? _USER_ID { get; set; }
        /// <summary>
        /// User login name
        /// </summary>
        [Column]
        public string _USERNAME { get; set; }
        /// <summary>
        /// User full name
        /// </summary>
        [Column]
        public string _USER_FULLNAME { get; set; }
        /// <summary>
        /// Readable
        /// </summary>
        [Column]
        public int _READ { get; set; }
        /// <summary>
        /// Nullable, so a letter that has not been read has no date here.
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_READ { get; set; }
        /// <summary>
        /// label creator
        /// </summary>
        [Column]
        public int _CREATOR { get; set; }
        /// <summary>
        /// A plain int flag, read alongside _CREATOR.
        /// </summary>
        [Column]
        public int _AUDITOR { get; set; }
        /// <summary>
        /// Recipient type
        /// </summary>
        [Column]
        public int _TYPE { get; set; }
    }
    /// <summary>
    /// A full user record. Every string column maps directly, and only _MAINPOSITION_ID may be
    /// null.
    /// </summary>
    internal class DtoWFV_GetUserProperties
    {
        /// <summary>
        /// Identifier
        /// </summary>
        [Column]
        public int _ID { get; set; }
        /// <summary>
        /// Actor identifier
        /// </summary>
        [Column]
        public int _IDACTOR { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        [Column]
        public string _NAME { get; set; }
        /// <summary>
        /// Full name
        /// </summary>
        [Column]
        public string _FULLNAME { get; set; }
        /// <summary>
        /// E-mail
        /// </summary>
        [Column]
        public string _MAIL { get; set; }
        /// <summary>
        /// Directory
        /// </summary>
        [Column]
        public string _WORKDIR { get; set; }
        /// <summary>
        /// Filedir
        /// </summary>
        [Column]
        public string _FILEDIR { get; set; }
        /// <summary>
        /// Profile identifier
        /// </summary>
        [Column]
        public int _PROFILE_ID { get; set; }
        /// <summary>
        /// Profile
        /// </summary>
        [Column]
        public string _PROFILE { get; set; }
        /// <summary>
        /// Read as an int flag, not a bool.
        /// </summary>
        [Column]
        public int _WINUSER { get; set; }
        [Column]
        public string _PHONE { get; set; }
        [Column]
        public string _SKYPE { get; set; }
        [Column]
        public string _IM { get; set; }
        [Column]
        public string _WEBPAGE { get; set; }
        [Column]
        public string _NOTE { get; set; }
        /// <summary>
        /// Record status
        /// </summary>
        [Column]
        public int _STATUS { get; set; }
        /// <summary>
        /// Nullable, because a user may have no main position.
        /// </summary>
        [ColumnNullable]
        public int? _MAINPOSITION_ID { get; set; }
        [Column]
        public string _PATH { get; set; }
        [Column]
        public int _IS_ADMIN { get; set; }
        [Column]
        public int _IS_MISSING_USER { get; set; }
        [Column]
        public int _HAS_PASSWORD { get; set; }
        [Column]
        public string _GUID { get; set; }
        [Column]
        public string _USERDIR { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so the query must return a date even for a user who has never
        /// logged in.
        /// </summary>
        [Column]
        public DateTime _LAST_LOGIN_DATE { get; set; }
        [Column]
        public string _SSO_GUID { get; set; }
    }
    /// <summary>
    /// The first shape of unit properties. Its parent and leader are nullable IDs.
    /// </summary>
    internal class DtoWFV_GetUnitProperties_0
    {
        /// <summary>
        /// Full name of the unit
        /// </summary>
        [Column]
        public string _NAME { get; set; }
        /// <summary>
        /// Description of the unit
        /// </summary>
        [Column]
        public string _DESCRIPTION { get; set; }
        /// <summary>
        /// ID of parent node of the unit
        /// </summary>
        [ColumnNullable]
        public int? _PARENT { get; set; }
        /// <summary>
        /// Name of parent node of the unit
        /// </summary>
        [Column]
        public string _PARENTNAME { get; set; }
        /// <summary>
        /// Unit code
        /// </summary>
        [Column]
        public string _CODE { get; set; }
        /// <summary>
        /// Unit phone number
        /// </summary>
        [Column]
        public string _PHONE { get; set; }
        /// <summary>
        /// Unit website URL
        /// </summary>
        [Column]
        public string _WEBPAGE { get; set; }
        /// <summary>
        /// ID of role of unit leader
        /// </summary>
        [ColumnNullable]
        public int? _LEADER_POSITION { get; set; }
    }
    /// <summary>
    /// The second shape of unit properties. Its department and leader are plain ints, so they are
    /// never null.
    /// </summary>
    internal class DtoWFV_GetUnitProperties_1
    {
        /// <summary>
        /// Full name of the unit
        /// </summary>
        [Column]
        public string _NAME { get; set; }
        /// <summary>
        /// Description of the unit
        /// </summary>
        [Column]
        public string _DESCRIPTION { get; set; }
        /// <summary>
        /// ID of department that unit belongs to
        /// </summary>
        [Column]
        public int _ID_DEPARTMENT { get; set; }
        /// <summary>
        /// Full name of department that unit belongs to
        /// </summary>
        [Column]
        public string _NAME_DEPARTMENT { get; set; }
        /// <summary>
        /// Unit code
        /// </summary>
        [Column]
        public string _CODE { get; set; }
        /// <summary>
        /// ID of unit leader
        /// </summary>
        [Column]
        public int _LEADER { get; set; }
    }
    /// <summary>
    /// One letter. _ID_PARENT and _ROOT are nullable, so a letter that starts a thread may have no
    /// parent or root.
    /// </summary>
    internal class DtoWFV_GetLetter_1
    {
        /// <summary>
        /// Letter Id
        /// </summary>
        [Column]
        public int _ID_LETTER { get; set; }
        /// <summary>
        /// Id parent letter
        /// </summary>
        [ColumnNullable]
        public int? _ID_PARENT { get; set; }
        /// <summary>
        /// Id root letter
        /// </summary>
        [ColumnNullable]
        public int? _ROOT { get; set; }
        /// <summary>
        /// Letter context object
        /// </summary>
        [Column]
        public int _ASSOCIATION { get; set; }
        /// <summary>
        /// Letter Name
        /// </summary>
        [Column]
        public string _MSG_SUBJECT { get; set; }
        /// <summary>
        /// Letter body text
        /// </summary>
        [Column]
        public string _MSG_BODY { get; set; }
        /// <summary>
        /// Letter Author Id
        /// </summary>
        [ColumnNullable]
        public int? _AUTHOR_ID { get; set; }
        /// <summary>
        /// Letter author login name
        /// </summary>
        [Column]
        public string _AUTHOR_NAME { get; set; }
        /// <summary>
        /// Full name of user logon to the system
        /// </summary>
        [Column]
        public string _AUTHOR_FULLNAME { get; set; }
        /// <summary>
        /// Letter Start Date
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_SEND { get; set; }
        /// <summary>
        /// Date of reading the letter by recipient
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_READ { get; set; }
        /// <summary>
        /// Recipient type of letter
        /// </summary>
        [ColumnNullable]
        public int? _RECIPIENT_TYPE { get; set; }
        /// <summary>
        /// Attachment marker
        /// </summary>
        [Column]
        public int _ATTACHMENTS { get; set; }
        /// <summary>
        /// Notes flag available on the letter
        /// </summary>
        [Column]
        public int _HAS_MARKS { get; set; }
        /// <summary>
        /// Indication of the priority of the letter
        /// </summary>
        [Column]
        public int _PRIORITY { get; set; }
        /// <summary>
        /// Communication channel by which the letter was sent / System
        /// </summary>
        [Column]
        public int _CHANNEL { get; set; }
        /// <summary>
        /// Request confirmation of read letter
        /// </summary>
        [Column]
        public int _NOTIFYABOUTREAD { get; set; }
        /// <summary>
        /// Letter format
        /// </summary>
        [Column]
        public string _FORMAT { get; set; }
    }
    /// <summary>
    /// One named process variable per row, with its value kept as a string.
    /// </summary>
    internal class DtoWFV_GetBPVariables
    {
        /// <summary>
        /// Route ID
        /// </summary>
        [Column]
        public int _ID_ROUTE { get; set; }
        /// <summary>
        /// Name of attribute
        /// </summary>
        [Column]
        public string _NAME { get; set; }
        /// <summary>
        /// Attribute value
        /// </summary>
        [Column]
        public string _VALUE { get; set; }
        /// <summary>
        /// Attribute read only
        /// </summary>
        [Column]
        public int _READONLY { get; set; }
    }
    /// <summary>
    /// One row per process-level event handler. It has the same columns as
    /// DtoWFV_GetStageHandlerList.
    /// </summary>
    internal class DtoWFV_GetBProcEventHandlers
    {
        /// <summary>
        /// ID event handler
        /// </summary>
        [Column]
        public int _ID_OPER { get; set; }
        /// <summary>
        /// Event Handler Name
        /// </summary>
        [Column]
        public string _NAME { get; set; }
        /// <summary>
        /// ID event handler description
        /// </summary>
        [Column]
        public int _ID_OPER_DESCR { get; set; }
        /// <summary>
        /// Event type
        /// </summary>
        [Column]
        public int _EVENT_TYPE { get; set; }
        /// <summary>
        /// Event Code
        /// </summary>
        [Column]
        public int _EVENT_CODE { get; set; }
        /// <summary>
        /// A plain int, read with the event type and code.
        /// </summary>
        [Column]
        public int _EVENT_ORDER { get; set; }
    }
    /// <summary>
    /// One row per user who received a letter. _USER_ID is not nullable here, unlike in
    /// DtoWFV_GetGroupLetterRecipients.
    /// </summary>
    internal class DtoWFV_GetLetterRecipients2
    {
        /// <summary>
        /// User ID
        /// </summary>
        [Column]
        public int _USER_ID { get; set; }
        /// <summary>
        /// Username
        /// </summary>
        [Column]
        public string _USER_NAME { get; set; }
        /// <summary>
        /// Full username
        /// </summary>
        [Column]
        public string _USER_FULLNAME { get; set; }
        /// <summary>
        /// Read date letter
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_READ { get; set; }
        /// <summary>
        /// Recipient type of letter
        /// </summary>
        [Column]
        public int _RECIPIENT_TYPE { get; set; }
    }
    /// <summary>
    /// Name and value pairs for an item in a route, with the value kept as a string.
    /// </summary>
    internal class DtoWFV_GetRouteItemVariables
    {
        /// <summary>
        /// Name of attribute
        /// </summary>
        [Column]
        public string _NAME { get; set; }
        /// <summary>
        /// Attribute value
        /// </summary>
        [Column]
        public string _VALUE { get; set; }
    }
    /// <summary>
    /// A binary variable value, read as a raw byte array.
    /// </summary>
    internal class DtoWFV_GetRouteItemBlobVariable
    {
        /// <summary>
        /// Attribute value
        /// </summary>
        [Column]
        public byte[] _VALUE { get; set; }
    }
    /// <summary>
    /// A binary process variable, read as a raw byte array.
    /// </summary>
    internal class DtoWFV_GetBPBlobVariable
    {
        [Column]
        public byte[] _VALUE { get; set; }
    }
    /// <summary>
    /// The definition of a process attribute. _LIST is kept as a single string.
    /// </summary>
    internal class DtoWFV_GetBProcAttributes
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
    /// The value of a process attribute. The value is kept as a string whatever _ATTRTYPE is.
    /// </summary>
    internal class DtoWFV_GetBProcAttrValues
    {
        [Column]
        public int _ID_ATTR { get; set; }
        [Column]
        public string _ATTRNAME { get; set; }
        [Column]
        public int _ATTRTYPE { get; set; }
        [Column]
        public string _ATTRVALUE { get; set; }
    }
}
