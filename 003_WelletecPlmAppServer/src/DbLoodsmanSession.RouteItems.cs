/*
 * Wraps the workflow stored procedures for route items so that the application server can call
 * them on either SQL Server or PostgreSQL through a DbSession. Every method holds two call texts,
 * one for the dbo schema and one for the dt_wf schema. It fills a QueryParameters set whose keys
 * match the :name: placeholders in both texts and hands the name of the method, both texts and the
 * set to the session. Commands and single-integer results go through ExecuteCommand, and integer
 * results are read back from the output parameter pResult. Row sets go through CreateQuery, and
 * the query is handed to a caller-supplied executor delegate whose return value becomes the
 * method's result. The methods keep no state between calls, so any order among them comes only
 * from the data they change in the database.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of WorkFlow/RouteItemsSystem: the items of the business processes (stages, sub-processes, multitasks),
   /// the arrows between them, their executors and workers, documents, attached processes and variables.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> The item's type and state, and its process's. </summary>
      public static T WFV_GetInfoAboutItem<T>(this DbSession db, int idItem, Func<IDbQuery, T> executor)
      {
         // The SQL Server text passes arguments as @name = value and returns the rows straight
         // from the procedure. The PostgreSQL text uses named arguments with => and adds a cr
         // argument bound to :pCr:, a placeholder that has no entry in the parameter set built
         // below.
         const string MSSQL = "exec dbo.prGetInfoAboutItem @p_inIdItem = :idItem:";
         const string PGSQL = "exec dt_wf.prGetInfoAboutItem(p_inIdItem => :idItem:, cr => :pCr:);";
         // Each key here must match a :key: placeholder in both texts character for character. The
         // DbType fixes the type in which the value is sent, whichever database runs the call.
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem }
         };
         // The query is only built here and not read. The executor decides how its rows are
         // consumed, runs once with it, and its return value is passed through unchanged, so T can
         // be a list, a single record or anything else the caller builds.
         return executor(db.CreateQuery(nameof(WFV_GetInfoAboutItem), MSSQL, PGSQL, parameters));
      }

      /// <summary> The item's state. </summary>
      public static int WFV_GetItemState(this DbSession db, int idItem)
      {
         // The SQL Server text marks pResult as out, while the PostgreSQL text passes it by name
         // with no marker. In both texts the procedure's p_inState argument is the one that
         // carries the result back.
         const string MSSQL = "exec dbo.prGetItemState @p_inIdItem = :idItem:, @p_inState = :pResult: out";
         const string PGSQL = "exec dt_wf.prGetItemState(p_inIdItem => :idItem:, p_inState => :pResult:);";
         // pResult is declared with ParameterDirection.Output and no value, so it only carries the
         // procedure's answer back.
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // GetOutputParameter reads pResult from the executed command as an int, and that value is
         // the state code the caller gets.
         return db.ExecuteCommand(nameof(WFV_GetItemState), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> The process of a sub-process: the one started from it, or else its typical route. </summary>
      public static T WFV_GetInfoAboutChildProcess<T>(this DbSession db, int idSubFlow, Func<IDbQuery, T> executor)
      {
         // The argument is the id of the sub-process item, not of a process. The procedure chooses
         // between the started process and the typical route.
         const string MSSQL = "exec dbo.prGetInfoAboutChildProcess @p_inIdSubFlow = :idSubFlow:";
         const string PGSQL = "exec dt_wf.prGetInfoAboutChildProcess(p_inIdSubFlow => :idSubFlow:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idSubFlow", DbType.Int32, idSubFlow }
         };
         // As with the other row-set wrappers, the caller's executor receives the unread query and
         // supplies the result.
         return executor(db.CreateQuery(nameof(WFV_GetInfoAboutChildProcess), MSSQL, PGSQL, parameters));
      }

      /// <summary> The items the item's arrows (of one type, or all) lead to (next) or come from; the route's first items for no item. </summary>
      public static T WFV_GetNextPrevItems<T>(this DbSession db, int? idItem, int? idRoute, bool next, short? seqType, Func<IDbQuery, T> executor)
      {
         // In both texts the four arguments are passed by name in the same order as the parameter
         // set, and the PostgreSQL text adds the cursor argument last.
         const string MSSQL = "exec dbo.prGetNextPrevItems @p_inIdItem = :idItem:, @p_inIdRoute = :idRoute:, @p_inNext = :next:, @p_inSeqType = :seqType:";
         const string PGSQL = "exec dt_wf.prGetNextPrevItems(p_inIdItem => :idItem:, p_inIdRoute => :idRoute:, p_inNext => :next:, p_inSeqType => :seqType:, cr => :pCr:);";
         // Null idItem or idRoute is sent as a database null, which the summary ties to reading
         // the route's first items. A null seqType is sent as null for all arrow types. With next
         // false the arrows are followed backwards, to the items they come from.
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "idRoute", DbType.Int32, idRoute },
            { "next", DbType.Boolean, next },
            { "seqType", DbType.Int16, seqType }
         };
         return executor(db.CreateQuery(nameof(WFV_GetNextPrevItems), MSSQL, PGSQL, parameters));
      }

      /// <summary> An arrow from the first item (none: the route's start) to the second. </summary>
      public static void WFV_AddRouteItemsSeq(this DbSession db, int? idFirst, int idSecond, int type)
      {
         // The three values identify the arrow. Leaving idFirst null ties the arrow to the route's
         // start rather than to an item.
         const string MSSQL = "exec dbo.prAddRouteItemsSeq @p_inIdFirst = :idFirst:, @p_inIdSecond = :idSecond:, @p_inType = :type:";
         const string PGSQL = "exec dt_wf.prAddRouteItemsSeq(p_inIdFirst => :idFirst:, p_inIdSecond => :idSecond:, p_inType => :type:);";
         // The arrow type goes out as Int32 here, while WFV_GetNextPrevItems sends its arrow-type
         // filter as Int16.
         var parameters = new QueryParameters
         {
            { "idFirst", DbType.Int32, idFirst },
            { "idSecond", DbType.Int32, idSecond },
            { "type", DbType.Int32, type }
         };
         db.ExecuteCommand(nameof(WFV_AddRouteItemsSeq), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Removes an arrow named by the same three values that WFV_AddRouteItemsSeq takes: the
      /// source item (nullable, as there), the target item and the arrow type. The call returns
      /// nothing, so the method gives no sign of whether a matching arrow existed.
      /// </summary>
      public static void WFV_DelRouteItemsSeq(this DbSession db, int? idFirst, int idSecond, int type)
      {
         const string MSSQL = "exec dbo.prDelRouteItemsSeq @p_inIdFirst = :idFirst:, @p_inIdSecond = :idSecond:, @p_inType = :type:";
         const string PGSQL = "exec dt_wf.prDelRouteItemsSeq(p_inIdFirst => :idFirst:, p_inIdSecond => :idSecond:, p_inType => :type:);";
         var parameters = new QueryParameters
         {
            { "idFirst", DbType.Int32, idFirst },
            { "idSecond", DbType.Int32, idSecond },
            { "type", DbType.Int32, type }
         };
         db.ExecuteCommand(nameof(WFV_DelRouteItemsSeq), MSSQL, PGSQL, parameters);
      }

      /// <summary> The items on the forward paths from the second item to the first. </summary>
      public static T WFV_GetStagesOnPath<T>(this DbSession db, int idFirst, int idSecond, Func<IDbQuery, T> executor)
      {
         // idFirst and idSecond are passed to the procedure in that order. Per the summary, the
         // paths are walked forward from the second item to the first, so swapping the arguments
         // asks for the opposite direction.
         const string MSSQL = "exec dbo.prGetStagesOnPath @p_inIdFirst = :idFirst:, @p_inIdSecond = :idSecond:";
         const string PGSQL = "exec dt_wf.prGetStagesOnPath(p_inIdFirst => :idFirst:, p_inIdSecond => :idSecond:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idFirst", DbType.Int32, idFirst },
            { "idSecond", DbType.Int32, idSecond }
         };
         return executor(db.CreateQuery(nameof(WFV_GetStagesOnPath), MSSQL, PGSQL, parameters));
      }

      /// <summary> 0 when the item has the state already; a started sub-process's new process id; else 1. </summary>
      public static int WFV_SetItemState(this DbSession db, int idItem, int state, string comment)
      {
         // The comment goes as a string and may be null. The single integer in pResult carries all
         // three outcomes the summary lists, so callers have to tell them apart by its value
         // alone.
         const string MSSQL = "exec dbo.prSetItemState @p_inIdItem = :idItem:, @p_inState = :state:, @p_stComment = :comment:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_wf.prSetItemState(p_inIdItem => :idItem:, p_inState => :state:, p_stComment => :comment:, p_result => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "state", DbType.Int32, state },
            { "comment", DbType.String, comment },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // Returns pResult as read after the command has run, with no further checks here.
         return db.ExecuteCommand(nameof(WFV_SetItemState), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Moves the route on from the given item. direct is sent as an Int32 rather than a Boolean,
      /// so any integer the caller passes reaches the procedure unchanged. The method returns
      /// nothing and reads no output.
      /// </summary>
      public static void WFV_StartNextStage(this DbSession db, int idRoute, int idItem, int direct)
      {
         const string MSSQL = "exec dbo.prStartNextStage @p_inIdRoute = :idRoute:, @p_inIdItem = :idItem:, @p_inDirect = :direct:";
         const string PGSQL = "exec dt_wf.prStartNextStage(p_inIdRoute => :idRoute:, p_inIdItem => :idItem:, p_inDirect => :direct:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "idItem", DbType.Int32, idItem },
            { "direct", DbType.Int32, direct }
         };
         db.ExecuteCommand(nameof(WFV_StartNextStage), MSSQL, PGSQL, parameters);
      }

      /// <summary> idRoute 0: any route. </summary>
      public static void WFV_RollBackStages(this DbSession db, int idRoute, int idFirst, int idSecond, string stages, string body)
      {
         // stages and body are plain strings handed to the procedure as they are, and their
         // content is not checked here. An idRoute of 0 is passed as an ordinary value, and the
         // summary gives it the meaning of any route.
         const string MSSQL = "exec dbo.prRollBackStages @p_inIdRoute = :idRoute:, @p_inIdFirst = :idFirst:, @p_inIdSecond = :idSecond:, @p_stStages = :stages:, @p_stBody = :body:";
         const string PGSQL = "exec dt_wf.prRollBackStages(p_inIdRoute => :idRoute:, p_inIdFirst => :idFirst:, p_inIdSecond => :idSecond:, p_stStages => :stages:, p_stBody => :body:);";
         // Both ids are non-nullable here, so a caller must always name the two items that bound
         // the rollback.
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "idFirst", DbType.Int32, idFirst },
            { "idSecond", DbType.Int32, idSecond },
            { "stages", DbType.String, stages },
            { "body", DbType.String, body }
         };
         db.ExecuteCommand(nameof(WFV_RollBackStages), MSSQL, PGSQL, parameters);
      }

      /// <summary> Inserts (no stage id) or updates a stage; returns its id. </summary>
      public static int WFV_InsUpdStageIntoBP(this DbSession db, string task, int? criticalTerm, DateTime? datePlan, bool? canControl, bool? active, int? idRole, int? idUser, int? idBProc, bool? canTransform, int? idStage, int? timeConstraint, int? fromBPStart, int? idGroup)
      {
         // The thirteen inputs map one-to-one onto procedure arguments of the same order. pResult
         // comes last, marked out for SQL Server.
         const string MSSQL = "exec dbo.prInsUpdStageIntoBP @p_stTask = :task:, @p_inCriticalTerm = :criticalTerm:, @p_dtDatePlan = :datePlan:, @p_inCanControl = :canControl:, @p_inActive = :active:, @p_inIdRole = :idRole:, @p_inIdUser = :idUser:, @p_inIdBProc = :idBProc:, @p_inCanTransform = :canTransform:, @p_inIdStage = :idStage:, @p_inTimeConstraint = :timeConstraint:, @p_inFromBPStart = :fromBPStart:, @p_inIdGroup = :idGroup:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_wf.prInsUpdStageIntoBP(p_stTask => :task:, p_inCriticalTerm => :criticalTerm:, p_dtDatePlan => :datePlan:, p_inCanControl => :canControl:, p_inActive => :active:, p_inIdRole => :idRole:, p_inIdUser => :idUser:, p_inIdBProc => :idBProc:, p_inCanTransform => :canTransform:, p_inIdStage => :idStage:, p_inTimeConstraint => :timeConstraint:, p_inFromBPStart => :fromBPStart:, p_inIdGroup => :idGroup:, p_result => :pResult:);";
         // Every input except task is nullable and is sent as a database null when missing. A null
         // idStage is what makes this an insert instead of an update. datePlan goes out as
         // DateTime2, which keeps fractional seconds beyond the old DateTime range.
         var parameters = new QueryParameters
         {
            { "task", DbType.String, task },
            { "criticalTerm", DbType.Int32, criticalTerm },
            { "datePlan", DbType.DateTime2, datePlan },
            { "canControl", DbType.Boolean, canControl },
            { "active", DbType.Boolean, active },
            { "idRole", DbType.Int32, idRole },
            { "idUser", DbType.Int32, idUser },
            { "idBProc", DbType.Int32, idBProc },
            { "canTransform", DbType.Boolean, canTransform },
            { "idStage", DbType.Int32, idStage },
            { "timeConstraint", DbType.Int32, timeConstraint },
            { "fromBPStart", DbType.Int32, fromBPStart },
            { "idGroup", DbType.Int32, idGroup },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The id read from pResult is the new stage's id after an insert, or the given idStage
         // after an update.
         return db.ExecuteCommand(nameof(WFV_InsUpdStageIntoBP), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Names the stage's executor as a user, a role or a group. Each of the three is nullable and
      /// sent as given, and the procedure receives all three at once.
      /// </summary>
      public static void WFV_SetStageExecutor(this DbSession db, int idStage, int? idUser, int? idRole, int? idGroup)
      {
         const string MSSQL = "exec dbo.prSetStageExecutor @p_inIdStage = :idStage:, @p_inIdUser = :idUser:, @p_inIdRole = :idRole:, @p_inIdGroup = :idGroup:";
         const string PGSQL = "exec dt_wf.prSetStageExecutor(p_inIdStage => :idStage:, p_inIdUser => :idUser:, p_inIdRole => :idRole:, p_inIdGroup => :idGroup:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "idUser", DbType.Int32, idUser },
            { "idRole", DbType.Int32, idRole },
            { "idGroup", DbType.Int32, idGroup }
         };
         db.ExecuteCommand(nameof(WFV_SetStageExecutor), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sets the sign role of a stage. A null signRole is sent as a database null.
      /// </summary>
      public static void WFV_SetStageSignRole(this DbSession db, int idStage, int? signRole)
      {
         const string MSSQL = "exec dbo.prSetStageSignRole @p_inIdStage = :idStage:, @p_inSignRole = :signRole:";
         const string PGSQL = "exec dt_wf.prSetStageSignRole(p_inIdStage => :idStage:, p_inSignRole => :signRole:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "signRole", DbType.Int32, signRole }
         };
         db.ExecuteCommand(nameof(WFV_SetStageSignRole), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sets a stage's time limit, planned end and time constraint in one call. Here fromBPStart
      /// is a required int, while WFV_InsUpdStageIntoBP lets the same value be null, so this method
      /// always sends a value for it.
      /// </summary>
      public static void WFV_SetStageTerm(this DbSession db, int idStage, int? timeLimit, DateTime? planEnd, int? timeConstraint, int fromBPStart)
      {
         const string MSSQL = "exec dbo.prSetStageTerm @p_inIdStage = :idStage:, @p_inTimeLimit = :timeLimit:, @p_dtPlanEnd = :planEnd:, @p_inTimeConstraint = :timeConstraint:, @p_inFromBPStart = :fromBPStart:";
         const string PGSQL = "exec dt_wf.prSetStageTerm(p_inIdStage => :idStage:, p_inTimeLimit => :timeLimit:, p_dtPlanEnd => :planEnd:, p_inTimeConstraint => :timeConstraint:, p_inFromBPStart => :fromBPStart:);";
         // planEnd goes as DateTime2, like datePlan in WFV_InsUpdStageIntoBP, and timeLimit and
         // timeConstraint may be null.
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "timeLimit", DbType.Int32, timeLimit },
            { "planEnd", DbType.DateTime2, planEnd },
            { "timeConstraint", DbType.Int32, timeConstraint },
            { "fromBPStart", DbType.Int32, fromBPStart }
         };
         db.ExecuteCommand(nameof(WFV_SetStageTerm), MSSQL, PGSQL, parameters);
      }

      /// <summary> One property of a stage: task, actuated, assign_owner, auto_completion, stop, tbp. </summary>
      public static void WFV_SetStageProperty(this DbSession db, int idStage, string name, string value)
      {
         // The property name selects what is changed, and the value always travels as a string
         // whatever the property's kind. The caller must turn numbers or flags into text first.
         const string MSSQL = "exec dbo.prSetStageProperty @p_inIdStage = :idStage:, @p_stName = :name:, @p_stValue = :value:";
         const string PGSQL = "exec dt_wf.prSetStageProperty(p_inIdStage => :idStage:, p_stName => :name:, p_stValue => :value:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "name", DbType.String, name },
            { "value", DbType.String, value }
         };
         db.ExecuteCommand(nameof(WFV_SetStageProperty), MSSQL, PGSQL, parameters);
      }

      /// <summary> A stage becomes a sub-process of the typical route, and back. </summary>
      public static void WFV_TransformStage(this DbSession db, int idStage, int? idTBP, bool toSubFlow)
      {
         // With toSubFlow true the stage is turned into a sub-process of the typical route named
         // by idTBP, and with false it is turned back. idTBP is nullable, so the reverse direction
         // can pass null.
         const string MSSQL = "exec dbo.prTransformStage @p_inIdStage = :idStage:, @p_inIdTBP = :idTBP:, @p_inToSubFlow = :toSubFlow:";
         const string PGSQL = "exec dt_wf.prTransformStage(p_inIdStage => :idStage:, p_inIdTBP => :idTBP:, p_inToSubFlow => :toSubFlow:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "idTBP", DbType.Int32, idTBP },
            { "toSubFlow", DbType.Boolean, toSubFlow }
         };
         db.ExecuteCommand(nameof(WFV_TransformStage), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Links a document version to a stage. The id is a version id, not a document id, so a given
      /// version of the document is attached.
      /// </summary>
      public static void WFV_AddStageDocument(this DbSession db, int idStage, int idVersion)
      {
         const string MSSQL = "exec dbo.prAddStageDocument @p_inIdStage = :idStage:, @p_inIdVersion = :idVersion:";
         const string PGSQL = "exec dt_wf.prAddStageDocument(p_inIdStage => :idStage:, p_inIdVersion => :idVersion:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "idVersion", DbType.Int32, idVersion }
         };
         db.ExecuteCommand(nameof(WFV_AddStageDocument), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Counterpart of WFV_AddStageDocument, taking the same stage and version pair to remove the
      /// link.
      /// </summary>
      public static void WFV_DelStageDocument(this DbSession db, int idStage, int idVersion)
      {
         const string MSSQL = "exec dbo.prDelStageDocument @p_inIdStage = :idStage:, @p_inIdVersion = :idVersion:";
         const string PGSQL = "exec dt_wf.prDelStageDocument(p_inIdStage => :idStage:, p_inIdVersion => :idVersion:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "idVersion", DbType.Int32, idVersion }
         };
         db.ExecuteCommand(nameof(WFV_DelStageDocument), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// One method serves both directions: attach true links the process to the stage, and false
      /// unlinks it. Both ids are always required.
      /// </summary>
      public static void WFV_AttachBProcIntoStage(this DbSession db, int idStage, int idBProc, bool attach)
      {
         const string MSSQL = "exec dbo.prAttachBProcIntoStage @p_inIdStage = :idStage:, @p_inIdBProc = :idBProc:, @p_inAttach = :attach:";
         const string PGSQL = "exec dt_wf.prAttachBProcIntoStage(p_inIdStage => :idStage:, p_inIdBProc => :idBProc:, p_inAttach => :attach:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "idBProc", DbType.Int32, idBProc },
            { "attach", DbType.Boolean, attach }
         };
         db.ExecuteCommand(nameof(WFV_AttachBProcIntoStage), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Lists the processes attached to a stage. It is the reverse lookup of
      /// WFV_GetAttachStagesIntoBProcess, and both read the links made by WFV_AttachBProcIntoStage.
      /// </summary>
      public static T WFV_GetAttachBProcessesIntoStage<T>(this DbSession db, int idStage, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAttachBProcessesIntoStage @p_inIdStage = :idStage:";
         const string PGSQL = "exec dt_wf.prGetAttachBProcessesIntoStage(p_inIdStage => :idStage:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage }
         };
         return executor(db.CreateQuery(nameof(WFV_GetAttachBProcessesIntoStage), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Lists the stages a process is attached to, with the rows read by the caller's executor.
      /// </summary>
      public static T WFV_GetAttachStagesIntoBProcess<T>(this DbSession db, int idBProc, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAttachStagesIntoBProcess @p_inIdBProc = :idBProc:";
         const string PGSQL = "exec dt_wf.prGetAttachStagesIntoBProcess(p_inIdBProc => :idBProc:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idBProc", DbType.Int32, idBProc }
         };
         return executor(db.CreateQuery(nameof(WFV_GetAttachStagesIntoBProcess), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Writes one named variable of a route item. Name and value are strings and are passed
      /// through as given, and WFV_GetRouteItemVariables reads them back.
      /// </summary>
      public static void WFV_SetRouteItemVariable(this DbSession db, int idItem, string name, string value)
      {
         const string MSSQL = "exec dbo.prSetRouteItemVariable @p_inIdItem = :idItem:, @p_stName = :name:, @p_stValue = :value:";
         const string PGSQL = "exec dt_wf.prSetRouteItemVariable(p_inIdItem => :idItem:, p_stName => :name:, p_stValue => :value:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "name", DbType.String, name },
            { "value", DbType.String, value }
         };
         db.ExecuteCommand(nameof(WFV_SetRouteItemVariable), MSSQL, PGSQL, parameters);
      }

      /// <summary> The item's variables (name null: all of them). </summary>
      public static T WFV_GetRouteItemVariables<T>(this DbSession db, int idItem, string name, Func<IDbQuery, T> executor)
      {
         // The name goes as a string, and passing null selects all the item's variables instead of
         // one.
         const string MSSQL = "exec dbo.prGetRouteItemVariables @p_inIdItem = :idItem:, @p_stName = :name:";
         const string PGSQL = "exec dt_wf.prGetRouteItemVariables(p_inIdItem => :idItem:, p_stName => :name:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "name", DbType.String, name }
         };
         return executor(db.CreateQuery(nameof(WFV_GetRouteItemVariables), MSSQL, PGSQL, parameters));
      }

      /// <summary> Inserts (no stage id) or updates a multitask; returns its id. </summary>
      public static int WFV_InsUpdMultiTask(this DbSession db, int? idStage, int? idBProc, string task, int? timeLimit, DateTime? planEnd, int control, int active, int? timeConstraint, int fromBPStart, int quorum, int quorumUnit, bool rejectImmediate, int appointerWorkers)
      {
         // Here control and active are Int32 values, while WFV_InsUpdStageIntoBP sends its
         // canControl and active as Boolean. rejectImmediate, by contrast, goes as Boolean.
         const string MSSQL = "exec dbo.prInsUpdMultiTask @p_inIdStage = :idStage:, @p_inIdBProc = :idBProc:, @p_stTask = :task:, @p_inTimeLimit = :timeLimit:, @p_dtPlanEnd = :planEnd:, @p_inControl = :control:, @p_inActive = :active:, @p_inTimeConstraint = :timeConstraint:, @p_inFromBPStart = :fromBPStart:, @p_inQuorum = :quorum:, @p_inQuorumUnit = :quorumUnit:, @p_biRejectImmediate = :rejectImmediate:, @p_inAppointerWorkers = :appointerWorkers:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_wf.prInsUpdMultiTask(p_inIdStage => :idStage:, p_inIdBProc => :idBProc:, p_stTask => :task:, p_inTimeLimit => :timeLimit:, p_dtPlanEnd => :planEnd:, p_inControl => :control:, p_inActive => :active:, p_inTimeConstraint => :timeConstraint:, p_inFromBPStart => :fromBPStart:, p_inQuorum => :quorum:, p_inQuorumUnit => :quorumUnit:, p_biRejectImmediate => :rejectImmediate:, p_inAppointerWorkers => :appointerWorkers:, p_result => :pResult:);";
         // A null idStage makes this an insert. quorum and quorumUnit are sent as two separate
         // integers, and appointerWorkers as a third, each without range checks here.
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "idBProc", DbType.Int32, idBProc },
            { "task", DbType.String, task },
            { "timeLimit", DbType.Int32, timeLimit },
            { "planEnd", DbType.DateTime2, planEnd },
            { "control", DbType.Int32, control },
            { "active", DbType.Int32, active },
            { "timeConstraint", DbType.Int32, timeConstraint },
            { "fromBPStart", DbType.Int32, fromBPStart },
            { "quorum", DbType.Int32, quorum },
            { "quorumUnit", DbType.Int32, quorumUnit },
            { "rejectImmediate", DbType.Boolean, rejectImmediate },
            { "appointerWorkers", DbType.Int32, appointerWorkers },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // Returns the id read from pResult: the new multitask's id on insert, or the given stage
         // id on update.
         return db.ExecuteCommand(nameof(WFV_InsUpdMultiTask), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Reads a multitask's settings by its stage id, the same id that WFV_InsUpdMultiTask
      /// returns.
      /// </summary>
      public static T WFV_GetInfoAboutMultiTask<T>(this DbSession db, int idStage, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetInfoAboutMultiTask @p_inIdStage = :idStage:";
         const string PGSQL = "exec dt_wf.prGetInfoAboutMultiTask(p_inIdStage => :idStage:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage }
         };
         return executor(db.CreateQuery(nameof(WFV_GetInfoAboutMultiTask), MSSQL, PGSQL, parameters));
      }

      /// <summary> The workers of a multitask, or one worker. </summary>
      public static T WFV_GetMultiTaskWorkers<T>(this DbSession db, int? idStage, int? idWorker, Func<IDbQuery, T> executor)
      {
         // Both ids are nullable. Passing a stage lists all its workers, and passing a worker id
         // reads that one worker.
         const string MSSQL = "exec dbo.prGetMultiTaskWorkers @p_inIdStage = :idStage:, @p_inIdWorker = :idWorker:";
         const string PGSQL = "exec dt_wf.prGetMultiTaskWorkers(p_inIdStage => :idStage:, p_inIdWorker => :idWorker:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "idWorker", DbType.Int32, idWorker }
         };
         return executor(db.CreateQuery(nameof(WFV_GetMultiTaskWorkers), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Adds a worker to a multitask, named as a user, role or group with an optional sign role.
      /// The method returns the integer the procedure writes to pResult.
      /// </summary>
      public static int WFV_AddMultiTaskWorker(this DbSession db, int idStage, int? idUser, int? idRole, int? idSignRole, int? idGroup)
      {
         const string MSSQL = "exec dbo.prAddMultiTaskWorker @p_inIdStage = :idStage:, @p_inIdUser = :idUser:, @p_inIdRole = :idRole:, @p_inIdSignRole = :idSignRole:, @p_inIdGroup = :idGroup:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_wf.prAddMultiTaskWorker(p_inIdStage => :idStage:, p_inIdUser => :idUser:, p_inIdRole => :idRole:, p_inIdSignRole => :idSignRole:, p_inIdGroup => :idGroup:, p_result => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "idUser", DbType.Int32, idUser },
            { "idRole", DbType.Int32, idRole },
            { "idSignRole", DbType.Int32, idSignRole },
            { "idGroup", DbType.Int32, idGroup },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(WFV_AddMultiTaskWorker), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Removes one worker, identified only by its worker id, with no stage id needed.
      /// </summary>
      public static void WFV_DelMultiTaskWorker(this DbSession db, int idWorker)
      {
         const string MSSQL = "exec dbo.prDelMultiTaskWorker @p_inIdWorker = :idWorker:";
         const string PGSQL = "exec dt_wf.prDelMultiTaskWorker(p_inIdWorker => :idWorker:);";
         var parameters = new QueryParameters
         {
            { "idWorker", DbType.Int32, idWorker }
         };
         db.ExecuteCommand(nameof(WFV_DelMultiTaskWorker), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Changes who a worker is: a user, role or group, each nullable. This mirrors
      /// WFV_SetStageExecutor, but for one worker of a multitask.
      /// </summary>
      public static void WFV_SetMultiTaskWorkerExecutor(this DbSession db, int idWorker, int? idUser, int? idRole, int? idGroup)
      {
         const string MSSQL = "exec dbo.prSetMultiTaskWorkerExecutor @p_inIdWorker = :idWorker:, @p_inIdUser = :idUser:, @p_inIdRole = :idRole:, @p_inIdGroup = :idGroup:";
         const string PGSQL = "exec dt_wf.prSetMultiTaskWorkerExecutor(p_inIdWorker => :idWorker:, p_inIdUser => :idUser:, p_inIdRole => :idRole:, p_inIdGroup => :idGroup:);";
         var parameters = new QueryParameters
         {
            { "idWorker", DbType.Int32, idWorker },
            { "idUser", DbType.Int32, idUser },
            { "idRole", DbType.Int32, idRole },
            { "idGroup", DbType.Int32, idGroup }
         };
         db.ExecuteCommand(nameof(WFV_SetMultiTaskWorkerExecutor), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// A null idSignRole is sent as a database null.
      /// </summary>
      public static void WFV_SetMultiTaskWorkerSignRole(this DbSession db, int idWorker, int? idSignRole)
      {
         const string MSSQL = "exec dbo.prSetMultiTaskWorkerSignRole @p_inIdWorker = :idWorker:, @p_inIdSignRole = :idSignRole:";
         const string PGSQL = "exec dt_wf.prSetMultiTaskWorkerSignRole(p_inIdWorker => :idWorker:, p_inIdSignRole => :idSignRole:);";
         var parameters = new QueryParameters
         {
            { "idWorker", DbType.Int32, idWorker },
            { "idSignRole", DbType.Int32, idSignRole }
         };
         db.ExecuteCommand(nameof(WFV_SetMultiTaskWorkerSignRole), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Records one worker's decision as an integer code with a free-text resolution.
      /// WFV_GetMultiTaskDecisionResult later reads the decisions back for the whole multitask.
      /// </summary>
      public static void WFV_SetMultiTaskWorkerDecision(this DbSession db, int idWorker, int decision, string resolution)
      {
         const string MSSQL = "exec dbo.prSetMultiTaskWorkerDecision @p_inIdWorker = :idWorker:, @p_inDecision = :decision:, @p_stResolution = :resolution:";
         const string PGSQL = "exec dt_wf.prSetMultiTaskWorkerDecision(p_inIdWorker => :idWorker:, p_inDecision => :decision:, p_stResolution => :resolution:);";
         var parameters = new QueryParameters
         {
            { "idWorker", DbType.Int32, idWorker },
            { "decision", DbType.Int32, decision },
            { "resolution", DbType.String, resolution }
         };
         db.ExecuteCommand(nameof(WFV_SetMultiTaskWorkerDecision), MSSQL, PGSQL, parameters);
      }

      /// <summary> The multitask's decision from its workers' (MultiTaskDecisions). </summary>
      public static int WFV_GetMultiTaskDecisionResult(this DbSession db, int idStage)
      {
         // Combines the decisions stored by WFV_SetMultiTaskWorkerDecision into one result for the
         // stage, which is returned from pResult.
         const string MSSQL = "exec dbo.prGetMultiTaskDecisionResult @p_inIdStage = :idStage:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_wf.prGetMultiTaskDecisionResult(p_inIdStage => :idStage:, p_result => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(WFV_GetMultiTaskDecisionResult), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> The arrows of a route. </summary>
      public static T WFV_GetItemSequenceOnBP<T>(this DbSession db, int idRoute, Func<IDbQuery, T> executor)
      {
         // Lists the arrows of a whole route, as made by WFV_AddRouteItemsSeq, while
         // WFV_GetNextPrevItems reads the arrows of one item.
         const string MSSQL = "exec dbo.prGetItemSequenceOnBP @p_inIdRoute = :idRoute:";
         const string PGSQL = "exec dt_wf.prGetItemSequenceOnBP(p_inIdRoute => :idRoute:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute }
         };
         return executor(db.CreateQuery(nameof(WFV_GetItemSequenceOnBP), MSSQL, PGSQL, parameters));
      }

      /// <summary> The items of a route, numbered (mode 1: the active ones). </summary>
      public static T WFV_GetRouteItems<T>(this DbSession db, int idRoute, int mode, Func<IDbQuery, T> executor)
      {
         // mode is passed straight to the procedure, and the summary gives meaning only to 1, the
         // active items.
         const string MSSQL = "exec dbo.prGetRouteItems @p_inIdRoute = :idRoute:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_wf.prGetRouteItems(p_inIdRoute => :idRoute:, p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "mode", DbType.Int32, mode }
         };
         return executor(db.CreateQuery(nameof(WFV_GetRouteItems), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Takes the same route id and integer mode as WFV_GetRouteItems, and its rows are likewise
      /// read by the caller's executor.
      /// </summary>
      public static T WFV_GetInfoAboutContainers<T>(this DbSession db, int idRoute, int mode, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetInfoAboutContainers @p_inIdRoute = :idRoute:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_wf.prGetInfoAboutContainers(p_inIdRoute => :idRoute:, p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "mode", DbType.Int32, mode }
         };
         return executor(db.CreateQuery(nameof(WFV_GetInfoAboutContainers), MSSQL, PGSQL, parameters));
      }

      /// <summary> The stages of a user: as owner (role mask 1) or executor (2), in processes of the states of the mask, done or not (stage mode). </summary>
      public static T WFV_GetTaskListForUser<T>(this DbSession db, int idUser, int roleMask, int processMask, int stageMode, Func<IDbQuery, T> executor)
      {
         // With owner as 1 and executor as 2, as the summary gives them, a roleMask of 3 sets both
         // bits. processMask selects process states in the same mask form, and stageMode chooses
         // between done and open stages.
         const string MSSQL = "exec dbo.prGetTaskListForUser @p_inIdUser = :idUser:, @p_inRoleMask = :roleMask:, @p_inProcessMask = :processMask:, @p_inStageMode = :stageMode:";
         const string PGSQL = "exec dt_wf.prGetTaskListForUser(p_inIdUser => :idUser:, p_inRoleMask => :roleMask:, p_inProcessMask => :processMask:, p_inStageMode => :stageMode:, cr => :pCr:);";
         // All four inputs are required ints, so no filter can be left as a database null here.
         var parameters = new QueryParameters
         {
            { "idUser", DbType.Int32, idUser },
            { "roleMask", DbType.Int32, roleMask },
            { "processMask", DbType.Int32, processMask },
            { "stageMode", DbType.Int32, stageMode }
         };
         return executor(db.CreateQuery(nameof(WFV_GetTaskListForUser), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads the visas given before the given item, with the rows read by the caller's executor.
      /// </summary>
      public static T WFV_GetPreviousVisas<T>(this DbSession db, int idItem, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetPreviousVisas @p_inIdItem = :idItem:";
         const string PGSQL = "exec dt_wf.prGetPreviousVisas(p_inIdItem => :idItem:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem }
         };
         return executor(db.CreateQuery(nameof(WFV_GetPreviousVisas), MSSQL, PGSQL, parameters));
      }

      /// <summary> A null value removes the attribute's value. </summary>
      public static void WFV_SetStageAttrValue(this DbSession db, int idStage, string attrName, string value)
      {
         // The attribute is named by a string, not an id, and its value is always sent as text.
         // Passing null removes the value instead of setting it.
         const string MSSQL = "exec dbo.prSetStageAttrValue @p_inIdStage = :idStage:, @p_stAttrName = :attrName:, @p_stValue = :value:";
         const string PGSQL = "exec dt_wf.prSetStageAttrValue(p_inIdStage => :idStage:, p_stAttrName => :attrName:, p_stValue => :value:);";
         var parameters = new QueryParameters
         {
            { "idStage", DbType.Int32, idStage },
            { "attrName", DbType.String, attrName },
            { "value", DbType.String, value }
         };
         db.ExecuteCommand(nameof(WFV_SetStageAttrValue), MSSQL, PGSQL, parameters);
      }

      /// <summary> ids and attrIds (null: all): four big-endian bytes each. </summary>
      public static T WFV_GetStagesAttrValues<T>(this DbSession db, byte[] ids, byte[] attrIds, Func<IDbQuery, T> executor)
      {
         // Both arrays hold four big-endian bytes per id. For example, stages 1 and 258 become the
         // eight bytes 00 00 00 01 00 00 01 02, so the array length must be a multiple of four.
         const string MSSQL = "exec dbo.prGetStagesAttrValues @p_binIds = :ids:, @p_binAttrIds = :attrIds:";
         const string PGSQL = "exec dt_wf.prGetStagesAttrValues(p_binIds => :ids:, p_binAttrIds => :attrIds:, cr => :pCr:);";
         // The arrays go as DbType.Binary. A null attrIds is sent as a database null, which per
         // the summary selects all attributes.
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "attrIds", DbType.Binary, attrIds }
         };
         return executor(db.CreateQuery(nameof(WFV_GetStagesAttrValues), MSSQL, PGSQL, parameters));
      }

      /// <summary> Inserts (no item id) or updates an auto-operation item; returns its id. </summary>
      public static int WFV_InsUpdOpInstance(this DbSession db, int idOperDescr, int isWait, string variables, int idRoute, int? idItem)
      {
         // isWait is an int flag, and variables is one string holding all the item's variables. A
         // null idItem inserts a new auto-operation item on idRoute, while an id updates that
         // item.
         const string MSSQL = "exec dbo.prInsUpdOpInstance @p_inIdOperDescr = :idOperDescr:, @p_inIsWait = :isWait:, @p_stVariables = :variables:, @p_inIdRoute = :idRoute:, @p_inIdItem = :idItem:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_wf.prInsUpdOpInstance(p_inIdOperDescr => :idOperDescr:, p_inIsWait => :isWait:, p_stVariables => :variables:, p_inIdRoute => :idRoute:, p_inIdItem => :idItem:, p_result => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idOperDescr", DbType.Int32, idOperDescr },
            { "isWait", DbType.Int32, isWait },
            { "variables", DbType.String, variables },
            { "idRoute", DbType.Int32, idRoute },
            { "idItem", DbType.Int32, idItem },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The result read from pResult is the item's id, either new or the one given.
         return db.ExecuteCommand(nameof(WFV_InsUpdOpInstance), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> An auto-operation item with its description, or a description alone. </summary>
      public static T WFV_GetInfoAboutOperation<T>(this DbSession db, int? idItem, int? idOperDescr, Func<IDbQuery, T> executor)
      {
         // Give idItem to read an item with its description, or only idOperDescr to read a
         // description alone. Both ids are nullable and sent as given.
         const string MSSQL = "exec dbo.prGetInfoAboutOperation @p_inIdItem = :idItem:, @p_inIdOperDescr = :idOperDescr:";
         const string PGSQL = "exec dt_wf.prGetInfoAboutOperation(p_inIdItem => :idItem:, p_inIdOperDescr => :idOperDescr:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idItem", DbType.Int32, idItem },
            { "idOperDescr", DbType.Int32, idOperDescr }
         };
         return executor(db.CreateQuery(nameof(WFV_GetInfoAboutOperation), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetActiveOperWaitList<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         // The procedure takes no input, so only the PostgreSQL text has a placeholder, the cursor
         // argument.
         const string MSSQL = "exec dbo.prGetActiveOperWaitList";
         const string PGSQL = "exec dt_wf.prGetActiveOperWaitList(cr => :pCr:);";
         // An empty QueryParameters is still passed, since CreateQuery takes a parameter set on
         // every call.
         return executor(db.CreateQuery(nameof(WFV_GetActiveOperWaitList), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> What the stages have attached: their process an object, their process documents, their own documents. </summary>
      public static T WFV_GetStageAttachedObjectKinds<T>(this DbSession db, byte[] ids, Func<IDbQuery<DtoWFV_GetStageAttachedObjectKinds>, T> executor)
      {
         // ids has the same four-byte big-endian layout as in WFV_GetStagesAttrValues, so several
         // stages are checked in one call.
         const string MSSQL = "exec dbo.prGetStageAttachedObjectKinds @p_binIds = :ids:";
         const string PGSQL = "exec dt_wf.prGetStageAttachedObjectKinds(p_binIds => :ids:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids }
         };
         // Unlike the other row-set wrappers, the query is typed with
         // DtoWFV_GetStageAttachedObjectKinds, so the executor reads the rows as that type.
         return executor(db.CreateQuery<DtoWFV_GetStageAttachedObjectKinds>(nameof(WFV_GetStageAttachedObjectKinds), MSSQL, PGSQL, parameters));
      }
   }
}
