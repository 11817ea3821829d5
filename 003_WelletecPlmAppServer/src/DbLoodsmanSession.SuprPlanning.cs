/*
 * Thin extension methods on DbSession that each call one stored procedure of the task-planning
 * schema. Each method holds two texts: one for SQL Server, with the dbo schema and @-named
 * arguments, and one for PostgreSQL, with the dt_supr schema and => arguments. Both texts share
 * :name: placeholders that are bound from a single QueryParameters set. Calls that return nothing
 * go through ExecuteCommand, and returned ids are read from an output parameter named pResult or
 * from the single row of a typed query. Row-returning methods do not read rows themselves: they
 * build an IDbQuery with CreateQuery, hand it to the caller's executor delegate and return
 * whatever that delegate produces.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using System.Linq;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of WorkFlow/SuprSystem's planning (Database/workflowsupr.sql): task kinds, milestones and plans, work, links,
   /// conflicts, templates, the bound business processes, the tasks of objects, the reports and the old attribute calls.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> The kind of a task: 0 a task, 1 a milestone, 2 a plan. </summary>
      public static void suChangeTaskKind(this DbSession db, int taskId, int kind)
      {
         // Both texts name the same placeholders, :taskId: and :kind:, so one parameter set serves
         // either database. Any argument added or renamed must change the MSSQL text, the PGSQL
         // text and the collection below together.
         const string MSSQL = "exec dbo.prChangeTaskKind @p_inIdTask = :taskId:, @p_inKind = :kind:";
         const string PGSQL = "exec dt_supr.prChangeTaskKind(p_inIdTask => :taskId:, p_inKind => :kind:);";
         // The kind is bound unchecked as Int32, so a value outside the three in the summary
         // reaches the procedure as it is. Each key here must equal a placeholder name exactly, or
         // that placeholder is left unbound.
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "kind", DbType.Int32, kind }
         };
         // ExecuteCommand receives both texts and decides which one runs. The first argument comes
         // from nameof, so renaming this method also changes the value passed there.
         db.ExecuteCommand(nameof(suChangeTaskKind), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sends all nine milestone fields in one call. None of the parameters is optional, so every
      /// caller must supply each value. planStart is required, while deadline is DateTime? and may
      /// be null.
      /// </summary>
      public static void suUpdateMilestone(this DbSession db, int taskId, string topic, string description, int authorId, DateTime planStart, DateTime? deadline, int priority, int calcDirection, int beginRestriction)
      {
         // The named arguments follow the same order as the C# parameters. Because they are bound
         // by name, a change of order would not shift any value to another argument.
         const string MSSQL = "exec dbo.prUpdateMilestone @p_inIdTask = :taskId:, @p_stTopic = :topic:, @p_stDescription = :description:, @p_inAuthorId = :authorId:, @p_dtPlanStart = :planStart:, @p_dtDeadline = :deadline:, @p_inPriority = :priority:, @p_inCalcDirection = :calcDirection:, @p_inBeginRestriction = :beginRestriction:";
         const string PGSQL = "exec dt_supr.prUpdateMilestone(p_inIdTask => :taskId:, p_stTopic => :topic:, p_stDescription => :description:, p_inAuthorId => :authorId:, p_dtPlanStart => :planStart:, p_dtDeadline => :deadline:, p_inPriority => :priority:, p_inCalcDirection => :calcDirection:, p_inBeginRestriction => :beginRestriction:);";
         // Both dates are typed DateTime2, the DbType whose range and precision match .NET
         // DateTime. A null deadline is put into the collection as it is; nothing here replaces it
         // with a default date.
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "topic", DbType.String, topic },
            { "description", DbType.String, description },
            { "authorId", DbType.Int32, authorId },
            { "planStart", DbType.DateTime2, planStart },
            { "deadline", DbType.DateTime2, deadline },
            { "priority", DbType.Int32, priority },
            { "calcDirection", DbType.Int32, calcDirection },
            { "beginRestriction", DbType.Int32, beginRestriction }
         };
         // No result is read back, so whatever the procedure changes is not visible to the caller
         // through this method.
         db.ExecuteCommand(nameof(suUpdateMilestone), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sets a milestone's state code together with a comment and another task's id. None of the
      /// state codes is given a meaning or checked here.
      /// </summary>
      public static void suSetStateMilestone(this DbSession db, int taskId, int state, string comment, int taskReference)
      {
         // The comment is bound as String, and a null comment is passed on unchanged.
         const string MSSQL = "exec dbo.prSetStateMilestone @p_inIdTask = :taskId:, @p_inState = :state:, @p_stComment = :comment:, @p_inTaskReference = :taskReference:";
         const string PGSQL = "exec dt_supr.prSetStateMilestone(p_inIdTask => :taskId:, p_inState => :state:, p_stComment => :comment:, p_inTaskReference => :taskReference:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "state", DbType.Int32, state },
            { "comment", DbType.String, comment },
            { "taskReference", DbType.Int32, taskReference }
         };
         // Like the other commands, this returns nothing, and any error raised by the procedure
         // surfaces from ExecuteCommand.
         db.ExecuteCommand(nameof(suSetStateMilestone), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Passes only a start date for the milestone. Because start is DateTime?, a caller can send
      /// null, and that null is put into the collection without change.
      /// </summary>
      public static void suSetActualDatesMilestone(this DbSession db, int taskId, DateTime? start)
      {
         // Only the task id and the one date are sent; no end date appears in either text.
         const string MSSQL = "exec dbo.prSetActualDatesMilestone @p_inIdTask = :taskId:, @p_dtStart = :start:";
         const string PGSQL = "exec dt_supr.prSetActualDatesMilestone(p_inIdTask => :taskId:, p_dtStart => :start:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "start", DbType.DateTime2, start }
         };
         db.ExecuteCommand(nameof(suSetActualDatesMilestone), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The extract flag is bound as Boolean to the procedure argument p_biExtract. Its meaning,
      /// such as which way the task moves relative to the archive, is left to the procedure.
      /// </summary>
      public static void suSetPlanArchive(this DbSession db, int taskId, bool extract)
      {
         const string MSSQL = "exec dbo.prSetPlanArchive @p_inIdTask = :taskId:, @p_biExtract = :extract:";
         const string PGSQL = "exec dt_supr.prSetPlanArchive(p_inIdTask => :taskId:, p_biExtract => :extract:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "extract", DbType.Boolean, extract }
         };
         // The method returns nothing, so the caller gets no confirmation beyond the absence of an
         // error.
         db.ExecuteCommand(nameof(suSetPlanArchive), MSSQL, PGSQL, parameters);
      }

      /// <summary> The plans in which the user has one of the roles asked (none asked: all plans). </summary>
      public static T suGetPlanList<T>(this DbSession db, int userId, short initiatorRole, short executorRole, short subscriberRole, byte[] states, int showArchive, int mode, Func<IDbQuery, T> executor)
      {
         // The three roles are bound as Int16, which matches the short parameters, so no narrowing
         // happens here.
         const string MSSQL = "exec dbo.prGetPlanList @p_inIdUser = :userId:, @p_inInitiator = :initiatorRole:, @p_inExecutor = :executorRole:, @p_inSubscriber = :subscriberRole:, @p_binStates = :states:, @p_inShowArchive = :showArchive:, @p_inMode = :mode:";
         // Only the PostgreSQL text carries a cr => :pCr: argument, and this method adds no pCr
         // entry to the collection. The same holds for every PostgreSQL text below that has cr.
         const string PGSQL = "exec dt_supr.prGetPlanList(p_inIdUser => :userId:, p_inInitiator => :initiatorRole:, p_inExecutor => :executorRole:, p_inSubscriber => :subscriberRole:, p_binStates => :states:, p_inShowArchive => :showArchive:, p_inMode => :mode:, cr => :pCr:);";
         // states is sent as one Binary value whose byte layout is for the procedure to read;
         // nothing here builds or checks it. showArchive and mode are plain Int32 codes.
         var parameters = new QueryParameters
         {
            { "userId", DbType.Int32, userId },
            { "initiatorRole", DbType.Int16, initiatorRole },
            { "executorRole", DbType.Int16, executorRole },
            { "subscriberRole", DbType.Int16, subscriberRole },
            { "states", DbType.Binary, states },
            { "showArchive", DbType.Int32, showArchive },
            { "mode", DbType.Int32, mode }
         };
         // The query is created but not run here. Reading the rows, and any disposal, happens
         // inside executor, and this method returns the executor's T unchanged.
         return executor(db.CreateQuery(nameof(suGetPlanList), MSSQL, PGSQL, parameters));
      }

      /// <summary> The actual (actual) or planned work of a task. </summary>
      public static void suSetWork(this DbSession db, int taskId, bool actual, double work)
      {
         // A single call writes either the actual or the planned work, chosen by the actual flag.
         // Setting both needs two calls, for example (id, true, 8.0) and then (id, false, 10.0).
         const string MSSQL = "exec dbo.prSetWork @p_inIdTask = :taskId:, @p_biActual = :actual:, @p_flWork = :work:";
         const string PGSQL = "exec dt_supr.prSetWork(p_inIdTask => :taskId:, p_biActual => :actual:, p_flWork => :work:);";
         // work is a double bound as Double. Neither a negative value nor NaN is filtered out
         // before binding.
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "actual", DbType.Boolean, actual },
            { "work", DbType.Double, work }
         };
         db.ExecuteCommand(nameof(suSetWork), MSSQL, PGSQL, parameters);
      }

      /// <summary> A new entry of the work done on a task; its id. </summary>
      public static int suNewTaskWork(this DbSession db, int taskId, DateTime date, double work, string comment)
      {
         // The new id comes back through :pResult:. The MSSQL text marks it with out, while the
         // PGSQL text passes it as a plain named argument.
         const string MSSQL = "exec dbo.prNewTaskWork @p_inIdTask = :taskId:, @p_dtDate = :date:, @p_flWork = :work:, @p_stComment = :comment:, @p_inId = :pResult: out";
         const string PGSQL = "exec dt_supr.prNewTaskWork(p_inIdTask => :taskId:, p_dtDate => :date:, p_flWork => :work:, p_stComment => :comment:, p_inId => :pResult:);";
         // pResult is declared with ParameterDirection.Output and Int32 and given no input value.
         // Only its direction tells the session to fill it from the call.
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "date", DbType.DateTime2, date },
            { "work", DbType.Double, work },
            { "comment", DbType.String, comment },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // Runs the command and reads pResult as int. For example, if the procedure sets the new
         // id to 57, this method returns 57.
         return db.ExecuteCommand(nameof(suNewTaskWork), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> Changes or (delete) deletes a work entry. </summary>
      public static void suChangeTaskWork(this DbSession db, int id, DateTime? date, double work, string comment, bool delete)
      {
         // date may be null, but work and comment must always be given, even when delete is true
         // and the entry is removed.
         const string MSSQL = "exec dbo.prChangeTaskWork @p_inId = :id:, @p_dtDate = :date:, @p_flWork = :work:, @p_stComment = :comment:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_supr.prChangeTaskWork(p_inId => :id:, p_dtDate => :date:, p_flWork => :work:, p_stComment => :comment:, p_biDelete => :delete:);";
         // All five values are bound on every call, so the procedure itself decides which ones it
         // ignores for a delete.
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, id },
            { "date", DbType.DateTime2, date },
            { "work", DbType.Double, work },
            { "comment", DbType.String, comment },
            { "delete", DbType.Boolean, delete }
         };
         // Nothing is returned, so a caller cannot tell from here whether the id matched an entry.
         db.ExecuteCommand(nameof(suChangeTaskWork), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the work entries of one task. The rows are not typed here: executor gets an untyped
      /// IDbQuery and decides how to read them.
      /// </summary>
      public static T suGetTaskWorkList<T>(this DbSession db, int taskId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetTaskWorkList @p_inIdTask = :taskId:";
         const string PGSQL = "exec dt_supr.prGetTaskWorkList(p_inIdTask => :taskId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId }
         };
         // Returns the executor's result; the rows are read only when executor reads them.
         return executor(db.CreateQuery(nameof(suGetTaskWorkList), MSSQL, PGSQL, parameters));
      }

      /// <summary> The actual work of many tasks; a row a task not changed. </summary>
      public static T suSetActualWorkToTasks<T>(this DbSession db, byte[] ids, double work, Func<IDbQuery<DtosuSetActualWorkToTasks>, T> executor)
      {
         // ids is a packed Binary list of tasks, and one work value is sent for all of them.
         const string MSSQL = "exec dbo.prSetActualWorkToTasks @p_binIds = :ids:, @p_flWork = :work:";
         const string PGSQL = "exec dt_supr.prSetActualWorkToTasks(p_binIds => :ids:, p_flWork => :work:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "work", DbType.Double, work }
         };
         // The query is typed with DtosuSetActualWorkToTasks, so executor reads rows as that DTO.
         // The method passes those rows on without looking at them.
         return executor(db.CreateQuery<DtosuSetActualWorkToTasks>(nameof(suSetActualWorkToTasks), MSSQL, PGSQL, parameters));
      }

      /// <summary> The plan's dates, duration and work of many tasks (a JSON array); a row a task not changed. </summary>
      public static T suSetTaskPlanParameters<T>(this DbSession db, string planParameters, Func<IDbQuery<DtosuSetTaskPlanParameters>, T> executor)
      {
         // The JSON text goes out as one String parameter. It is neither parsed nor validated
         // here, so malformed JSON is seen first by the procedure.
         const string MSSQL = "exec dbo.prSetTaskPlanParameters @p_stParams = :planParameters:";
         const string PGSQL = "exec dt_supr.prSetTaskPlanParameters(p_stParams => :planParameters:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "planParameters", DbType.String, planParameters }
         };
         // A typed query, DtosuSetTaskPlanParameters, is handed to executor, and the rows it reads
         // are the ones the summary describes.
         return executor(db.CreateQuery<DtosuSetTaskPlanParameters>(nameof(suSetTaskPlanParameters), MSSQL, PGSQL, parameters));
      }

      /// <summary> One of a task's flags (fixed_prop, time_conflict, resource_conflict). </summary>
      public static void suSetTaskFlag(this DbSession db, int taskId, string name, int value)
      {
         // The flag is chosen by the string name, and its value is an Int32. A name the procedure
         // does not know is not caught in this method.
         const string MSSQL = "exec dbo.prSetTaskFlag @p_inIdTask = :taskId:, @p_stName = :name:, @p_inValue = :value:";
         const string PGSQL = "exec dt_supr.prSetTaskFlag(p_inIdTask => :taskId:, p_stName => :name:, p_inValue => :value:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "name", DbType.String, name },
            { "value", DbType.Int32, value }
         };
         // Writes one flag per call, so updating several flags takes several calls.
         db.ExecuteCommand(nameof(suSetTaskFlag), MSSQL, PGSQL, parameters);
      }

      /// <summary> The unfinished tasks of the task's workers whose planned periods overlap its own. </summary>
      public static T suCheckResourceConflict<T>(this DbSession db, int taskId, Func<IDbQuery, T> executor)
      {
         // Reads rows only; the task's data is not changed by this wrapper.
         const string MSSQL = "exec dbo.prCheckResourceConflict @p_inIdTask = :taskId:";
         const string PGSQL = "exec dt_supr.prCheckResourceConflict(p_inIdTask => :taskId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId }
         };
         // The executor receives an untyped query and shapes the conflicting tasks itself.
         return executor(db.CreateQuery(nameof(suCheckResourceConflict), MSSQL, PGSQL, parameters));
      }

      /// <summary> 1 if the successor already follows the prior task through links, else 0. </summary>
      public static int suGetExistPrior(this DbSession db, int priorId, int succId)
      {
         // Unlike the executor methods, this one reads its single result row itself. Neither text
         // declares an output parameter.
         const string MSSQL = "exec dbo.prGetExistPrior @p_inIdPrior = :priorId:, @p_inIdSucc = :succId:";
         const string PGSQL = "exec dt_supr.prGetExistPrior(p_inIdPrior => :priorId:, p_inIdSucc => :succId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "priorId", DbType.Int32, priorId },
            { "succId", DbType.Int32, succId }
         };
         // ExecuteList loads the rows, and LINQ Single then requires exactly one. Zero rows or
         // more than one throws InvalidOperationException instead of returning 0. If the row has
         // _REZ = 1, the method returns 1.
         return db.CreateQuery<DtosuGetExistPrior>(nameof(suGetExistPrior), MSSQL, PGSQL, parameters).ExecuteList().Single()._REZ;
      }

      /// <summary> 1 if one of the tasks is under the other, else 0. </summary>
      public static int suGetExistParent(this DbSession db, int priorId, int succId)
      {
         // The MSSQL text declares no output parameter and takes its answer from the returned row,
         // the same way as suGetExistPrior.
         const string MSSQL = "exec dbo.prGetExistParent @p_inIdPrior = :priorId:, @p_inIdSucc = :succId:";
         const string PGSQL = "exec dt_supr.prGetExistParent(p_inIdPrior => :priorId:, p_inIdSucc => :succId:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "priorId", DbType.Int32, priorId },
            { "succId", DbType.Int32, succId }
         };
         // Reads the single row's _REZ field. A result with zero rows or more than one throws from
         // Single.
         return db.CreateQuery<DtosuGetExistParent>(nameof(suGetExistParent), MSSQL, PGSQL, parameters).ExecuteList().Single()._REZ;
      }

      /// <summary> A link from the prior task to its successor; its id. </summary>
      public static int suNewLink(this DbSession db, int priorId, int succId, int linkType, int lag, DateTime dateLag)
      {
         // The new link id comes from a result row rather than an output parameter, which is
         // unlike suNewTaskWork. dateLag is a non-nullable DateTime here, but it is nullable in
         // suChangeLink.
         const string MSSQL = "exec dbo.prNewLink @p_inIdPrior = :priorId:, @p_inIdSucc = :succId:, @p_inLinkType = :linkType:, @p_inLag = :lag:, @p_dtDateLag = :dateLag:";
         const string PGSQL = "exec dt_supr.prNewLink(p_inIdPrior => :priorId:, p_inIdSucc => :succId:, p_inLinkType => :linkType:, p_inLag => :lag:, p_dtDateLag => :dateLag:, cr => :pCr:);";
         // lag is an Int32 and dateLag a DateTime2, and both are always sent. Which of the two the
         // procedure uses for a given linkType is not decided here.
         var parameters = new QueryParameters
         {
            { "priorId", DbType.Int32, priorId },
            { "succId", DbType.Int32, succId },
            { "linkType", DbType.Int32, linkType },
            { "lag", DbType.Int32, lag },
            { "dateLag", DbType.DateTime2, dateLag }
         };
         // Single requires exactly one row, and the method returns its _INIDLINK field. No row, or
         // several rows, throws.
         return db.CreateQuery<DtosuNewLink>(nameof(suNewLink), MSSQL, PGSQL, parameters).ExecuteList().Single()._INIDLINK;
      }

      /// <summary> Changes or (delete) deletes a link. </summary>
      public static void suChangeLink(this DbSession db, int linkId, int linkType, int lag, DateTime? dateLag, bool delete)
      {
         // On a delete, linkType and lag must still be passed as ints, while dateLag may be null.
         const string MSSQL = "exec dbo.prChangeLink @p_inIdLink = :linkId:, @p_inLinkType = :linkType:, @p_inLag = :lag:, @p_dtDateLag = :dateLag:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_supr.prChangeLink(p_inIdLink => :linkId:, p_inLinkType => :linkType:, p_inLag => :lag:, p_dtDateLag => :dateLag:, p_biDelete => :delete:);";
         var parameters = new QueryParameters
         {
            { "linkId", DbType.Int32, linkId },
            { "linkType", DbType.Int32, linkType },
            { "lag", DbType.Int32, lag },
            { "dateLag", DbType.DateTime2, dateLag },
            { "delete", DbType.Boolean, delete }
         };
         // No result is read, so a failed change or delete is seen only as an error from
         // ExecuteCommand.
         db.ExecuteCommand(nameof(suChangeLink), MSSQL, PGSQL, parameters);
      }

      /// <summary> The links of the tasks (direction 0 on, 1 back, else both; full: on along the links) with the linked tasks' rows. </summary>
      public static T suGetLinks<T>(this DbSession db, byte[] ids, int direction, int full, int mode, string attrs, Func<IDbQuery, T> executor)
      {
         // direction, full and mode are Int32 codes that are passed unchecked. attrs is one String
         // that the procedure reads.
         const string MSSQL = "exec dbo.prGetLinks @p_binIds = :ids:, @p_inDirection = :direction:, @p_inFull = :full:, @p_inMode = :mode:, @p_stAttrs = :attrs:";
         const string PGSQL = "exec dt_supr.prGetLinks(p_binIds => :ids:, p_inDirection => :direction:, p_inFull => :full:, p_inMode => :mode:, p_stAttrs => :attrs:, cr => :pCr:);";
         // ids is a packed Binary list of tasks, handled the same way as in
         // suSetActualWorkToTasks.
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "direction", DbType.Int32, direction },
            { "full", DbType.Int32, full },
            { "mode", DbType.Int32, mode },
            { "attrs", DbType.String, attrs }
         };
         // The untyped query lets executor read both the link rows and the linked task rows named
         // in the summary.
         return executor(db.CreateQuery(nameof(suGetLinks), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Takes no arguments at all. The collection is empty, and only the PostgreSQL text has the
      /// cr argument.
      /// </summary>
      public static T suGetTaskTemplatesInfo<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetTaskTemplatesInfo";
         const string PGSQL = "exec dt_supr.prGetTaskTemplatesInfo(cr => :pCr:);";
         var parameters = new QueryParameters();
         // An empty QueryParameters is still passed, so CreateQuery always receives a parameter
         // set.
         return executor(db.CreateQuery(nameof(suGetTaskTemplatesInfo), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Returns the stored template content through executor. The byte form is the one that
      /// suSetTaskTemplatesContent sends.
      /// </summary>
      public static T suGetTaskTemplatesContent<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetTaskTemplatesContent";
         const string PGSQL = "exec dt_supr.prGetTaskTemplatesContent(cr => :pCr:);";
         var parameters = new QueryParameters();
         return executor(db.CreateQuery(nameof(suGetTaskTemplatesContent), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Sends the whole template content as one Binary value. Its layout is not examined, and an
      /// empty or null array is passed on as given.
      /// </summary>
      public static void suSetTaskTemplatesContent(this DbSession db, byte[] content)
      {
         const string MSSQL = "exec dbo.prSetTaskTemplatesContent @p_binContent = :content:";
         const string PGSQL = "exec dt_supr.prSetTaskTemplatesContent(p_binContent => :content:);";
         var parameters = new QueryParameters
         {
            { "content", DbType.Binary, content }
         };
         // The content is written in a single call, with no chunking of large arrays here.
         db.ExecuteCommand(nameof(suSetTaskTemplatesContent), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Binds the task to the process id bpId. The method returns nothing, and neither id is
      /// checked before the call.
      /// </summary>
      public static void suBindWFProcess(this DbSession db, int taskId, int bpId)
      {
         const string MSSQL = "exec dbo.prBindWFProcess @p_inIdTask = :taskId:, @p_inIdBProc = :bpId:";
         const string PGSQL = "exec dt_supr.prBindWFProcess(p_inIdTask => :taskId:, p_inIdBProc => :bpId:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "bpId", DbType.Int32, bpId }
         };
         // Binding is written by the procedure alone; suUnbindWFProcess undoes it and reports the
         // process id.
         db.ExecuteCommand(nameof(suBindWFProcess), MSSQL, PGSQL, parameters);
      }

      /// <summary> Unbinds the task's process; its id (0: none). </summary>
      public static int suUnbindWFProcess(this DbSession db, int taskId)
      {
         // The unbound process id comes back through :pResult:. This is marked out only in the
         // MSSQL text.
         const string MSSQL = "exec dbo.prUnbindWFProcess @p_inIdTask = :taskId:, @p_inIdBProc = :pResult: out";
         const string PGSQL = "exec dt_supr.prUnbindWFProcess(p_inIdTask => :taskId:, p_inIdBProc => :pResult:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // Returns the output parameter as int. As the summary states, 0 means the task had no
         // process to unbind.
         return db.ExecuteCommand(nameof(suUnbindWFProcess), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Sets how and where the task's process starts through five ints: start mode, a tbpId, a
      /// pdmObjectId and a start point. None of these values is interpreted here.
      /// </summary>
      public static void suSetWFProcessParams(this DbSession db, int taskId, int startMode, int tbpId, int pdmObjectId, int startPoint)
      {
         const string MSSQL = "exec dbo.prSetWFProcessParams @p_inIdTask = :taskId:, @p_inStartMode = :startMode:, @p_inIdTBP = :tbpId:, @p_inIdPdmObject = :pdmObjectId:, @p_inStartPoint = :startPoint:";
         const string PGSQL = "exec dt_supr.prSetWFProcessParams(p_inIdTask => :taskId:, p_inStartMode => :startMode:, p_inIdTBP => :tbpId:, p_inIdPdmObject => :pdmObjectId:, p_inStartPoint => :startPoint:);";
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "startMode", DbType.Int32, startMode },
            { "tbpId", DbType.Int32, tbpId },
            { "pdmObjectId", DbType.Int32, pdmObjectId },
            { "startPoint", DbType.Int32, startPoint }
         };
         // The method returns nothing, so the stored parameters can be seen only through other
         // calls.
         db.ExecuteCommand(nameof(suSetWFProcessParams), MSSQL, PGSQL, parameters);
      }

      /// <summary> The task the process is bound to (0: none). </summary>
      public static int suGetRelatedTask(this DbSession db, int bpId)
      {
         // Reads one id through :pResult: rather than a result set, so this method needs no
         // executor.
         const string MSSQL = "exec dbo.prGetRelatedTask @p_inIdBProc = :bpId:, @p_inIdTask = :pResult: out";
         const string PGSQL = "exec dt_supr.prGetRelatedTask(p_inIdBProc => :bpId:, p_inIdTask => :pResult:);";
         var parameters = new QueryParameters
         {
            { "bpId", DbType.Int32, bpId },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // Example: if a process bound to task 12 is asked about, the output is 12; an unbound
         // process gives 0.
         return db.ExecuteCommand(nameof(suGetRelatedTask), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> The tasks with attachments of the objects (ids, comma separated). </summary>
      public static T suGetTasksByObjects<T>(this DbSession db, string objects, int mode, Func<IDbQuery, T> executor)
      {
         // objects is one comma-separated String, passed on without being split or checked here.
         // mode is an Int32 code.
         const string MSSQL = "exec dbo.prGetTasksByObjects @p_stObjects = :objects:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_supr.prGetTasksByObjects(p_stObjects => :objects:, p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "objects", DbType.String, objects },
            { "mode", DbType.Int32, mode }
         };
         // The executor shapes the task rows; this method returns the executor's value as it is.
         return executor(db.CreateQuery(nameof(suGetTasksByObjects), MSSQL, PGSQL, parameters));
      }

      /// <summary> A user's tasks in an aspect (worker, author, subscriber, checker; else any) whose chosen date lies in a range. </summary>
      public static T suGetTasksEx<T>(this DbSession db, int userId, int aspect, byte[] states, int rangeParam, DateTime? rangeStart, DateTime? rangeEnd, int mode, string attrs, Func<IDbQuery, T> executor)
      {
         // rangeStart and rangeEnd are both nullable, and a null is passed on unchanged.
         // rangeParam picks which task date the range is compared against.
         const string MSSQL = "exec dbo.prGetTasksEx @p_inIdUser = :userId:, @p_inAspect = :aspect:, @p_binStates = :states:, @p_inRangeParam = :rangeParam:, @p_dtStart = :rangeStart:, @p_dtEnd = :rangeEnd:, @p_inMode = :mode:, @p_stAttrs = :attrs:";
         const string PGSQL = "exec dt_supr.prGetTasksEx(p_inIdUser => :userId:, p_inAspect => :aspect:, p_binStates => :states:, p_inRangeParam => :rangeParam:, p_dtStart => :rangeStart:, p_dtEnd => :rangeEnd:, p_inMode => :mode:, p_stAttrs => :attrs:, cr => :pCr:);";
         // states is Binary here, as in suGetPlanList, while suTasksReport sends its states as a
         // String.
         var parameters = new QueryParameters
         {
            { "userId", DbType.Int32, userId },
            { "aspect", DbType.Int32, aspect },
            { "states", DbType.Binary, states },
            { "rangeParam", DbType.Int32, rangeParam },
            { "rangeStart", DbType.DateTime2, rangeStart },
            { "rangeEnd", DbType.DateTime2, rangeEnd },
            { "mode", DbType.Int32, mode },
            { "attrs", DbType.String, attrs }
         };
         // No rows are read in this method; executor decides how to consume them.
         return executor(db.CreateQuery(nameof(suGetTasksEx), MSSQL, PGSQL, parameters));
      }

      /// <summary> The reports (kind: 1 planned in the period, 2 not started, 3 overdue, 4 workload). </summary>
      public static T suTasksReport<T>(this DbSession db, int kind, byte[] ids, DateTime? begin, DateTime? end, string workers, string authors, string states, int useWorkload, int minWorkLoad, int retSummary, int retMilestone, Func<IDbQuery, T> executor)
      {
         // The eleven arguments are the same for every kind, so a caller passes all of them even
         // when a given report kind does not use some of them.
         const string MSSQL = "exec dbo.prTasksReport @p_inKind = :kind:, @p_binIds = :ids:, @p_dtBegin = :begin:, @p_dtEnd = :end:, @p_stWorkers = :workers:, @p_stAuthors = :authors:, @p_stStates = :states:, @p_inUseWorkload = :useWorkload:, @p_inMinWorkLoad = :minWorkLoad:, @p_inRetSummary = :retSummary:, @p_inRetMilestone = :retMilestone:";
         const string PGSQL = "exec dt_supr.prTasksReport(p_inKind => :kind:, p_binIds => :ids:, p_dtBegin => :begin:, p_dtEnd => :end:, p_stWorkers => :workers:, p_stAuthors => :authors:, p_stStates => :states:, p_inUseWorkload => :useWorkload:, p_inMinWorkLoad => :minWorkLoad:, p_inRetSummary => :retSummary:, p_inRetMilestone => :retMilestone:, cr => :pCr:);";
         // ids is Binary, while workers, authors and states are Strings. The other flags are Int32
         // codes that are bound unchecked.
         var parameters = new QueryParameters
         {
            { "kind", DbType.Int32, kind },
            { "ids", DbType.Binary, ids },
            { "begin", DbType.DateTime2, begin },
            { "end", DbType.DateTime2, end },
            { "workers", DbType.String, workers },
            { "authors", DbType.String, authors },
            { "states", DbType.String, states },
            { "useWorkload", DbType.Int32, useWorkload },
            { "minWorkLoad", DbType.Int32, minWorkLoad },
            { "retSummary", DbType.Int32, retSummary },
            { "retMilestone", DbType.Int32, retMilestone }
         };
         // The report rows reach the caller only through executor.
         return executor(db.CreateQuery(nameof(suTasksReport), MSSQL, PGSQL, parameters));
      }

      /// <summary> A value of a task's attribute named by its id (else by its name). </summary>
      public static void suUpdateAttributeValue(this DbSession db, int taskId, int attrId, string attrName, string value)
      {
         // Both attrId and attrName are always sent. Which one is used is left to the procedure,
         // as the summary describes.
         const string MSSQL = "exec dbo.prUpdateAttributeValue @p_inIdTask = :taskId:, @p_inIdAttr = :attrId:, @p_stAttrName = :attrName:, @p_stValue = :value:";
         const string PGSQL = "exec dt_supr.prUpdateAttributeValue(p_inIdTask => :taskId:, p_inIdAttr => :attrId:, p_stAttrName => :attrName:, p_stValue => :value:);";
         // value is always a String, so any non-text attribute value must be formatted by the
         // caller first.
         var parameters = new QueryParameters
         {
            { "taskId", DbType.Int32, taskId },
            { "attrId", DbType.Int32, attrId },
            { "attrName", DbType.String, attrName },
            { "value", DbType.String, value }
         };
         db.ExecuteCommand(nameof(suUpdateAttributeValue), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes one stored value by its own id, without a task id or an attribute name.
      /// </summary>
      public static void suDeleteAttributeValue(this DbSession db, int valueId)
      {
         // Only :valueId: is bound, and nothing is returned to show whether a row matched.
         const string MSSQL = "exec dbo.prDeleteAttributeValue @p_inIdValue = :valueId:";
         const string PGSQL = "exec dt_supr.prDeleteAttributeValue(p_inIdValue => :valueId:);";
         var parameters = new QueryParameters
         {
            { "valueId", DbType.Int32, valueId }
         };
         db.ExecuteCommand(nameof(suDeleteAttributeValue), MSSQL, PGSQL, parameters);
      }
   }
}
