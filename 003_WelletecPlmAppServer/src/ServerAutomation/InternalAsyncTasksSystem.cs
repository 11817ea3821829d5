using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ServerAutomation;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.ServerAutomation
{
   /// <summary>
   /// The async tasks (server reports, background conversions) of the client session's database: the lists of the
   /// contract, and the gateway through which the session's task repository starts, moves on, cancels and reads them
   /// (a task it starts is the session user's). The callback of the script service, which comes without a session,
   /// goes through DatabaseAsyncTaskGateway instead.
   /// </summary>
   internal class InternalAsyncTasksSystem : ServiceComponentBase, IInternalAsyncTasksContract, IAsyncTaskGateway
   {
      private const short SERVER_REPORT = 1;
      private const short BACKGROUND_CONVERSION = 2;

      public InternalAsyncTasksSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      public TableResult AsyncTasks_GetServerReportAsyncTasks( long taskId, int taskState, string externalServiceId, bool forAllUsers ) =>
         DbLoodsmanSession.AT_GetServerReportAsyncTasks( db, taskId, taskState, externalServiceId, forAllUsers, MethodResult );

      public TableResult AsyncTasks_GetBackgroundConversionAsyncTasks( long taskId, int taskState, string externalServiceId,
         DateTime? startDateTime, DateTime? finishDateTime, bool forAllUsers ) =>
         DbLoodsmanSession.AT_GetBackgroundConversionAsyncTasks( db, taskId, taskState, externalServiceId, startDateTime, finishDateTime, forAllUsers, MethodResult );

      /// <summary> A task is found by its id, state or batch among those of every user, as the callback's gateway finds it. </summary>
      public IReadOnlyList<AsyncTaskServerReportDao> GetServerReportAsyncTasks( long? id, int? stateId, string externalServiceId ) =>
         AsyncTasks_GetServerReportAsyncTasks( id ?? -1, stateId ?? -1, externalServiceId, true ).ReadToEnumerable<AsyncTaskServerReportDao>().ToList();

      public IReadOnlyList<AsyncTaskBackgroundConversionDao> GetBackgroundConversionAsyncTasks( long? id, int? stateId, string externalServiceId ) =>
         AsyncTasks_GetBackgroundConversionAsyncTasks( id ?? -1, stateId ?? -1, externalServiceId, null, null, true )
            .ReadToEnumerable<AsyncTaskBackgroundConversionDao>().ToList();

      public long CreateServerReportAsyncTask( string displayName, int serverReportId, int serverReportExportFormatId, DateTime startDateTime ) =>
         DbLoodsmanSession.AT_CreateAsyncTask( db, SERVER_REPORT, displayName, serverReportId, (short)serverReportExportFormatId, startDateTime );

      public long CreateBackgroundConversionAsyncTask( string displayInfo, DateTime startDateTime ) =>
         DbLoodsmanSession.AT_CreateAsyncTask( db, BACKGROUND_CONVERSION, displayInfo, null, null, startDateTime );

      public void MarkAsyncTaskAsProcessing( long id, string scriptBatchGuid, int externalServiceTypeId, DateTime modifiedDateTime ) =>
         DbLoodsmanSession.AT_MarkAsyncTaskAsProcessing( db, id, scriptBatchGuid, externalServiceTypeId, modifiedDateTime );

      public void MarkAsyncTaskAsFinalizing( long id, string scriptResult, DateTime modifiedDateTime ) =>
         DbLoodsmanSession.AT_MarkAsyncTaskAsFinalizing( db, id, scriptResult, modifiedDateTime );

      public void SaveServerReportAsyncTaskResult( long id, byte[] content, string contentFileName, DateTime finishDateTime ) =>
         DbLoodsmanSession.AT_SaveServerReportAsyncTaskResult( db, id, content, content.LongLength, contentFileName, finishDateTime );

      public void FinishBackgroundConversionAsyncTask( long id, DateTime finishDateTime ) =>
         DbLoodsmanSession.AT_FinishBackgroundConversionAsyncTask( db, id, finishDateTime );

      public void MarkAsyncTaskAsFailed( long id, string errorCode, string errorMessage, DateTime finishDateTime ) =>
         DbLoodsmanSession.AT_MarkAsyncTaskAsFailed( db, id, errorCode, errorMessage, finishDateTime );

      public void MarkAsyncTaskAsCancelled( long id, DateTime finishDateTime ) =>
         DbLoodsmanSession.AT_MarkAsyncTaskAsCancelled( db, id, finishDateTime );

      public void DeleteAsyncTask( long id ) =>
         DbLoodsmanSession.AT_DeleteAsyncTask( db, id );

      /// <summary> The stored file of a server report task; null when the task has none. </summary>
      public byte[] GetServerReportAsyncTaskResult( long id ) =>
         DbLoodsmanSession.AT_GetServerReportAsyncTaskResult( db, id, q => q.ExecuteList() ).FirstOrDefault()?._REPORT_FILE_CONTENT;
   }
}
