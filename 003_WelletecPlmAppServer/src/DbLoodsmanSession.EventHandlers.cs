/*
 * Maps three event-handler operations onto stored procedures. Adding a handler returns its new id
 * through an output parameter, deleting takes that id, and listing passes a query it has not run
 * to a caller-supplied executor. Each method carries a SQL Server text and a PostgreSQL text that
 * use the same :name: placeholders, and hands both to DbSession with the method name as label.
 */
using System;
using System.Data;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer
{
   /// <summary>
   /// The event handlers of processes and stages (WorkFlow/EventHandlerSystem, Database/workflowhandlers.sql).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> A handler of the process routeId (stageId null) or of the stage stageId; the new handler's id. </summary>
      public static int WFV_AddEventHandler(this DbSession db, int? routeId, int? stageId, int operDescrId, int eventCode, int eventType)
      {
         // Each :name: placeholder matches the parameters entry with that key. With routeId 5 and
         // stageId null, :route: carries 5 and :stage: carries null.
         const string MSSQL = "exec dbo.prAddEventHandler @p_inIdRoute = :route:, @p_inIdStage = :stage:, @p_inIdOpDescr = :descr:, @p_inEventCode = :code:, @p_inEventType = :type:, @p_inIdOper = :pResult: out";
         const string PGSQL = "exec dt_wf.prAddEventHandler(p_inIdRoute => :route:, p_inIdStage => :stage:, p_inIdOpDescr => :descr:, p_inEventCode => :code:, p_inEventType => :type:, p_inIdOper => :pResult:);";
         var parameters = new QueryParameters
         {
            { "route", DbType.Int32, routeId },
            { "stage", DbType.Int32, stageId },
            { "descr", DbType.Int32, operDescrId },
            { "code", DbType.Int32, eventCode },
            { "type", DbType.Int32, eventType },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The Output entry and GetOutputParameter share the key pResult, and the value is read as
         // int to match DbType.Int32.
         return db.ExecuteCommand(nameof(WFV_AddEventHandler), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Removes a handler by the id that WFV_AddEventHandler returns; nothing is read back.
      /// </summary>
      public static void WFV_DeleteEventHandler(this DbSession db, int operId)
      {
         const string MSSQL = "exec dbo.prDeleteEventHandler @p_inIdOper = :oper:";
         const string PGSQL = "exec dt_wf.prDeleteEventHandler(p_inIdOper => :oper:);";
         db.ExecuteCommand(nameof(WFV_DeleteEventHandler), MSSQL, PGSQL, new QueryParameters { { "oper", DbType.Int32, operId } });
      }

      /// <summary> The handlers of the process routeId (stageId null) or of the stage stageId. </summary>
      public static T WFV_GetEventHandlerList<T>(this DbSession db, int? routeId, int? stageId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetEventHandlerList @p_inIdRoute = :route:, @p_inIdStage = :stage:";
         // Only the PostgreSQL call has a cr argument. It is filled from :pCr:, which has no entry
         // in parameters.
         const string PGSQL = "exec dt_wf.prGetEventHandlerList(p_inIdRoute => :route:, p_inIdStage => :stage:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "route", DbType.Int32, routeId },
            { "stage", DbType.Int32, stageId }
         };
         // The query is built here but not run. The executor decides how its rows are read, and
         // its result is returned unchanged.
         return executor(db.CreateQuery(nameof(WFV_GetEventHandlerList), MSSQL, PGSQL, parameters));
      }
   }
}
