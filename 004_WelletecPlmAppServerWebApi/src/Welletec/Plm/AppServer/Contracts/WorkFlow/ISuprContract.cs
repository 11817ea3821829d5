/*
 * Defines a WCF service contract for task and plan work. It covers tasks, milestones, plans with
 * their versions, plan tasks and actors, links between tasks, workers, checkers, subscribers,
 * authors, attributes and their values, attachments, work records, favourites, templates and
 * business-process binding. Members marked OperationContract are exposed as service operations.
 * Reads return TableResult, and writes return nothing, an Int32 or an untyped Object. Members in
 * the bulk region carry only ComExportIgnore and no OperationContract, so WCF does not publish
 * them even though they remain on the interface.
 */
using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.DTO.Workflow;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
    /// <summary>
    /// ServiceContract makes the interface a WCF contract. Only members that also carry
    /// OperationContract become remotely callable, so a new method needs that attribute to be
    /// reachable.
    /// </summary>
    [ServiceContract]
    public interface ISuprContract
    {
        [OperationContract]
        Int32 suGetActorTypesForVersion(Int32 inIDPlanTask, Int32 inIdActor);

        /// <summary>
        /// inWithSubtasks is an Int32 rather than a Boolean, so the contract accepts any number
        /// here, not just two states.
        /// </summary>
        [OperationContract]
        TableResult suGetTaskHistory(Int32 inTaskID, Int32 inWithSubtasks);

        [OperationContract]
        void suChangeTaskKind(Int32 taskId, Int32 taskKind);

        [OperationContract]
        TableResult suCheckResourceConflict(Int32 inIdTask);

        [OperationContract]
        TableResult suGetTaskHistoryContent(Int32 inIDTaskHistory, Int32 inChangedSubj);

        /// <summary>
        /// suSetTimeConflict and suSetResourceConflict have the same shape: a task id and an
        /// integer flag, returning an untyped Object.
        /// </summary>
        [OperationContract]
        Object suSetTimeConflict(Int32 inIdTask, Int32 inFlag);

        [OperationContract]
        Object suSetResourceConflict(Int32 inIdTask, Int32 inFlag);

        /// <summary>
        /// Unlike suNewTask, this takes no plan duration, plan finish date, completion or end
        /// restriction; it has one planStartDate and one begin restriction.
        /// </summary>
        [OperationContract]
        Int32 suNewMilestone(Int32 parentId,Int32 childPos, String topic, Object description, Int32 authorId, DateTime planStartDate, Object deadline, Object startDate, Int32 priority, Int32 taskState, Int32 calcDirection, Int32 beginRestriction);
        
        /// <summary>
        /// Mirrors suNewMilestone but has no parent, position, start date or state; state is set by
        /// the separate suSetStateMilestone.
        /// </summary>
        [OperationContract]
        void suUpdateMilestone(Int32 taskId, String topic, Object description, Int32 authorId, DateTime planStartDate, Object deadline, Int32 priority, Int32 calcDirection, Int32 beginRestriction);

        /// <summary>
        /// Takes the same eighteen parameters in the same order as suNewTask. A plan name and a
        /// string description replace topic and the Object description.
        /// </summary>
        [OperationContract]
        Int32 suNewPlan(Int32 parentId, Int32 childPos, string stPlanName, string stDescription, int authorId, Double planDuration, System.DateTime planStartDate, System.DateTime planFinishDate, object deadline, Double duration, object startDate, object finishDate, int priority, int completion, int state, int calcDirection, int beginRestriction, int endRestriction);

        /// <summary>
        /// Unlike suSetState, this has no duration, and TaskReference is required rather than
        /// defaulting to 0.
        /// </summary>
        [OperationContract]
        void suSetStateMilestone(Int32 inIdTask, Int32 inTaskState, String Comment, Int32 TaskReference);

        /// <summary>
        /// inActual is an Int32, and suGetPlans takes an argument of the same name as a filter.
        /// </summary>
        [OperationContract]
        void suUpdatePlan(Int32 inIDPlan, String stPlanName, String stDescription, Int32 inActual);

        [OperationContract]
        void suDeletePlan(Int32 inIDPlan);

        /// <summary>
        /// The three dates are typed object, so callers pass boxed values or null rather than
        /// DateTime; the Int32 result is the only typed output.
        /// </summary>
        [OperationContract]
        Int32 suNewPlanVersion(Int32 inIDPlan, String stNumber, [ComExportByRef] object dtDateOfCreate, [ComExportByRef] object dtPeriodBegin,[ComExportByRef]  object dtPeriodEnd);

        /// <summary>
        /// Only the period can be changed here; the number and creation date given to
        /// suNewPlanVersion cannot be updated through this call.
        /// </summary>
        [OperationContract]
        void suUpdatePlanVersion(Int32 inIdPlanVersion, [ComExportByRef] object dtPeriodBegin, [ComExportByRef] object dtPeriodEnd);

        [OperationContract]
        void suDeletePlanVersion(Int32 inIdPlanVersion);

        /// <summary>
        /// The approval date is typed object, like the other plan-version dates, and is passed
        /// together with the new state.
        /// </summary>
        [OperationContract]
        void suSetStatePlanVersion(Int32 inIdPlanVersion, [ComExportByRef] object dtDateOfApprove, Int32 inState);

        [OperationContract]
        Object suCheckTopicalityPlanVersion(Int32 inIdPlanVersion);

        [OperationContract]
        TableResult suGetDeletedTasks();

        /// <summary>
        /// A plan task is addressed by the pair of plan version id and task id; childPos here is
        /// named inChildNum in suUpdatePlanTask.
        /// </summary>
        [OperationContract]
        Int32 suNewPlanTask(Int32 inIdPlanVersion, Int32 inIdTask, Int32 inChildPos, Boolean isCriticality);

        [OperationContract]
        void suUpdatePlanTask(Int32 inIdPlanVersion, Int32 inIdTask, Int32 inChildNum, Boolean isCriticality);

        /// <summary>
        /// The argument order is task then plan version, the reverse of suNewPlanTask and
        /// suUpdatePlanTask. Both are Int32, so swapped arguments still compile.
        /// </summary>
        [OperationContract]
        void suDeletePlanTask(Int32 inIdTask, Int32 inIdPlanVersion);

        /// <summary>
        /// Actor type comes before actor id here, but suDeletePlanActor takes them the other way
        /// round.
        /// </summary>
        [OperationContract]
        void suSetPlanActor(Int32 inActorType, Int32 inIdActor, Int32 inIdPlanVersion);

        /// <summary>
        /// Takes actor id before actor type, the reverse of suSetPlanActor; both are Int32, so a
        /// swap is not caught by the compiler.
        /// </summary>
        [OperationContract]
        void suDeletePlanActor(Int32 inIdActor, Int32 inActorType, Int32 inIdPlanVersion);
        /// <summary>
        /// The blank line does not detach the attribute: OperationContract still applies to
        /// suGetPlan on the next declaration.
        /// </summary>
        [OperationContract]

        TableResult suGetPlan(Int32 inIDPlan);

        [OperationContract]
        TableResult suGetPlanVersion(Int32 inIdPlanVersion);

        /// <summary>
        /// Lists plan versions for a user, narrowed by actor type and state, both given as plain
        /// integers.
        /// </summary>
        [OperationContract]
        TableResult suGetWorkerPlanVersions(Int32 inIdUser, Int32 inActorType, Int32 inState);

        [OperationContract]
        TableResult suGetPlanTasks(Int32 inIdPlanVersion);

        [OperationContract]
        TableResult suGetPlanActors(Int32 inIdPlanVersion);

        /// <summary>
        /// Takes only a plan version id, so it acts on all plan tasks of that version rather than a
        /// single one.
        /// </summary>
        [OperationContract]
        void suRefreshPlanTask(Int32 inIdPlanVersion);

        [OperationContract]
        TableResult suGetPlans(Int32 inIdActor, Int32 inActual);

        [OperationContract]
        TableResult suGetPlanVersions(Int32 inIDPlan);

        [OperationContract]
        TableResult suGetPlanTask(Int32 inIDPlanTask);

        /// <summary>
        /// Start, finish and duration are all typed object, so any of them can be passed as null or
        /// as a boxed value.
        /// </summary>
        [OperationContract]
        void suSetActualDates(Int32 inIdTask, [ComExportByRef] object dtStart, [ComExportByRef] object dtFinish, [ComExportByRef] object inDuration); 

        [OperationContract]
        void suSetActualDatesMilestone(Int32 inIdTask, [ComExportByRef] object  dtStart);

        [OperationContract]
        TableResult suGetTasksByObjectID(Int32 inIDObject, Int32 inMode);

        /// <summary>
        /// This and the next two report queries filter workers and authors by strings, not by the
        /// Int32 ids used elsewhere; the period bounds are typed object.
        /// </summary>
        [OperationContract]
        TableResult suTasksPlansByPeriod([ComExportByRef] Int32[] taskIdList, [ComExportByRef] object dtBegin, [ComExportByRef] object dtEnd, [ComExportByRef] String stWorkers, [ComExportByRef] String stAuthors);

        [OperationContract]
        TableResult suNotStartedTasks([ComExportByRef] Int32[] taskIdList, [ComExportByRef] String stWorkers, [ComExportByRef] String stAuthors);

        [OperationContract]
        TableResult suOverdueTasks([ComExportByRef] Int32[] taskIdList, [ComExportByRef] object dtBegin, [ComExportByRef] object dtEnd, [ComExportByRef] String stWorkers, [ComExportByRef] String stAuthors);

        /// <summary>
        /// suGetUserWorkLoad adds a states string, two Int32 workload settings and two sbyte
        /// switches for summary and milestone rows.
        /// </summary>
        [OperationContract]
        TableResult suGetUserWorkLoad([ComExportByRef] Int32[] taskIdList, [ComExportByRef] object dtBegin, [ComExportByRef] object dtEnd, String stStates, String stWorkers, String stAuthors, Int32 inUseWorkload, Int32 inMinWorkLoad, sbyte inRetSummary, sbyte inRetMilestone);

        /// <summary>
        /// The states argument is typed object here, unlike the String states argument of
        /// suGetUserWorkLoad.
        /// </summary>
        [OperationContract]
        TableResult suGetProjects(Int32 inIdUser, [ComExportByRef] object stStates, sbyte inFetchSubscr);

        [OperationContract]
        void suBindWFProcess(Int32 inTaskID, Int32 inBPID);

        /// <summary>
        /// Takes only the task id and returns an Int32, whereas suBindWFProcess needs both the task
        /// id and the process id.
        /// </summary>
        [OperationContract]
        Int32 suUnbindWFProcess(Int32 inTaskID);

        /// <summary>
        /// Sets start mode, typical process id, PDM object id and start point for the task in one
        /// call, all as Int32.
        /// </summary>
        [OperationContract]
        void suSetWFProcessParams(Int32 inTaskID, Int32 inStartMode, Int32 inTBP_ID, Int32 inPDMObjectID, Int32 inStartPoint);

        [OperationContract]
        Object suGetRelatedTask(Int32 inBP_ID);

        /// <summary>
        /// attrList defaults to null when a caller using this interface omits it; the same default
        /// appears on several task readers below.
        /// </summary>
        [OperationContract]
        TableResult suGetNewTasks(Int32 userId, Int32 mode, String[] attrList = null);

        [OperationContract]
        TableResult suGetCompletedTasks(Int32 userId, Int32 mode, String[] attrList = null);

        /// <summary>
        /// Five Booleans choose which fields the pattern is matched against, and Context is an
        /// Int32 array passed alongside mode and attrList, neither of which has a default here.
        /// </summary>
        [OperationContract]
        TableResult suFindTasksSimple(String stPattern, Boolean boTopic, Boolean boDescription, Boolean boWorkerName, Boolean boAuthorName, Boolean boAttachments, Int32[] Context, Int32 mode, String[] attrList);

        /// <summary>
        /// A checker is added with suSetChecker and removed with suFireChecker, both keyed by the
        /// pair of task id and user id.
        /// </summary>
        [OperationContract]
        void suSetChecker(Int32 taskId, Int32 userId);

        [OperationContract]
        void suFireChecker(Int32 taskId, Int32 userId);

        [OperationContract]
        TableResult suGetCheckingTasks(Int32 userId, Int32[] stateList, Int32 mode, String[] attrList = null);

        /// <summary>
        /// Eighteen positional arguments with adjacent Double pairs and six trailing Int32 values,
        /// such as priority, completion and taskState; a swapped pair compiles without error.
        /// </summary>
        [OperationContract]
        Int32 suNewTask(Int32 parentId, Int32 childPos, String topic, Object description, Int32 authorId, Double planDuration, DateTime planStartDate, DateTime planFinishDate, Object deadline, Double duration, Object startDate, Object finishDate, Int32 priority, Int32 completion, Int32 taskState, Int32 calcDirection, Int32 beginRestriction, Int32 endRestriction);

        /// <summary>
        /// Leaves out actual duration, actual start and finish, and state; those are set through
        /// suSetActualDates and suSetState.
        /// </summary>
        [OperationContract]
        void suUpdateTask(Int32 taskId, String topic, Object description, Int32 authorId, Double planDuration, DateTime planStartDate, DateTime planFinishDate, Object deadline, Int32 priority, Int32 completion, Int32 calcDirection, Int32 beginRestriction, Int32 endRestriction);

        /// <summary>
        /// withSubTasks defaults to false, so an omitted argument deletes only the given task; the
        /// call returns a TableResult instead of void.
        /// </summary>
        [OperationContract]
        TableResult suDeleteTask(Int32 taskId,  Boolean withSubTasks = false);

        /// <summary>
        /// Tasks are ordered as prior then successor. The lag is given both as an Int32 and as a
        /// DateTime, and suUpdateLink cannot change either task.
        /// </summary>
        [OperationContract]
        Int32 suNewLink(Int32 priorTaskId, Int32 succTaskId, Int32 linkType, Int32 lag, DateTime dtDateLag);

        [OperationContract]
        void suUpdateLink(Int32 linkId, Int32 linkType, Int32 lag, DateTime dtDateLag);

        [OperationContract]
        void suDeleteLink(Int32 linkId);

        /// <summary>
        /// Sets trust and workload together when assigning; trust alone can later be changed with
        /// suSetTrust, and suFireWorker removes the assignment.
        /// </summary>
        [OperationContract]
        void suSetWorker(Int32 taskId, Int32 workerId, Boolean isTrusted, Int32 workLoad, Int32 useWorkLoad);


        [OperationContract]
        void suFireWorker(Int32 taskId, Int32 workerId);
        
        [OperationContract]
        TableResult suGetWorkers(Int32 taskId);
        
        /// <summary>
        /// Attribute definitions are created and updated by name and type; the update returns an
        /// Object, like the create.
        /// </summary>
        [OperationContract]
        Object suNewAttribute(String name, Int32 attrType);

        [OperationContract]
        Object suUpdateAttribute(Int32 attrId, String name, Int32 attrType);

        [OperationContract]
        void suDeleteAttribute(Int32 attrId);

        [OperationContract]
        Object suGetAttributeList();

        /// <summary>
        /// Creates a value by attribute name, while suUpdateAttributeValue needs the task,
        /// attribute and value ids as well as the name, and deletion needs only the value id.
        /// </summary>
        [OperationContract]
        Object suNewAttributeValue(Int32 taskId, String attrName, Object Value, Int32 valueType);

        [OperationContract]
        void suUpdateAttributeValue(Int32 taskId, Int32 attrId, Int32 attrValueId, String attrName, Object Value, Int32 valueType);

        [OperationContract]
        void suDeleteAttributeValue(Int32 attrValueId); 

        [OperationContract]
        Object suGetAttributeValueList();

        /// <summary>
        /// An attachment carries a URL, a name, a type, a linked object id and an attachment type
        /// id; only the name can be changed afterwards.
        /// </summary>
        [OperationContract]
        Int32 suNewTaskAttachment(Int32 inIdTask, String txtURL, String stAttachmentName, Int32 inType, Int32 inIdObjects, Int32 inIdAttachmentType);

        [OperationContract]
        void suUpdateTaskAttachment(Int32 inIdTaskAttachment, String stAttachmentName);

        [OperationContract]
        void suDeleteTaskAttachment(Int32 inIdTaskAttachment);

        [OperationContract]
        TableResult suGetTaskAttachments(Int32 inIdTask);

        /// <summary>
        /// Reads one task; mode and the optional attribute list follow the same pattern as the
        /// multi-task readers.
        /// </summary>
        [OperationContract]
        TableResult suGetTask(Int32 taskId, Int32 mode, String[] attrList = null);

        [OperationContract]
        void suUpdateWBS(Int32 parentId, Int32 childId, Int32 childPos);

        [OperationContract]
        void suSetTrust(Int32 taskId, Int32 workerId, Boolean isTrusted);
        
        /// <summary>
        /// subscribeAuthor is a Boolean set in the same call as the author change.
        /// </summary>
        [OperationContract]
        void suSetAuthor(Int32 taskId, Int32 authorId, Boolean subscribeAuthor);

        /// <summary>
        /// Subscribers are added with a trust flag and removed with suKickSubscriber, both keyed by
        /// task id and subscriber id.
        /// </summary>
        [OperationContract]
        void suSetSubscriber(Int32 taskId, Int32 subscriberId,Boolean isTrusted);

        [OperationContract]
        void suKickSubscriber(Int32 taskId, Int32 subscriberId);

        [OperationContract]
        TableResult suGetTasks(Int32[] taskIdList, Int32 mode, String[] attrList = null);

        [OperationContract]
        TableResult suGetWBS(Int32 taskId,  Int32 direction, Int32 full, Int32 mode,  String[] attrList = null);

        /// <summary>
        /// Same arguments as suGetWBS, but attrList has no default here, so callers must pass it
        /// explicitly, even as null.
        /// </summary>
        [OperationContract]
        TableResult suGetLinks(Int32 taskId, Int32 direction, Int32 full, Int32 mode, String[] attrList);

        [OperationContract]
        TableResult suGetSubscribers(Int32 taskId);

        /// <summary>
        /// Incoming, outgoing and subscribed task lists all filter by user id and an Int32 array of
        /// states.
        /// </summary>
        [OperationContract]
        TableResult suGetIncomingTasks(Int32 userId, Int32[] stateList, Int32 mode, String[] attrList = null);

        [OperationContract]
        TableResult suGetOutcomingTasks(Int32 userId, Int32[] stateList, Int32 mode, String[] attrList = null);

        [OperationContract]
        TableResult suGetSubscribedTasks(Int32 userId, Int32[] stateList, Int32 mode, String[] attrList = null);

        /// <summary>
        /// Archived and cancelled lists filter by a year instead of states, and attrList is
        /// required.
        /// </summary>
        [OperationContract]
        TableResult suGetArchivedTasks(Int32 userId, Int32 year, Int32 mode, String[] attrList);

        [OperationContract]
        TableResult suGetCancelledTasks(Int32 userId,  Int32 year, Int32 mode, String[] attrList);

        /// <summary>
        /// rangeParam is paired with rangeStart and rangeEnd, both typed object, while userAspect
        /// chooses the user's role as an integer.
        /// </summary>
        [OperationContract]
        TableResult suGetTasksEx(Int32 userId, Int32 userAspect, Int32[] stateList, Int32 rangeParam, Object rangeStart, Object rangeEnd, Int32 mode, String[] attrList);
       
        /// <summary>
        /// duration is an Int32 here, whereas task durations elsewhere are Double. TaskReference
        /// defaults to 0 when omitted through this interface.
        /// </summary>
        [OperationContract]
        void suSetState(Int32 taskId, Int32 state, Int32 duration, String Comment, Int32 TaskReference = 0);

        /// <summary>
        /// Link query over an array of task ids, with the same direction, full and mode arguments
        /// as suGetLinks.
        /// </summary>
        [OperationContract]
        TableResult suGetLinksAll(Int32[] taskIdList, Int32 direction, Int32 full, Int32 mode, String[] attrList);

        /// <summary>
        /// suGetExistParent and suGetExistPrior both take the prior then successor task id and
        /// answer with an Int32.
        /// </summary>
        [OperationContract]
        Int32 suGetExistParent(Int32 IdTaskPrior, Int32 IdTaskSucc);

        [OperationContract]
        Int32 suGetExistPrior(Int32 IdTaskPrior, Int32 IdTaskSucc);

        [OperationContract]
        TableResult suGetFavTasks(Int32 IdUser, Int32 mode, String[] attrList);

        /// <summary>
        /// Favourites are added and removed by the pair of task id and user id; suGetFavTasks reads
        /// them per user.
        /// </summary>
        [OperationContract]
        void suNewFavTask(Int32 inIdTask, Int32 inIdUser);

        [OperationContract]
        void suDelFavTask(Int32 inIdTask, Int32 inIdUser);

        /// <summary>
        /// Objects are passed as a single String, unlike suGetTasksByObjectID, which takes one
        /// Int32 and a mode.
        /// </summary>
        [OperationContract]
        TableResult suGetTasksByObjects(String objectList, Int32 mode);

        #region suTaskWork

        /// <summary>
        /// A work record holds a date, a Double amount and a comment; update and delete address it
        /// by its own id, not by task.
        /// </summary>
        [OperationContract]
        Int32 suNewTaskWork(Int32 taskId, DateTime date, Double work, String comment);

        [OperationContract]
        void suUpdateTaskWork(Int32 id, DateTime date, Double work, String comment);

        [OperationContract]
        void suDeleteTaskWork(Int32 id);

        [OperationContract]
        TableResult suGetTaskWorkList(Int32 taskId);

        #endregion suTaskWork

        #region suTaskCommonProperty

        /// <summary>
        /// Argument order is start, finish, then duration, while suNewTask passes duration before
        /// the two dates.
        /// </summary>
        [OperationContract]
        void suSetPlanDates(Int32 taskId, DateTime planStartDate, DateTime planFinishDate, Double planDuration);

        [OperationContract]
        void suSetPlanWork(Int32 taskId, Double planWork);

        [OperationContract]
        void suSetActualWork(Int32 taskId, Double work);

        [OperationContract]
        void suSetTaskCompletion(Int32 taskId, Int32 completion);

        /// <summary>
        /// Same fields as suUpdateTask minus plan duration, plan dates and completion; those are
        /// set by suSetPlanDates and suSetTaskCompletion.
        /// </summary>
        [OperationContract]
        void suUpdateTaskProps(Int32 taskId, String topic, Object description, Int32 authorId, Object deadline, Int32 priority, Int32 calcDirection, Int32 beginRestriction, Int32 endRestriction);

        [OperationContract]
        void suSetTaskFixedProperty(Int32 taskId, Int32 fixedProperty);

        #endregion suTaskCommonProperty

        #region suTaskAttrValue

        /// <summary>
        /// Value and attribute are plain strings here, unlike the Object values and integer value
        /// types of suNewAttributeValue.
        /// </summary>
        [OperationContract]
        void suUpdateTaskAttrValue(Int32 taskId, String attrName, String value);

        [OperationContract]
        void suDeleteTaskAttrValue(Int32 taskId, String attrName);

        [OperationContract]
        TableResult suGetTaskAttrValues(Int32 taskId);

        /// <summary>
        /// Reads values for several tasks at once, limited to the given attribute ids.
        /// </summary>
        [OperationContract]
        TableResult suGetTasksAttrValues(Int32[] ids, Int32[] attrIds);

        #endregion suTaskAttrValue

        #region suTaskTemplates

        /// <summary>
        /// Templates are read as TableResult and written back as a single byte array.
        /// </summary>
        [OperationContract]
        TableResult suGetTaskTemplatesInfo();

        [OperationContract]
        TableResult suGetTaskTemplatesContent();

        [OperationContract]
        void suSetTaskTemplatesContent(byte[] content);

        #endregion suTaskTemplates

        /// <summary>
        /// The three roles are passed as short and showArchive as an int, alongside a state array
        /// and mode.
        /// </summary>
        [OperationContract]
        TableResult suGetPlanList(int userId, short initiatorRole, short executorRole, short subscriberRole, int[] stateList, int showArchive, int mode);

        /// <summary>
        /// A single bool chooses the direction of the archive change for the plan.
        /// </summary>
        [OperationContract]
        void suSetPlanArchive(int taskId, bool extract);

        #region Массовые процедуры

        /// <summary>
        /// ComExportIgnore is the only attribute here and on the bulk methods below. Without
        /// OperationContract, WCF does not expose them as operations.
        /// </summary>
        [ComExportIgnore]
        TableResult suSetTasksStates(TaskAndState[] tasksAndStates);

        [ComExportIgnore]
        TableResult suSetTaskPlanParameters(PlanParameter[] planParameters);

        /// <summary>
        /// Unlike suSetWorker, trust and the workload settings are nullable, so callers can pass
        /// null for each one.
        /// </summary>
        [ComExportIgnore]
        TableResult suSetWorkerToTasks(Int32[] taskIds, Int32 actorId, Boolean? isTrusted, Int32? userWorkLoad, Boolean? isTakeWorkLoadUser);

        /// <summary>
        /// actorId is nullable here, while suSetChecker requires a user id.
        /// </summary>
        [ComExportIgnore]
        TableResult suSetCheckerToTasks(Int32[] taskIds, Int32? actorId);

        [ComExportIgnore]
        TableResult suSetActualWorkToTasks(Int32[] taskIds, Double work);

        /// <summary>
        /// description is a String here but an Object in suUpdateTaskProps, and most settings are
        /// nullable.
        /// </summary>
        [ComExportIgnore]
        TableResult suUpdatePropsToTasks(Int32[] taskIds, String topic, String description, Int32? authorId, Int32? priority, Int32? calcDirection, Int32? beginRestriction, Int32? endRestriction);

        [ComExportIgnore]
        TableResult suUpdateAttrValueToTasks(Int32[] taskIds, String attrName, String value);

        /// <summary>
        /// Assigns an array of Subscriber records to every listed task in one call.
        /// </summary>
        [ComExportIgnore]
        TableResult suSetSubscribersToTasks(Int32[] taskIds, Subscriber[] subscribers);

        #endregion Массовые процедуры
    }
}
