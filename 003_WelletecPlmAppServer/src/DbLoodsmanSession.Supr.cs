/*
 * Wraps the supervision task procedures. They create, edit, move and delete tasks in a breakdown
 * tree, set state, dates and completion, and assign workers, a checker, an author and subscribers.
 * They also keep attachments and named attribute values, and read back tasks, projects, history
 * and deleted tasks. Every method pairs an MSSQL exec text with a PostgreSQL one under the same
 * parameter keys. Readers hand an IDbQuery to the caller's executor and writers run
 * ExecuteCommand, while suNewTask and suNewTaskAttachment run their own query to return the new
 * id. suSetTasksStates and suChangeTasks work on batches of ids packed as byte arrays and report
 * rows for the tasks they could not change.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using System.Linq;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of WorkFlow/SuprSystem (the supervision's tasks, Database/workflowsupr.sql), and of the supr tasks of
   /// WorkFlow/NavigatorSystem and MainSystem/UserReplacementSystem.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> A new task (kind: 1 a milestone, 2 a plan); its id. </summary>
      public static int suNewTask(this DbSession db, int parentId, int childPos, string topic, string description, int authorId, double planDuration, DateTime planStart, DateTime planFinish, DateTime? deadline, double duration, DateTime? start, DateTime? finish, int priority, int completion, int state, int calcDirection, int beginRestriction, int endRestriction, int kind = 0)
      {
         // kind defaults to 0, so a caller that omits it asks for neither a milestone (1) nor a
         // plan (2). In the PostgreSQL text cr sits before p_inKind, which works because every
         // argument is bound by name.
         const string MSSQL = "exec dbo.prNewTask @p_inParentId = :parentId:, @p_inChildPos = :childPos:, @p_stTopic = :topic:, @p_stDescription = :description:, @p_inAuthorId = :authorId:, @p_flPlanDuration = :planDuration:, @p_dtPlanStart = :planStart:, @p_dtPlanFinish = :planFinish:, @p_dtDeadline = :deadline:, @p_flDuration = :duration:, @p_dtStart = :start:, @p_dtFinish = :finish:, @p_inPriority = :priority:, @p_inCompletion = :completion:, @p_inState = :state:, @p_inCalcDirection = :calcDirection:, @p_inBeginRestriction = :beginRestriction:, @p_inEndRestriction = :endRestriction:, @p_inKind = :kind:";
         const string PGSQL = "exec dt_supr.prNewTask(p_inParentId => :parentId:, p_inChildPos => :childPos:, p_stTopic => :topic:, p_stDescription => :description:, p_inAuthorId => :authorId:, p_flPlanDuration => :planDuration:, p_dtPlanStart => :planStart:, p_dtPlanFinish => :planFinish:, p_dtDeadline => :deadline:, p_flDuration => :duration:, p_dtStart => :start:, p_dtFinish => :finish:, p_inPriority => :priority:, p_inCompletion => :completion:, p_inState => :state:, p_inCalcDirection => :calcDirection:, p_inBeginRestriction => :beginRestriction:, p_inEndRestriction => :endRestriction:, cr => :pCr:, p_inKind => :kind:);";
         // Nineteen entries, one per placeholder: dates go as DateTime2 and durations as Double.
         // deadline, start and finish are nullable, so a task can be created with no actual dates.
         var parameters = new QueryParameters
         {
            { "parentId", DbType.Int32, parentId },
            { "childPos", DbType.Int32, childPos },
            { "topic", DbType.String, topic },
            { "description", DbType.String, description },
            { "authorId", DbType.Int32, authorId },
            { "planDuration", DbType.Double, planDuration },
            { "planStart", DbType.DateTime2, planStart },
            { "planFinish", DbType.DateTime2, planFinish },
            { "deadline", DbType.DateTime2, deadline },
            { "duration", DbType.Double, duration },
            { "start", DbType.DateTime2, start },
            { "finish", DbType.DateTime2, finish },
            { "priority", DbType.Int32, priority },
            { "completion", DbType.Int32, completion },
            { "state", DbType.Int32, state },
            { "calcDirection", DbType.Int32, calcDirection },
            { "beginRestriction", DbType.Int32, beginRestriction },
            { "endRestriction", DbType.Int32, endRestriction },
            { "kind", DbType.Int32, kind }
         };
         // The new id comes back as a row rather than an output parameter. ExecuteList reads the
         // DtosuNewTask rows, and Single throws InvalidOperationException unless exactly one row
         // came back, so zero or several rows fail the call instead of returning a wrong id.
         return db.CreateQuery<DtosuNewTask>(nameof(suNewTask), MSSQL, PGSQL, parameters).ExecuteList().Single()._INIDTASK;
      }

      /// <summary>
      /// Sends the plan fields with the properties, but takes no actual start, finish, duration or
      /// state; those go through suSetDates and suSetState.
      /// </summary>
      public static void suUpdateTask(this DbSession db, int taskId, string topic, string description, int authorId, double planDuration, DateTime planStart, DateTime planFinish, DateTime? deadline, int priority, int completion, int calcDirection, int beginRestriction, int endRestriction)
      {
         const string MSSQL = "exec dbo.prUpdateTask @p_inIdTask = :taskId:, @p_stTopic = :topic:, @p_stDescription = :description:, @p_inAuthorId = :authorId:, @p_flPlanDuration = :planDuration:, @p_dtPlanStart = :planStart:, @p_dtPlanFinish = :planFinish:, @p_dtDeadline = :deadline:, @p_inPriority = :priority:, @p_inCompletion = :completion:, @p_inCalcDirection = :calcDirection:, @p_inBeginRestriction = :beginRestriction:, @p_inEndRestriction = :endRestriction:";
         const string PGSQL = "exec dt_supr.prUpdateTask(p_inIdTask => :taskId:, p_stTopic => :topic:, p_stDescription => :description:, p_inAuthorId => :authorId:, p_flPlanDuration => :planDuration:, p_dtPlanStart => :planStart:, p_dtPlanFinish => :planFinish:, p_dtDeadline => :deadline:, p_inPriority => :priority:, p_inCompletion => :completion:, p_inCalcDirection => :calcDirection:, p_inBeginRestriction => :beginRestriction:, p_inEndRestriction => :endRestriction:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "topic", DbType.String, topic },
            { "description", DbType.String, description },
            { "authorId", DbType.Int32, authorId },
            { "planDuration", DbType.Double, planDuration },
            { "planStart", DbType.DateTime2, planStart },
            { "planFinish", DbType.DateTime2, planFinish },
            { "deadline", DbType.DateTime2, deadline },
            { "priority", DbType.Int32, priority },
            { "completion", DbType.Int32, completion },
            { "calcDirection", DbType.Int32, calcDirection },
            { "beginRestriction", DbType.Int32, beginRestriction },
            { "endRestriction", DbType.Int32, endRestriction }
         };
         db.ExecuteCommand(nameof(suUpdateTask), MSSQL, PGSQL, parameters);
      }

      public static void suUpdateTaskProps(this DbSession db, int taskId, string topic, string description, int authorId, DateTime? deadline, int priority, int calcDirection, int beginRestriction, int endRestriction)
      {
         // A narrower update than suUpdateTask: plan duration, plan dates and completion are not
         // sent, so only properties and the deadline reach the procedure.
         const string MSSQL = "exec dbo.prUpdateTaskProps @p_inIdTask = :taskId:, @p_stTopic = :topic:, @p_stDescription = :description:, @p_inAuthorId = :authorId:, @p_dtDeadline = :deadline:, @p_inPriority = :priority:, @p_inCalcDirection = :calcDirection:, @p_inBeginRestriction = :beginRestriction:, @p_inEndRestriction = :endRestriction:";
         const string PGSQL = "exec dt_supr.prUpdateTaskProps(p_inIdTask => :taskId:, p_stTopic => :topic:, p_stDescription => :description:, p_inAuthorId => :authorId:, p_dtDeadline => :deadline:, p_inPriority => :priority:, p_inCalcDirection => :calcDirection:, p_inBeginRestriction => :beginRestriction:, p_inEndRestriction => :endRestriction:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "topic", DbType.String, topic },
            { "description", DbType.String, description },
            { "authorId", DbType.Int32, authorId },
            { "deadline", DbType.DateTime2, deadline },
            { "priority", DbType.Int32, priority },
            { "calcDirection", DbType.Int32, calcDirection },
            { "beginRestriction", DbType.Int32, beginRestriction },
            { "endRestriction", DbType.Int32, endRestriction }
         };
         db.ExecuteCommand(nameof(suUpdateTaskProps), MSSQL, PGSQL, parameters);
      }

      public static void suSetTaskCompletion(this DbSession db, int taskId, int completion)
      {
         // completion is an int passed through with no range check in this method.
         const string MSSQL = "exec dbo.prSetTaskCompletion @p_inIdTask = :taskId:, @p_inCompletion = :completion:";
         const string PGSQL = "exec dt_supr.prSetTaskCompletion(p_inIdTask => :taskId:, p_inCompletion => :completion:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "completion", DbType.Int32, completion }
         };
         db.ExecuteCommand(nameof(suSetTaskCompletion), MSSQL, PGSQL, parameters);
      }

      /// <summary> The deleted tasks and those handed to the parent (_INID, _INIDPARENT, _SIGN). </summary>
      public static T suDeleteTask<T>(this DbSession db, int taskId, bool withSubTasks, Func<IDbQuery, T> executor)
      {
         // The executor reads both the deleted tasks and those moved to the parent, so a caller
         // refreshing a tree must handle both kinds of row.
         const string MSSQL = "exec dbo.prDeleteTask @p_inIdTask = :taskId:, @p_biWithSubTasks = :withSubTasks:";
         const string PGSQL = "exec dt_supr.prDeleteTask(p_inIdTask => :taskId:, p_biWithSubTasks => :withSubTasks:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "withSubTasks", DbType.Boolean, withSubTasks }
         };
         return executor(db.CreateQuery(nameof(suDeleteTask), MSSQL, PGSQL, parameters));
      }

      /// <summary> The tasks under or above a task; attrs: attribute names, one a line. </summary>
      public static T suGetWBS<T>(this DbSession db, int taskId, int direction, int full, int mode, string attrs, Func<IDbQuery, T> executor)
      {
         // direction, full and mode are Int32 codes passed through unchecked. attrs is one string,
         // so several attribute names are joined with line breaks before the call, for example
         // "Cost\nOwner".
         const string MSSQL = "exec dbo.prGetWBS @p_inIdTask = :taskId:, @p_inDirection = :direction:, @p_inFull = :full:, @p_inMode = :mode:, @p_stAttrs = :attrs:";
         const string PGSQL = "exec dt_supr.prGetWBS(p_inIdTask => :taskId:, p_inDirection => :direction:, p_inFull => :full:, p_inMode => :mode:, p_stAttrs => :attrs:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "direction", DbType.Int32, direction },
            { "full", DbType.Int32, full },
            { "mode", DbType.Int32, mode },
            { "attrs", DbType.String, attrs }
         };
         return executor(db.CreateQuery(nameof(suGetWBS), MSSQL, PGSQL, parameters));
      }

      public static T suGetTasks<T>(this DbSession db, byte[] ids, int mode, string attrs, Func<IDbQuery, T> executor)
      {
         // ids is a Binary batch of task ids; mode and attrs go under the same keys and types as
         // in suGetWBS.
         const string MSSQL = "exec dbo.prGetTasks @p_binIds = :ids:, @p_inMode = :mode:, @p_stAttrs = :attrs:";
         const string PGSQL = "exec dt_supr.prGetTasks(p_binIds => :ids:, p_inMode => :mode:, p_stAttrs => :attrs:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "mode", DbType.Int32, mode },
            { "attrs", DbType.String, attrs }
         };
         return executor(db.CreateQuery(nameof(suGetTasks), MSSQL, PGSQL, parameters));
      }

      /// <summary> A user's tasks of one kind (incoming, outgoing, subscribed, checked, new, completed, archived, cancelled, favourites). </summary>
      public static T suGetUserTasks<T>(this DbSession db, int kind, int userId, byte[] states, int year, int mode, string attrs, Func<IDbQuery, T> executor)
      {
         // kind selects the list named in the summary; states goes as one Binary value and year as
         // an Int32, both sent as given.
         const string MSSQL = "exec dbo.prGetUserTasks @p_inKind = :kind:, @p_inIdUser = :userId:, @p_binStates = :states:, @p_inYear = :year:, @p_inMode = :mode:, @p_stAttrs = :attrs:";
         const string PGSQL = "exec dt_supr.prGetUserTasks(p_inKind => :kind:, p_inIdUser => :userId:, p_binStates => :states:, p_inYear => :year:, p_inMode => :mode:, p_stAttrs => :attrs:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "kind", DbType.Int32, kind },
            { "userId", DbType.Int32, userId },
            { "states", DbType.Binary, states },
            { "year", DbType.Int32, year },
            { "mode", DbType.Int32, mode },
            { "attrs", DbType.String, attrs }
         };
         return executor(db.CreateQuery(nameof(suGetUserTasks), MSSQL, PGSQL, parameters));
      }

      public static T suFindTasksSimple<T>(this DbSession db, string pattern, bool topic, bool description, bool workerName, bool authorName, bool attachments, byte[] context, int mode, string attrs, Func<IDbQuery, T> executor)
      {
         // Five Boolean flags go alongside pattern, one for each field named by the parameters.
         // context is a Binary value, and mode and attrs are bound as in the other task readers.
         const string MSSQL = "exec dbo.prFindTasksSimple @p_stPattern = :pattern:, @p_biTopic = :topic:, @p_biDescription = :description:, @p_biWorkerName = :workerName:, @p_biAuthorName = :authorName:, @p_biAttachments = :attachments:, @p_binContext = :context:, @p_inMode = :mode:, @p_stAttrs = :attrs:";
         const string PGSQL = "exec dt_supr.prFindTasksSimple(p_stPattern => :pattern:, p_biTopic => :topic:, p_biDescription => :description:, p_biWorkerName => :workerName:, p_biAuthorName => :authorName:, p_biAttachments => :attachments:, p_binContext => :context:, p_inMode => :mode:, p_stAttrs => :attrs:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pattern", DbType.String, pattern },
            { "topic", DbType.Boolean, topic },
            { "description", DbType.Boolean, description },
            { "workerName", DbType.Boolean, workerName },
            { "authorName", DbType.Boolean, authorName },
            { "attachments", DbType.Boolean, attachments },
            { "context", DbType.Binary, context },
            { "mode", DbType.Int32, mode },
            { "attrs", DbType.String, attrs }
         };
         return executor(db.CreateQuery(nameof(suFindTasksSimple), MSSQL, PGSQL, parameters));
      }

      public static T suGetProjects<T>(this DbSession db, int userId, string states, short fetchSubscr, Func<IDbQuery, T> executor)
      {
         // states here is a string while suGetUserTasks takes a byte array, and fetchSubscr is a
         // short bound as Int16.
         const string MSSQL = "exec dbo.prGetProjects @p_inIdUser = :userId:, @p_stStates = :states:, @p_inFetchSubscr = :fetchSubscr:";
         const string PGSQL = "exec dt_supr.prGetProjects(p_inIdUser => :userId:, p_stStates => :states:, p_inFetchSubscr => :fetchSubscr:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "userId", DbType.Int32, userId },
            { "states", DbType.String, states },
            { "fetchSubscr", DbType.Int16, fetchSubscr }
         };
         return executor(db.CreateQuery(nameof(suGetProjects), MSSQL, PGSQL, parameters));
      }

      public static void suSetState(this DbSession db, int taskId, int state, int duration, string comment, int taskReference)
      {
         // Sets one task's state together with a duration, a comment and another task's id in one
         // call. For many tasks, suSetTasksStates does the same in a single call.
         const string MSSQL = "exec dbo.prSetState @p_inIdTask = :taskId:, @p_inState = :state:, @p_inDuration = :duration:, @p_stComment = :comment:, @p_inTaskReference = :taskReference:";
         const string PGSQL = "exec dt_supr.prSetState(p_inIdTask => :taskId:, p_inState => :state:, p_inDuration => :duration:, p_stComment => :comment:, p_inTaskReference => :taskReference:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "state", DbType.Int32, state },
            { "duration", DbType.Int32, duration },
            { "comment", DbType.String, comment },
            { "taskReference", DbType.Int32, taskReference }
         };
         db.ExecuteCommand(nameof(suSetState), MSSQL, PGSQL, parameters);
      }

      /// <summary> The states of many tasks (ids and states pairwise); a row a task whose state was not set. </summary>
      public static T suSetTasksStates<T>(this DbSession db, byte[] ids, byte[] states, Func<IDbQuery, T> executor)
      {
         // ids and states are two Binary values read pairwise, so they must describe the same
         // tasks in the same order. The executor gets one row for each task whose state was not
         // set.
         const string MSSQL = "exec dbo.prSetTasksStates @p_binIds = :ids:, @p_binStates = :states:";
         const string PGSQL = "exec dt_supr.prSetTasksStates(p_binIds => :ids:, p_binStates => :states:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "states", DbType.Binary, states }
         };
         return executor(db.CreateQuery(nameof(suSetTasksStates), MSSQL, PGSQL, parameters));
      }

      public static void suSetWorker(this DbSession db, int taskId, int workerId, bool isTrusted, int workLoad, int useWorkLoad)
      {
         // workLoad and useWorkLoad are both sent as Int32 here, while suChangeTasks carries the
         // same choice as the nullable Boolean takeWorkLoad.
         const string MSSQL = "exec dbo.prSetWorker @p_inIdTask = :taskId:, @p_inIdWorker = :workerId:, @p_biIsTrusted = :isTrusted:, @p_inWorkLoad = :workLoad:, @p_inUseWorkLoad = :useWorkLoad:";
         const string PGSQL = "exec dt_supr.prSetWorker(p_inIdTask => :taskId:, p_inIdWorker => :workerId:, p_biIsTrusted => :isTrusted:, p_inWorkLoad => :workLoad:, p_inUseWorkLoad => :useWorkLoad:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "workerId", DbType.Int32, workerId },
            { "isTrusted", DbType.Boolean, isTrusted },
            { "workLoad", DbType.Int32, workLoad },
            { "useWorkLoad", DbType.Int32, useWorkLoad }
         };
         db.ExecuteCommand(nameof(suSetWorker), MSSQL, PGSQL, parameters);
      }

      public static void suFireWorker(this DbSession db, int taskId, int workerId)
      {
         // Takes the given worker off the task; the two ids are the only inputs.
         const string MSSQL = "exec dbo.prFireWorker @p_inIdTask = :taskId:, @p_inIdWorker = :workerId:";
         const string PGSQL = "exec dt_supr.prFireWorker(p_inIdTask => :taskId:, p_inIdWorker => :workerId:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "workerId", DbType.Int32, workerId }
         };
         db.ExecuteCommand(nameof(suFireWorker), MSSQL, PGSQL, parameters);
      }

      public static void suSetTrust(this DbSession db, int taskId, int workerId, bool isTrusted)
      {
         // Sends only the trust flag for the task and worker pair, where suSetWorker sends it
         // together with the work load.
         const string MSSQL = "exec dbo.prSetTrust @p_inIdTask = :taskId:, @p_inIdWorker = :workerId:, @p_biIsTrusted = :isTrusted:";
         const string PGSQL = "exec dt_supr.prSetTrust(p_inIdTask => :taskId:, p_inIdWorker => :workerId:, p_biIsTrusted => :isTrusted:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "workerId", DbType.Int32, workerId },
            { "isTrusted", DbType.Boolean, isTrusted }
         };
         db.ExecuteCommand(nameof(suSetTrust), MSSQL, PGSQL, parameters);
      }

      public static T suGetWorkers<T>(this DbSession db, int taskId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetWorkers @p_inIdTask = :taskId:";
         // The PostgreSQL text returns the workers through cr; the MSSQL text needs only the task
         // id.
         const string PGSQL = "exec dt_supr.prGetWorkers(p_inIdTask => :taskId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId }
         };
         return executor(db.CreateQuery(nameof(suGetWorkers), MSSQL, PGSQL, parameters));
      }

      /// <summary> Sets the checker, or (fire) takes him off. </summary>
      public static void suSetChecker(this DbSession db, int taskId, int userId, bool fire)
      {
         // One procedure both sets and removes the checker, selected by fire, so the same userId
         // is passed in both cases.
         const string MSSQL = "exec dbo.prSetChecker @p_inIdTask = :taskId:, @p_inIdUser = :userId:, @p_biFire = :fire:";
         const string PGSQL = "exec dt_supr.prSetChecker(p_inIdTask => :taskId:, p_inIdUser => :userId:, p_biFire => :fire:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "userId", DbType.Int32, userId },
            { "fire", DbType.Boolean, fire }
         };
         db.ExecuteCommand(nameof(suSetChecker), MSSQL, PGSQL, parameters);
      }

      public static void suSetAuthor(this DbSession db, int taskId, int authorId, bool subscribe)
      {
         // subscribe travels with the new author's id, so setting the author and subscribing them
         // is a single call.
         const string MSSQL = "exec dbo.prSetAuthor @p_inIdTask = :taskId:, @p_inIdAuthor = :authorId:, @p_biSubscribe = :subscribe:";
         const string PGSQL = "exec dt_supr.prSetAuthor(p_inIdTask => :taskId:, p_inIdAuthor => :authorId:, p_biSubscribe => :subscribe:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "authorId", DbType.Int32, authorId },
            { "subscribe", DbType.Boolean, subscribe }
         };
         db.ExecuteCommand(nameof(suSetAuthor), MSSQL, PGSQL, parameters);
      }

      public static void suSetSubscriber(this DbSession db, int taskId, int userId, bool isTrusted)
      {
         // Subscribers carry a trust flag like workers. suKickSubscriber removes one and
         // suGetSubscribers lists them.
         const string MSSQL = "exec dbo.prSetSubscriber @p_inIdTask = :taskId:, @p_inIdUser = :userId:, @p_biIsTrusted = :isTrusted:";
         const string PGSQL = "exec dt_supr.prSetSubscriber(p_inIdTask => :taskId:, p_inIdUser => :userId:, p_biIsTrusted => :isTrusted:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "userId", DbType.Int32, userId },
            { "isTrusted", DbType.Boolean, isTrusted }
         };
         db.ExecuteCommand(nameof(suSetSubscriber), MSSQL, PGSQL, parameters);
      }

      public static void suKickSubscriber(this DbSession db, int taskId, int userId)
      {
         const string MSSQL = "exec dbo.prKickSubscriber @p_inIdTask = :taskId:, @p_inIdUser = :userId:";
         const string PGSQL = "exec dt_supr.prKickSubscriber(p_inIdTask => :taskId:, p_inIdUser => :userId:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "userId", DbType.Int32, userId }
         };
         db.ExecuteCommand(nameof(suKickSubscriber), MSSQL, PGSQL, parameters);
      }

      public static T suGetSubscribers<T>(this DbSession db, int taskId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetSubscribers @p_inIdTask = :taskId:";
         const string PGSQL = "exec dt_supr.prGetSubscribers(p_inIdTask => :taskId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId }
         };
         return executor(db.CreateQuery(nameof(suGetSubscribers), MSSQL, PGSQL, parameters));
      }

      /// <summary> Adds the task to the user's favourites, or (add false) takes it off. </summary>
      public static void suSetFavTask(this DbSession db, int taskId, int userId, bool add)
      {
         // userId is passed explicitly, so the favourite is changed for the given user, not
         // necessarily the session's.
         const string MSSQL = "exec dbo.prSetFavTask @p_inIdTask = :taskId:, @p_inIdUser = :userId:, @p_biAdd = :add:";
         const string PGSQL = "exec dt_supr.prSetFavTask(p_inIdTask => :taskId:, p_inIdUser => :userId:, p_biAdd => :add:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "userId", DbType.Int32, userId },
            { "add", DbType.Boolean, add }
         };
         db.ExecuteCommand(nameof(suSetFavTask), MSSQL, PGSQL, parameters);
      }

      /// <summary> A new attachment of a task; its id. </summary>
      public static int suNewTaskAttachment(this DbSession db, int taskId, string url, string name, int type, int objectId, int attachmentType)
      {
         // The PostgreSQL text returns the new attachment row through cr, which
         // suNewTaskAttachment then reads itself.
         const string MSSQL = "exec dbo.prNewTaskAttachment @p_inIdTask = :taskId:, @p_stUrl = :url:, @p_stName = :name:, @p_inType = :type:, @p_inIdObject = :objectId:, @p_inAttachmentType = :attachmentType:";
         const string PGSQL = "exec dt_supr.prNewTaskAttachment(p_inIdTask => :taskId:, p_stUrl => :url:, p_stName => :name:, p_inType => :type:, p_inIdObject => :objectId:, p_inAttachmentType => :attachmentType:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "url", DbType.String, url },
            { "name", DbType.String, name },
            { "type", DbType.Int32, type },
            { "objectId", DbType.Int32, objectId },
            { "attachmentType", DbType.Int32, attachmentType }
         };
         // As in suNewTask, Single insists on exactly one row, and the id is taken from
         // _INIDTASKATTACHMENT.
         return db.CreateQuery<DtosuNewTaskAttachment>(nameof(suNewTaskAttachment), MSSQL, PGSQL, parameters).ExecuteList().Single()._INIDTASKATTACHMENT;
      }

      /// <summary> Renames an attachment, or (name null) deletes it. </summary>
      public static void suChangeTaskAttachment(this DbSession db, int id, string name)
      {
         // Only null selects the delete path; an empty string is sent as given.
         const string MSSQL = "exec dbo.prChangeTaskAttachment @p_inId = :id:, @p_stName = :name:";
         const string PGSQL = "exec dt_supr.prChangeTaskAttachment(p_inId => :id:, p_stName => :name:);";
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, id },
            { "name", DbType.String, name }
         };
         db.ExecuteCommand(nameof(suChangeTaskAttachment), MSSQL, PGSQL, parameters);
      }

      public static T suGetTaskAttachments<T>(this DbSession db, int taskId, Func<IDbQuery, T> executor)
      {
         // The ids in these rows are the ones suChangeTaskAttachment takes.
         const string MSSQL = "exec dbo.prGetTaskAttachments @p_inIdTask = :taskId:";
         const string PGSQL = "exec dt_supr.prGetTaskAttachments(p_inIdTask => :taskId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId }
         };
         return executor(db.CreateQuery(nameof(suGetTaskAttachments), MSSQL, PGSQL, parameters));
      }

      /// <summary> A task attribute's value by the attribute's name; value null deletes it. </summary>
      public static void suSetTaskAttrValue(this DbSession db, int taskId, string attrName, string value)
      {
         // The attribute is chosen by name here, while suGetTasksAttrValues selects attributes by
         // ids packed in a byte array.
         const string MSSQL = "exec dbo.prSetTaskAttrValue @p_inIdTask = :taskId:, @p_stAttrName = :attrName:, @p_stValue = :value:";
         const string PGSQL = "exec dt_supr.prSetTaskAttrValue(p_inIdTask => :taskId:, p_stAttrName => :attrName:, p_stValue => :value:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "attrName", DbType.String, attrName },
            { "value", DbType.String, value }
         };
         db.ExecuteCommand(nameof(suSetTaskAttrValue), MSSQL, PGSQL, parameters);
      }

      /// <summary> The attribute values of the tasks; attrIds null: of every attribute. </summary>
      public static T suGetTasksAttrValues<T>(this DbSession db, byte[] ids, byte[] attrIds, Func<IDbQuery, T> executor)
      {
         // ids and attrIds are both Binary values; a null attrIds is sent as given.
         const string MSSQL = "exec dbo.prGetTasksAttrValues @p_binIds = :ids:, @p_binAttrIds = :attrIds:";
         const string PGSQL = "exec dt_supr.prGetTasksAttrValues(p_binIds => :ids:, p_binAttrIds => :attrIds:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "attrIds", DbType.Binary, attrIds }
         };
         return executor(db.CreateQuery(nameof(suGetTasksAttrValues), MSSQL, PGSQL, parameters));
      }

      public static T suGetTaskHistory<T>(this DbSession db, int taskId, int withSubtasks, Func<IDbQuery, T> executor)
      {
         // withSubtasks is an Int32 here, unlike the Boolean withSubTasks of suDeleteTask.
         const string MSSQL = "exec dbo.prGetTaskHistory @p_inIdTask = :taskId:, @p_inWithSubtasks = :withSubtasks:";
         const string PGSQL = "exec dt_supr.prGetTaskHistory(p_inIdTask => :taskId:, p_inWithSubtasks => :withSubtasks:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "withSubtasks", DbType.Int32, withSubtasks }
         };
         return executor(db.CreateQuery(nameof(suGetTaskHistory), MSSQL, PGSQL, parameters));
      }

      public static T suGetTaskHistoryContent<T>(this DbSession db, int historyId, int changedSubj, Func<IDbQuery, T> executor)
      {
         // historyId identifies a history entry; changedSubj is passed through as an Int32 code.
         const string MSSQL = "exec dbo.prGetTaskHistoryContent @p_inIdHistory = :historyId:, @p_inChangedSubj = :changedSubj:";
         const string PGSQL = "exec dt_supr.prGetTaskHistoryContent(p_inIdHistory => :historyId:, p_inChangedSubj => :changedSubj:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "historyId", DbType.Int32, historyId },
            { "changedSubj", DbType.Int32, changedSubj }
         };
         return executor(db.CreateQuery(nameof(suGetTaskHistoryContent), MSSQL, PGSQL, parameters));
      }

      public static T suGetDeletedTasks<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetDeletedTasks";
         const string PGSQL = "exec dt_supr.prGetDeletedTasks(cr => :pCr:);";
         // The parameters collection is empty: the MSSQL text takes no arguments and the
         // PostgreSQL text only the cursor.
         var parameters = new QueryParameters();
         return executor(db.CreateQuery(nameof(suGetDeletedTasks), MSSQL, PGSQL, parameters));
      }

      /// <summary> Moves a task under another (0: a project of its own) to a position among its sub-tasks (0: the last). </summary>
      public static void suUpdateWBS(this DbSession db, int parentId, int childId, int childPos)
      {
         // suNewTask places a task with the same parentId and childPos pair at creation; this
         // method moves an existing one.
         const string MSSQL = "exec dbo.prUpdateWBS @p_inParentId = :parentId:, @p_inChildId = :childId:, @p_inChildPos = :childPos:";
         const string PGSQL = "exec dt_supr.prUpdateWBS(p_inParentId => :parentId:, p_inChildId => :childId:, p_inChildPos => :childPos:);";
         var parameters = new QueryParameters
         {
            { "parentId", DbType.Int32, parentId },
            { "childId", DbType.Int32, childId },
            { "childPos", DbType.Int32, childPos }
         };
         db.ExecuteCommand(nameof(suUpdateWBS), MSSQL, PGSQL, parameters);
      }

      /// <summary> The plan's dates and duration, or (actual) the actual ones (null keeps a value). </summary>
      public static void suSetDates(this DbSession db, int taskId, bool actual, DateTime? start, DateTime? finish, double? duration)
      {
         // actual picks which set of dates changes. Each of start, finish and duration may be null
         // to keep its stored value, so sending only start moves only the start.
         const string MSSQL = "exec dbo.prSetDates @p_inIdTask = :taskId:, @p_biActual = :actual:, @p_dtStart = :start:, @p_dtFinish = :finish:, @p_flDuration = :duration:";
         const string PGSQL = "exec dt_supr.prSetDates(p_inIdTask => :taskId:, p_biActual => :actual:, p_dtStart => :start:, p_dtFinish => :finish:, p_flDuration => :duration:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "actual", DbType.Boolean, actual },
            { "start", DbType.DateTime2, start },
            { "finish", DbType.DateTime2, finish },
            { "duration", DbType.Double, duration }
         };
         db.ExecuteCommand(nameof(suSetDates), MSSQL, PGSQL, parameters);
      }

      /// <summary> A change of many tasks (kind: 1 worker, 2 checker, 3 subscribers, 4 properties, 5 attribute value); a row a failed one. </summary>
      public static T suChangeTasks<T>(this DbSession db, int kind, byte[] ids, int? actorId, bool? isTrusted, int? workLoad, bool? takeWorkLoad, byte[] actors, byte[] flags, string topic, string description, int? priority, int? calcDirection, int? beginRestriction, int? endRestriction, string name, string value, Func<IDbQuery, T> executor)
      {
         // One procedure serves all five kinds, so all sixteen arguments are sent on every call.
         // Those the caller leaves null reach the procedure as nulls under their keys.
         const string MSSQL = "exec dbo.prChangeTasks @p_inKind = :kind:, @p_binIds = :ids:, @p_inActorId = :actorId:, @p_biIsTrusted = :isTrusted:, @p_inWorkLoad = :workLoad:, @p_biTakeWorkLoad = :takeWorkLoad:, @p_binActors = :actors:, @p_binFlags = :flags:, @p_stTopic = :topic:, @p_stDescription = :description:, @p_inPriority = :priority:, @p_inCalcDirection = :calcDirection:, @p_inBeginRestriction = :beginRestriction:, @p_inEndRestriction = :endRestriction:, @p_stName = :name:, @p_stValue = :value:";
         const string PGSQL = "exec dt_supr.prChangeTasks(p_inKind => :kind:, p_binIds => :ids:, p_inActorId => :actorId:, p_biIsTrusted => :isTrusted:, p_inWorkLoad => :workLoad:, p_biTakeWorkLoad => :takeWorkLoad:, p_binActors => :actors:, p_binFlags => :flags:, p_stTopic => :topic:, p_stDescription => :description:, p_inPriority => :priority:, p_inCalcDirection => :calcDirection:, p_inBeginRestriction => :beginRestriction:, p_inEndRestriction => :endRestriction:, p_stName => :name:, p_stValue => :value:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "kind", DbType.Int32, kind },
            { "ids", DbType.Binary, ids },
            { "actorId", DbType.Int32, actorId },
            { "isTrusted", DbType.Boolean, isTrusted },
            { "workLoad", DbType.Int32, workLoad },
            { "takeWorkLoad", DbType.Boolean, takeWorkLoad },
            { "actors", DbType.Binary, actors },
            { "flags", DbType.Binary, flags },
            { "topic", DbType.String, topic },
            { "description", DbType.String, description },
            { "priority", DbType.Int32, priority },
            { "calcDirection", DbType.Int32, calcDirection },
            { "beginRestriction", DbType.Int32, beginRestriction },
            { "endRestriction", DbType.Int32, endRestriction },
            { "name", DbType.String, name },
            { "value", DbType.String, value }
         };
         // The executor reads one row per task the change failed on, so an empty result means no
         // task was reported as failed.
         return executor(db.CreateQuery(nameof(suChangeTasks), MSSQL, PGSQL, parameters));
      }

      /// <summary> Navigator: the session's user marks the tasks he works on or checks received (mode 0 takes the mark off). </summary>
      public static void WFV_SetReceivedTasks(this DbSession db, byte[] ids, int mode)
      {
         // ids is one Binary batch; mode is sent as given, with 0 meaning removal per the summary.
         const string MSSQL = "exec dbo.prSetReceivedTasks @p_binIds = :ids:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_supr.prSetReceivedTasks(p_binIds => :ids:, p_inMode => :mode:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "mode", DbType.Int32, mode }
         };
         db.ExecuteCommand(nameof(WFV_SetReceivedTasks), MSSQL, PGSQL, parameters);
      }

      /// <summary> The replacements: the unfinished tasks the user works on (_ID, _NAME, _TASK_STATE). </summary>
      public static T WFV_GetTasksOfUser<T>(this DbSession db, string userName, string filter, Func<IDbQuery, T> executor)
      {
         // userName selects whose tasks are listed, independent of the session's user; filter is a
         // string sent as given.
         const string MSSQL = "exec dbo.prGetTasksOfUser @p_stUserName = :userName:, @p_stFilter = :filter:";
         const string PGSQL = "exec dt_supr.prGetTasksOfUser(p_stUserName => :userName:, p_stFilter => :filter:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "userName", DbType.String, userName },
            { "filter", DbType.String, filter }
         };
         return executor(db.CreateQuery(nameof(WFV_GetTasksOfUser), MSSQL, PGSQL, parameters));
      }
   }
}
