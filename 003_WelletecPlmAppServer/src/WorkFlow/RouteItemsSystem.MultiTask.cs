/*
 * Multi-task stages are inserted and updated through the single WFV_InsUpdMultiTask call, which
 * tells the two cases apart by whether a stage id or a process id is given. Workers are added,
 * pointed at a user, post or group, and given a sign role and a decision; the database then
 * computes the quorum outcome from those decisions. Every public way of adding a worker ends in
 * AddMultiTaskWorkerEx2, which inserts first and then notifies through _deliveryService. The
 * private senders map state changes, assignments and rollbacks to notify codes.
 */
using System.Data;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Notification;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Мультизадания: их исполнители, решения исполнителей и итоговое решение по кворуму. </summary>
   internal partial class RouteItemsSystem
   {
      /// <summary>
      /// Passes a null stage id together with the process id, so the database inserts a new
      /// multi-task into process bpId; the returned int is the new stage's id.
      /// </summary>
      public int CreateMultiTask( int bpId, string task, object timeLimit, object planEnd, int control, int isActive, object timeConstraint, int checkBPStart,
         int quorum, int quorumUnit, bool rejectImmediate, int appointerWorkers ) =>
         DbLoodsmanSession.WFV_InsUpdMultiTask( db, null, bpId, task, timeLimit.CheckNullableIntParameter( nameof( timeLimit ) ),
            planEnd.CheckNullableDateParameter( nameof( planEnd ) ), control, isActive, timeConstraint.CheckNullableIntParameter( nameof( timeConstraint ) ),
            checkBPStart, quorum, quorumUnit, rejectImmediate, appointerWorkers );

      /// <summary>
      /// The reverse of CreateMultiTask: the stage id is set and the process id is null, so the
      /// existing stage is updated in place instead of a new one being created.
      /// </summary>
      public void UpdateMultiTask( int stageId, string task, object timeLimit, object planEnd, int control, int isActive, object timeConstraint, int checkBPStart,
         int quorum, int quorumUnit, bool rejectImmediate, int appointerWorkers, bool checkAccess ) =>
         DbLoodsmanSession.WFV_InsUpdMultiTask( db, stageId, null, task, timeLimit.CheckNullableIntParameter( nameof( timeLimit ) ),
            planEnd.CheckNullableDateParameter( nameof( planEnd ) ), control, isActive, timeConstraint.CheckNullableIntParameter( nameof( timeConstraint ) ),
            checkBPStart, quorum, quorumUnit, rejectImmediate, appointerWorkers );

      public TableResult GetInfoAboutMultiTask( int stageId ) => DbLoodsmanSession.WFV_GetInfoAboutMultiTask( db, stageId, MethodResult );

      /// <summary>
      /// Both worker queries share one call: a stage id with a null worker id lists every worker of
      /// the stage, and GetInfoAboutMultiTaskWorker does the reverse to read one worker.
      /// </summary>
      public TableResult GetMultiTaskWorkers( int stageId ) => DbLoodsmanSession.WFV_GetMultiTaskWorkers( db, stageId, null, MethodResult );

      public TableResult GetInfoAboutMultiTaskWorker( int workerId ) => DbLoodsmanSession.WFV_GetMultiTaskWorkers( db, null, workerId, MethodResult );

      /// <summary>
      /// All three Add overloads funnel into AddMultiTaskWorkerEx2, so each of them raises the
      /// executors-list notification; this one uses true for both checks and no group.
      /// </summary>
      public int AddMultiTaskWorker( int stageId, object userId, object positionId, object signRoleId ) =>
         AddMultiTaskWorkerEx2( stageId, userId, positionId, signRoleId, true, true, null );

      public int AddMultiTaskWorkerEx( int stageId, object userId, object positionId, object signRoleId, bool checkAppointerWorkers, bool checkSignRole ) =>
         AddMultiTaskWorkerEx2( stageId, userId, positionId, signRoleId, checkAppointerWorkers, checkSignRole, null );

      /// <summary>
      /// Исполнитель мультизадания: пользователь, должность или группа пользователей; оповещает об изменении списка
      /// исполнителей. Возвращает id исполнителя.
      /// </summary>
      public int AddMultiTaskWorkerEx2( int stageId, object userId, object positionId, object signRoleId, bool checkAppointerWorkers, bool checkSignRole, object groupId )
      {
         // The insert runs first, so if it throws, no process lookup or notification happens.
         var id = AddMultiTaskWorkerInternal( stageId, userId, positionId, signRoleId, checkAppointerWorkers, checkSignRole, groupId );
         // The process id comes from the first row of the multi-task info; First throws when that
         // query returns no row, and by then the worker has already been inserted.
         var routeId = DbLoodsmanSession.WFV_GetInfoAboutMultiTask( db, stageId, Result.Table ).AsEnumerable().Select( r => r.Field<int>( "_ID_ROUTE" ) ).First();
         // The settings carry the process, the stage, IsMultiTask and the Add kind of change.
         _deliveryService.SendWfNotifies( db, WFNotifyCode.MultiTaskExecutorsListChanged, new WFNotifyGeneratorSettings
         {
            RouteId = routeId, StageId = stageId, IsMultiTask = true, MultiTaskExecutorsListChanged = MultiTaskExecutorsListChanged.Add
         } );
         return id;
      }

      /// <summary>
      /// Each of the user, post, sign-role and group ids is converted to a nullable int, so any of
      /// them may be absent.
      /// </summary>
      private int AddMultiTaskWorkerInternal( int stageId, object userId, object positionId, object signRoleId, bool checkAppointerWorkers, bool checkSignRole, object groupId ) =>
         DbLoodsmanSession.WFV_AddMultiTaskWorker( db, stageId, userId.CheckNullableIntParameter( nameof( userId ) ),
            positionId.CheckNullableIntParameter( nameof( positionId ) ), signRoleId.CheckNullableIntParameter( nameof( signRoleId ) ),
            groupId.CheckNullableIntParameter( nameof( groupId ) ) );

      /// <summary>
      /// Unlike adding, deleting a worker here sends no notification and runs no navigation;
      /// UpdateMultitaskProperties follows deletions with NavigateIfNeeded.
      /// </summary>
      public void DelMultiTaskWorker( int workerId ) => DbLoodsmanSession.WFV_DelMultiTaskWorker( db, workerId );

      public void SetMultiTaskWorkerUserPosition( int workerId, object userId, object positionId ) =>
         SetMultiTaskWorkerUserPositionGroup( workerId, userId, positionId, null );

      public void SetMultiTaskWorkerUserPositionGroup( int workerId, object userId, object positionId, object groupId ) =>
         DbLoodsmanSession.WFV_SetMultiTaskWorkerExecutor( db, workerId, userId.CheckNullableIntParameter( nameof( userId ) ),
            positionId.CheckNullableIntParameter( nameof( positionId ) ), groupId.CheckNullableIntParameter( nameof( groupId ) ) );

      public void SetMultiTaskWorkerSignRole( int workerId, object signRoleId ) =>
         DbLoodsmanSession.WFV_SetMultiTaskWorkerSignRole( db, workerId, signRoleId.CheckNullableIntParameter( nameof( signRoleId ) ) );

      /// <summary> Решение исполнителя (MultiTaskDecisions: 0 нет, 1 согласовано, 2 на доработку) и его резолюция. </summary>
      public void SetMultiTaskWorkerDecision( int workerId, int decision, string resolution ) =>
         DbLoodsmanSession.WFV_SetMultiTaskWorkerDecision( db, workerId, decision, resolution );

      /// <summary>
      /// Итог по решениям исполнителей: 2, когда хватает одного отказа и он есть или нужного числа согласий (кворум:
      /// число, или процент исполнителей; 0 — все) уже не набрать; 1, когда оно набрано; иначе 0.
      /// </summary>
      public int GetMultiTaskDecisionResult( int stageId ) => DbLoodsmanSession.WFV_GetMultiTaskDecisionResult( db, stageId );

      /// <summary> Исполнители мультизадания из секции исполнителей; после удаления исполнителя решение может сложиться. </summary>
      public void UpdateMultitaskProperties( int inIdMultitask, global::AppServer.Contracts.DTO.Workflow.UpdateRouteMultitaskDto properties )
      {
         // A null DTO or a null executors section leaves the multi-task untouched.
         if ( properties?.ExecutorsSection is not { } section )
            return;
         // Executors are updated before navigation, so any re-check of the decision sees the list
         // without the removed workers.
         UpdateExecutors( inIdMultitask, section );
         // The == true comparison treats a null deletion list the same as an empty one, and
         // neither leads to navigation.
         if ( section.DeleteExecutorsIds?.Any() == true )
            NavigateIfNeeded( inIdMultitask, false, null, true );
      }

      /// <summary>
      /// Only StageStates.Rejected maps to MultiTaskRefuse; every other state is reported as
      /// MultiTaskDone, and a null message goes out as an empty comment.
      /// </summary>
      private void SendMessageWhenMultitaskStateChanged( int routeId, int multitaskId, string message, StageStates state ) =>
         _deliveryService.SendWfNotifies( db, state == StageStates.Rejected ? WFNotifyCode.MultiTaskRefuse : WFNotifyCode.MultiTaskDone,
            new WFNotifyGeneratorSettings { RouteId = routeId, StageId = multitaskId, Comment = message ?? "", IsMultiTask = true } );

      /// <summary> Оповещение исполнителей следующего элемента о его назначении. </summary>
      private void SendMessageNextStageExecutor( int routeId, int itemId )
      {
         // The item counts as a multi-task when any info row has the MultiTask item type; an item
         // that returns no rows is treated as an ordinary task.
         var isMultiTask = DbLoodsmanSession.WFV_GetInfoAboutItem( db, itemId, Result.Table ).AsEnumerable()
            .Any( r => r.Field<int>( "_ITEM_TYPE" ) == (int)RouteItemTypes.MultiTask );
         // The notify code and the IsMultiTask flag follow the same check, e.g. a multi-task item
         // sends MultiTaskComeToExecutor with IsMultiTask true.
         _deliveryService.SendWfNotifies( db, isMultiTask ? WFNotifyCode.MultiTaskComeToExecutor : WFNotifyCode.TaskComeToExecutor,
            new WFNotifyGeneratorSettings { RouteId = routeId, StageId = itemId, IsMultiTask = isMultiTask } );
      }

      /// <summary> Оповещение об отказе по мультизаданию с возвратом к элементу targetId; sourcesIds — сброшенные элементы. </summary>
      private void SendMessageWhenMultitaskRollback( int routeId, int multitaskId, int targetId, string sourcesIds, string message ) =>
         _deliveryService.SendWfNotifies( db, WFNotifyCode.MultiTaskRefuseAndReturn, new WFNotifyGeneratorSettings
         {
            RouteId = routeId, StageId = multitaskId, Id = targetId, Comment = message ?? "", IsMultiTask = true,
            Ids = sourcesIds.Split( ';', StringSplitOptions.RemoveEmptyEntries ).Select( int.Parse ).ToArray()
         } );
   }
}
