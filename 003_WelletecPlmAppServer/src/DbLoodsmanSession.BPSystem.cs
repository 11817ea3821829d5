/*
 * Wraps the stored procedures behind business processes, pairing each SQL Server call with its
 * PostgreSQL equivalent and a named parameter set. Reads that return rows create a query and pass
 * it to the caller's executor, whose result becomes the method's result; only the XML read uses a
 * typed query. Writes run as commands, and the ones that yield a single value declare an output
 * parameter pResult and read it back after the command runs. Lists of ids travel either as one
 * comma-separated string or as byte arrays holding four big-endian bytes per id.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of the business processes (WorkFlow/BPSystem, Database/workflow_bp.sql): their lists, state, lock, documents,
   /// auditors, variables and attributes' values.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> ids: the processes' ids, comma-separated. </summary>
      public static T WFV_GetInfoAboutRoutes<T>(this DbSession db, string ids, bool showWarnings, Func<IDbQuery, T> executor)
      {
         // Here ids is a plain string rather than a packed byte array, so processes 12 and 15 are
         // sent as "12,15".
         const string MSSQL = "exec dbo.prGetInfoAboutRoutes @p_stIds = :ids:, @p_biShowWarnings = :showWarnings:";
         const string PGSQL = "exec dt_wf.prGetInfoAboutRoutes(p_stIds => :ids:, p_biShowWarnings => :showWarnings:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.String, ids },
            { "showWarnings", DbType.Boolean, showWarnings }
         };
         // The query is untyped, so the executor reads the columns itself, and a change to the
         // procedure's result must be matched by the executors passed here.
         return executor(db.CreateQuery(nameof(WFV_GetInfoAboutRoutes), MSSQL, PGSQL, parameters));
      }

      /// <summary> mode 0: the processes the session's user started and that are not completed, 1: those he audits. </summary>
      public static T WFV_GetProcessList<T>(this DbSession db, int mode, bool showWarnings, Func<IDbQuery, T> executor)
      {
         // mode goes through unchanged as an Int32, and showWarnings as a Boolean, the same way as
         // in the other process lists.
         const string MSSQL = "exec dbo.prGetProcessList @p_inMode = :mode:, @p_biShowWarnings = :showWarnings:";
         const string PGSQL = "exec dt_wf.prGetProcessList(p_inMode => :mode:, p_biShowWarnings => :showWarnings:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "mode", DbType.Int32, mode },
            { "showWarnings", DbType.Boolean, showWarnings }
         };
         return executor(db.CreateQuery(nameof(WFV_GetProcessList), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetFinishedRoutes<T>(this DbSession db, int mode, DateTime dateFrom, DateTime dateTo, Func<IDbQuery, T> executor)
      {
         // Both bounds are sent as DateTime2, which keeps the time of day and fractional seconds
         // of dateFrom and dateTo.
         const string MSSQL = "exec dbo.prGetFinishedRoutes @p_inMode = :mode:, @p_dtFrom = :dateFrom:, @p_dtTo = :dateTo:";
         const string PGSQL = "exec dt_wf.prGetFinishedRoutes(p_inMode => :mode:, p_dtFrom => :dateFrom:, p_dtTo => :dateTo:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "mode", DbType.Int32, mode },
            { "dateFrom", DbType.DateTime2, dateFrom },
            { "dateTo", DbType.DateTime2, dateTo }
         };
         return executor(db.CreateQuery(nameof(WFV_GetFinishedRoutes), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetActiveBP<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         // An empty parameter set is passed because neither text has an input placeholder. The
         // PostgreSQL text still names its result cursor.
         const string MSSQL = "exec dbo.prGetActiveBP";
         const string PGSQL = "exec dt_wf.prGetActiveBP(cr => :pCr:);";
         var parameters = new QueryParameters();
         return executor(db.CreateQuery(nameof(WFV_GetActiveBP), MSSQL, PGSQL, parameters));
      }

      /// <summary> states: four big-endian bytes each (ConvertEx.ToBigEndian). </summary>
      public static T WFV_FindBProcesses<T>(this DbSession db, string name, byte[] states, int creatorId, DateTime dateStart, DateTime dateEnd, Func<IDbQuery, T> executor)
      {
         // Every filter is sent on every call. A states array for two states is eight bytes, four
         // big-endian bytes per state.
         const string MSSQL = "exec dbo.prFindBProcesses @p_stName = :name:, @p_binStates = :states:, @p_inCreatorId = :creatorId:, @p_dtStart = :dateStart:, @p_dtEnd = :dateEnd:";
         const string PGSQL = "exec dt_wf.prFindBProcesses(p_stName => :name:, p_binStates => :states:, p_inCreatorId => :creatorId:, p_dtStart => :dateStart:, p_dtEnd => :dateEnd:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "name", DbType.String, name },
            { "states", DbType.Binary, states },
            { "creatorId", DbType.Int32, creatorId },
            { "dateStart", DbType.DateTime2, dateStart },
            { "dateEnd", DbType.DateTime2, dateEnd }
         };
         return executor(db.CreateQuery(nameof(WFV_FindBProcesses), MSSQL, PGSQL, parameters));
      }

      public static T WFV_CheckCorrectnessProcess<T>(this DbSession db, int idRoute, Func<IDbQuery, T> executor)
      {
         // idRoute is the process id, the same key that every per-process wrapper in this class
         // passes under that name.
         const string MSSQL = "exec dbo.prCheckCorrectnessProcess @p_inIdRoute = :idRoute:";
         const string PGSQL = "exec dt_wf.prCheckCorrectnessProcess(p_inIdRoute => :idRoute:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute }
         };
         return executor(db.CreateQuery(nameof(WFV_CheckCorrectnessProcess), MSSQL, PGSQL, parameters));
      }

      public static int WFV_CreateNewProcess(this DbSession db, string baseName, int idPdm, string name, int idBaseRoute)
      {
         // The new process's id comes back in @p_inIdRoute. SQL Server binds it to pResult with
         // the out keyword, and PostgreSQL binds it as a plain named argument.
         const string MSSQL = "exec dbo.prCreateNewProcess @p_stBaseName = :baseName:, @p_inIdPdm = :idPdm:, @p_stName = :name:, @p_inIdBaseRoute = :idBaseRoute:, @p_inIdRoute = :pResult: out";
         const string PGSQL = "exec dt_wf.prCreateNewProcess(p_stBaseName => :baseName:, p_inIdPdm => :idPdm:, p_stName => :name:, p_inIdBaseRoute => :idBaseRoute:, p_inIdRoute => :pResult:);";
         var parameters = new QueryParameters
         {
            { "baseName", DbType.String, baseName },
            { "idPdm", DbType.Int32, idPdm },
            { "name", DbType.String, name },
            { "idBaseRoute", DbType.Int32, idBaseRoute },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // GetOutputParameter reads pResult after the command runs, so its key must match both the
         // placeholder and the Output declaration above.
         return db.ExecuteCommand(nameof(WFV_CreateNewProcess), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static void WFV_DropAndLoadBProc(this DbSession db, int idTBP, int idBP)
      {
         // idTBP and idBP are both Int32 and go to separate procedure parameters, so swapping them
         // would not be caught by any type check.
         const string MSSQL = "exec dbo.prDropAndLoadBProc @p_inIdTBP = :idTBP:, @p_inIdBP = :idBP:";
         const string PGSQL = "exec dt_wf.prDropAndLoadBProc(p_inIdTBP => :idTBP:, p_inIdBP => :idBP:);";
         var parameters = new QueryParameters
         {
            { "idTBP", DbType.Int32, idTBP },
            { "idBP", DbType.Int32, idBP }
         };
         db.ExecuteCommand(nameof(WFV_DropAndLoadBProc), MSSQL, PGSQL, parameters);
      }

      /// <summary> field: 'name', 'owner', 'pdm', 'task', 'xml' or 'result'. </summary>
      public static void WFV_SetBPField(this DbSession db, int idRoute, string field, string value)
      {
         // The value is always sent as a string whatever the field holds, so the caller converts
         // ids or XML to text before calling.
         const string MSSQL = "exec dbo.prSetBPField @p_inIdRoute = :idRoute:, @p_stField = :field:, @p_stValue = :value:";
         const string PGSQL = "exec dt_wf.prSetBPField(p_inIdRoute => :idRoute:, p_stField => :field:, p_stValue => :value:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "field", DbType.String, field },
            { "value", DbType.String, value }
         };
         db.ExecuteCommand(nameof(WFV_SetBPField), MSSQL, PGSQL, parameters);
      }

      public static void WFV_DeleteProcess(this DbSession db, int idRoute)
      {
         // Only the process id is passed; prDeleteProcess decides what is removed along with the
         // process.
         const string MSSQL = "exec dbo.prDeleteProcess @p_inIdRoute = :idRoute:";
         const string PGSQL = "exec dt_wf.prDeleteProcess(p_inIdRoute => :idRoute:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute }
         };
         db.ExecuteCommand(nameof(WFV_DeleteProcess), MSSQL, PGSQL, parameters);
      }

      public static void WFV_SetStateOfProcess(this DbSession db, int idRoute, int state)
      {
         // state goes into @p_inState, the same parameter that WFV_GetStateOfProcess binds as an
         // output to read the state back. No range check is made here.
         const string MSSQL = "exec dbo.prSetStateOfProcess @p_inIdRoute = :idRoute:, @p_inState = :state:";
         const string PGSQL = "exec dt_wf.prSetStateOfProcess(p_inIdRoute => :idRoute:, p_inState => :state:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "state", DbType.Int32, state }
         };
         db.ExecuteCommand(nameof(WFV_SetStateOfProcess), MSSQL, PGSQL, parameters);
      }

      public static int WFV_GetStateOfProcess(this DbSession db, int idRoute)
      {
         // Here @p_inState is the output: pResult is bound to it, and the value is read as an int
         // after the command runs.
         const string MSSQL = "exec dbo.prGetStateOfProcess @p_inIdRoute = :idRoute:, @p_inState = :pResult: out";
         const string PGSQL = "exec dt_wf.prGetStateOfProcess(p_inIdRoute => :idRoute:, p_inState => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(WFV_GetStateOfProcess), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static void WFV_LockBProcess(this DbSession db, int idRoute, int isLocked)
      {
         // isLocked is an int rather than a Boolean and is passed as given.
         const string MSSQL = "exec dbo.prLockBProcess @p_inIdRoute = :idRoute:, @p_inIsLocked = :isLocked:";
         const string PGSQL = "exec dt_wf.prLockBProcess(p_inIdRoute => :idRoute:, p_inIsLocked => :isLocked:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "isLocked", DbType.Int32, isLocked }
         };
         db.ExecuteCommand(nameof(WFV_LockBProcess), MSSQL, PGSQL, parameters);
      }

      public static T WFV_GetBPIsLocked<T>(this DbSession db, int idRoute, Func<IDbQuery, T> executor)
      {
         // Unlike the state, the lock flag comes back as rows through the executor rather than as
         // an output parameter.
         const string MSSQL = "exec dbo.prGetBPIsLocked @p_inIdRoute = :idRoute:";
         const string PGSQL = "exec dt_wf.prGetBPIsLocked(p_inIdRoute => :idRoute:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute }
         };
         return executor(db.CreateQuery(nameof(WFV_GetBPIsLocked), MSSQL, PGSQL, parameters));
      }

      public static void WFV_SetAuditor(this DbSession db, int idRoute, int idUser, bool add)
      {
         // add is sent as a Boolean; prSetAuditor decides what false does with the user.
         const string MSSQL = "exec dbo.prSetAuditor @p_inIdRoute = :idRoute:, @p_inIdUser = :idUser:, @p_biAdd = :add:";
         const string PGSQL = "exec dt_wf.prSetAuditor(p_inIdRoute => :idRoute:, p_inIdUser => :idUser:, p_biAdd => :add:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "idUser", DbType.Int32, idUser },
            { "add", DbType.Boolean, add }
         };
         db.ExecuteCommand(nameof(WFV_SetAuditor), MSSQL, PGSQL, parameters);
      }

      /// <summary> docs: pairs of a version id and its folder (link) id, four big-endian bytes each. </summary>
      public static T WFV_AddBPDocuments<T>(this DbSession db, int idRoute, byte[] docs, Func<IDbQuery, T> executor)
      {
         // Each document takes eight bytes. Version 7 in folder 3 followed by version 9 in folder
         // 3 gives 00 00 00 07 00 00 00 03 00 00 00 09 00 00 00 03, sixteen bytes.
         const string MSSQL = "exec dbo.prAddBPDocuments @p_inIdRoute = :idRoute:, @p_binDocs = :docs:";
         const string PGSQL = "exec dt_wf.prAddBPDocuments(p_inIdRoute => :idRoute:, p_binDocs => :docs:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "docs", DbType.Binary, docs }
         };
         // Adding documents returns rows, so this goes through CreateQuery and the executor rather
         // than ExecuteCommand.
         return executor(db.CreateQuery(nameof(WFV_AddBPDocuments), MSSQL, PGSQL, parameters));
      }

      public static void WFV_DelBPDocument(this DbSession db, int idRoute, int idDoc)
      {
         // Removal takes one document id per call, while WFV_AddBPDocuments adds a batch.
         const string MSSQL = "exec dbo.prDelBPDocument @p_inIdRoute = :idRoute:, @p_inIdDoc = :idDoc:";
         const string PGSQL = "exec dt_wf.prDelBPDocument(p_inIdRoute => :idRoute:, p_inIdDoc => :idDoc:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "idDoc", DbType.Int32, idDoc }
         };
         db.ExecuteCommand(nameof(WFV_DelBPDocument), MSSQL, PGSQL, parameters);
      }

      /// <summary> ids: the processes, four big-endian bytes each; idStage > 0 limits the stages' objects to that stage. </summary>
      public static T WFV_GetBPAttachedObjects<T>(this DbSession db, byte[] ids, int idStage, Func<IDbQuery, T> executor)
      {
         // One call covers several processes: three processes send a twelve-byte ids array.
         const string MSSQL = "exec dbo.prGetBPAttachedObjects @p_binIds = :ids:, @p_inIdStage = :idStage:";
         const string PGSQL = "exec dt_wf.prGetBPAttachedObjects(p_binIds => :ids:, p_inIdStage => :idStage:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "idStage", DbType.Int32, idStage }
         };
         return executor(db.CreateQuery(nameof(WFV_GetBPAttachedObjects), MSSQL, PGSQL, parameters));
      }

      public static int WFV_GetInvisibleAttachedObjToProcess(this DbSession db, int idRoute)
      {
         // The count comes back through @p_inCount, bound to pResult and read as an int.
         const string MSSQL = "exec dbo.prGetInvisibleAttachedObjToProcess @p_inIdRoute = :idRoute:, @p_inCount = :pResult: out";
         const string PGSQL = "exec dt_wf.prGetInvisibleAttachedObjToProcess(p_inIdRoute => :idRoute:, p_inCount => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(WFV_GetInvisibleAttachedObjToProcess), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static void WFV_SetVariable(this DbSession db, int idRoute, string name, string value, bool readOnly)
      {
         const string MSSQL = "exec dbo.prSetVariable @p_inIdRoute = :idRoute:, @p_stName = :name:, @p_stValue = :value:, @p_biReadOnly = :readOnly:";
         // The value is always a string, and readOnly goes beside it as a Boolean.
         const string PGSQL = "exec dt_wf.prSetVariable(p_inIdRoute => :idRoute:, p_stName => :name:, p_stValue => :value:, p_biReadOnly => :readOnly:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "name", DbType.String, name },
            { "value", DbType.String, value },
            { "readOnly", DbType.Boolean, readOnly }
         };
         db.ExecuteCommand(nameof(WFV_SetVariable), MSSQL, PGSQL, parameters);
      }

      public static T WFV_GetBPVariables<T>(this DbSession db, byte[] ids, Func<IDbQuery, T> executor)
      {
         // ids is packed four bytes per process, so the variables of several processes come back
         // in one call.
         const string MSSQL = "exec dbo.prGetBPVariables @p_binIds = :ids:";
         const string PGSQL = "exec dt_wf.prGetBPVariables(p_binIds => :ids:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids }
         };
         return executor(db.CreateQuery(nameof(WFV_GetBPVariables), MSSQL, PGSQL, parameters));
      }

      public static void WFV_SetBPBlobVariable(this DbSession db, int idRoute, byte[] value)
      {
         const string MSSQL = "exec dbo.prSetBPBlobVariable @p_inIdRoute = :idRoute:, @p_binValue = :value:";
         // The value goes as Binary, so the bytes reach the procedure without any string
         // conversion. WFV_GetBPBlobVariable reads them back with the same idRoute.
         const string PGSQL = "exec dt_wf.prSetBPBlobVariable(p_inIdRoute => :idRoute:, p_binValue => :value:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "value", DbType.Binary, value }
         };
         db.ExecuteCommand(nameof(WFV_SetBPBlobVariable), MSSQL, PGSQL, parameters);
      }

      public static T WFV_GetBPBlobVariable<T>(this DbSession db, int idRoute, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBPBlobVariable @p_inIdRoute = :idRoute:";
         const string PGSQL = "exec dt_wf.prGetBPBlobVariable(p_inIdRoute => :idRoute:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute }
         };
         // The blob is returned as rows through the executor rather than as an output parameter.
         return executor(db.CreateQuery(nameof(WFV_GetBPBlobVariable), MSSQL, PGSQL, parameters));
      }

      /// <summary> A null value removes the attribute's value. </summary>
      public static void WFV_SetBProcAttrValue(this DbSession db, int idRoute, string attrName, string value, int checkAccess)
      {
         // checkAccess is an int passed through unchanged to the procedure.
         const string MSSQL = "exec dbo.prSetBProcAttrValue @p_inIdRoute = :idRoute:, @p_stAttrName = :attrName:, @p_stValue = :value:, @p_inCheckAccess = :checkAccess:";
         const string PGSQL = "exec dt_wf.prSetBProcAttrValue(p_inIdRoute => :idRoute:, p_stAttrName => :attrName:, p_stValue => :value:, p_inCheckAccess => :checkAccess:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "attrName", DbType.String, attrName },
            { "value", DbType.String, value },
            { "checkAccess", DbType.Int32, checkAccess }
         };
         db.ExecuteCommand(nameof(WFV_SetBProcAttrValue), MSSQL, PGSQL, parameters);
      }

      /// <summary> ids, attrIds: four big-endian bytes each; no attrIds: all attributes. </summary>
      public static T WFV_GetBProcsAttrValues<T>(this DbSession db, byte[] ids, byte[] attrIds, Func<IDbQuery, T> executor)
      {
         // Two processes and one attribute give an eight-byte ids array and a four-byte attrIds
         // array.
         const string MSSQL = "exec dbo.prGetBProcsAttrValues @p_binIds = :ids:, @p_binAttrIds = :attrIds:";
         const string PGSQL = "exec dt_wf.prGetBProcsAttrValues(p_binIds => :ids:, p_binAttrIds => :attrIds:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "attrIds", DbType.Binary, attrIds }
         };
         return executor(db.CreateQuery(nameof(WFV_GetBProcsAttrValues), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetXMLOfBP<T>(this DbSession db, int idRoute, Func<IDbQuery<DtoWFV_GetXMLOfBP>, T> executor)
      {
         // The only typed query in this class: rows map to DtoWFV_GetXMLOfBP instead of being read
         // through the untyped IDbQuery that the other reads use.
         const string MSSQL = "exec dbo.prGetXMLOfBP @p_inIdRoute = :idRoute:";
         const string PGSQL = "exec dt_wf.prGetXMLOfBP(p_inIdRoute => :idRoute:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute }
         };
         return executor(db.CreateQuery<DtoWFV_GetXMLOfBP>(nameof(WFV_GetXMLOfBP), MSSQL, PGSQL, parameters));
      }

      /// <summary> The working processes whose main object is idPdm or that have it attached; baseName (when given) their database. </summary>
      public static T WFV_GetProcessListByObject<T>(this DbSession db, int idPdm, string baseName, bool showWarnings, Func<IDbQuery, T> executor)
      {
         // baseName is passed as given beside the Int32 idPdm, and showWarnings goes as a Boolean
         // like in the other process lists.
         const string MSSQL = "exec dbo.prGetProcessListByObject @p_inIdPdm = :idPdm:, @p_stBaseName = :baseName:, @p_biShowWarnings = :showWarnings:";
         const string PGSQL = "exec dt_wf.prGetProcessListByObject(p_inIdPdm => :idPdm:, p_stBaseName => :baseName:, p_biShowWarnings => :showWarnings:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "idPdm", DbType.Int32, idPdm },
            { "baseName", DbType.String, baseName },
            { "showWarnings", DbType.Boolean, showWarnings }
         };
         return executor(db.CreateQuery(nameof(WFV_GetProcessListByObject), MSSQL, PGSQL, parameters));
      }

      /// <summary> How many ancestors (parent processes up the chain) the process has. </summary>
      public static int WFV_GetParentCount(this DbSession db, int idRoute)
      {
         // The count comes back through @p_inCount, bound to pResult and read as an int after the
         // command runs.
         const string MSSQL = "exec dbo.prGetParentCount @p_inIdRoute = :idRoute:, @p_inCount = :pResult: out";
         const string PGSQL = "exec dt_wf.prGetParentCount(p_inIdRoute => :idRoute:, p_inCount => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(WFV_GetParentCount), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> The value of a variable of the process's ancestor level (0: the process); null when there is none. </summary>
      public static string WFV_GetVariable(this DbSession db, int idRoute, int level, string name)
      {
         // The value comes back through the string output @p_stValue, bound to pResult and read
         // with GetOutputParameter<string>.
         const string MSSQL = "exec dbo.prGetVariable @p_inIdRoute = :idRoute:, @p_inLevel = :level:, @p_stName = :name:, @p_stValue = :pResult: out";
         const string PGSQL = "exec dt_wf.prGetVariable(p_inIdRoute => :idRoute:, p_inLevel => :level:, p_stName => :name:, p_stValue => :pResult:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "level", DbType.Int32, level },
            { "name", DbType.String, name },
            { "pResult", ParameterDirection.Output, DbType.String }
         };
         return db.ExecuteCommand(nameof(WFV_GetVariable), MSSQL, PGSQL, parameters).GetOutputParameter<string>("pResult");
      }

      public static void WFV_SetParentVar(this DbSession db, int idRoute, int level, string name, string value)
      {
         // Uses the same level and name arguments as WFV_GetVariable, so a value written at a
         // level can be read back from that level by name.
         const string MSSQL = "exec dbo.prSetParentVar @p_inIdRoute = :idRoute:, @p_inLevel = :level:, @p_stName = :name:, @p_stValue = :value:";
         const string PGSQL = "exec dt_wf.prSetParentVar(p_inIdRoute => :idRoute:, p_inLevel => :level:, p_stName => :name:, p_stValue => :value:);";
         var parameters = new QueryParameters
         {
            { "idRoute", DbType.Int32, idRoute },
            { "level", DbType.Int32, level },
            { "name", DbType.String, name },
            { "value", DbType.String, value }
         };
         db.ExecuteCommand(nameof(WFV_SetParentVar), MSSQL, PGSQL, parameters);
      }
   }
}
