using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Исполнители, проверяющий, автор и подписчики поручений. </summary>
   internal partial class SuprSystem
   {
      /// <summary> Исполнитель (новое поручение с первым исполнителем становится назначенным, без последнего — снова новым). </summary>
      public void suSetWorker( int taskId, int workerId, bool isTrusted, int workLoad, int useWorkLoad ) =>
         DbLoodsmanSession.suSetWorker( db, taskId, workerId, isTrusted, workLoad, useWorkLoad );

      public void suFireWorker( int taskId, int workerId ) => DbLoodsmanSession.suFireWorker( db, taskId, workerId );

      public TableResult suGetWorkers( int taskId ) => DbLoodsmanSession.suGetWorkers<TableResult>( db, taskId, MethodResult );

      public void suSetTrust( int taskId, int workerId, bool isTrusted ) => DbLoodsmanSession.suSetTrust( db, taskId, workerId, isTrusted );

      public void suSetChecker( int taskId, int userId ) => DbLoodsmanSession.suSetChecker( db, taskId, userId, false );

      public void suFireChecker( int taskId, int userId ) => DbLoodsmanSession.suSetChecker( db, taskId, userId, true );

      public void suSetAuthor( int taskId, int authorId, bool subscribeAuthor ) =>
         DbLoodsmanSession.suSetAuthor( db, taskId, authorId, subscribeAuthor );

      public void suSetSubscriber( int taskId, int subscriberId, bool isTrusted ) =>
         DbLoodsmanSession.suSetSubscriber( db, taskId, subscriberId, isTrusted );

      public void suKickSubscriber( int taskId, int subscriberId ) => DbLoodsmanSession.suKickSubscriber( db, taskId, subscriberId );

      public TableResult suGetSubscribers( int taskId ) => DbLoodsmanSession.suGetSubscribers<TableResult>( db, taskId, MethodResult );

      /// <summary> Исполнитель многих поручений (пустые признаки — прежние у исполнителя или 0); строка на каждое не изменённое. </summary>
      public TableResult suSetWorkerToTasks( int[] taskIds, int actorId, bool? isTrusted, int? userWorkLoad, bool? isTakeWorkLoadUser ) =>
         ChangeTasks( 1, taskIds, actorId, isTrusted, userWorkLoad, isTakeWorkLoadUser );

      /// <summary> Проверяющий многих поручений (actorId пуст — снимается). </summary>
      public TableResult suSetCheckerToTasks( int[] taskIds, int? actorId ) => ChangeTasks( 2, taskIds, actorId );

      /// <summary> Каждый подписчик — каждому поручению; строка на каждую не удавшуюся пару (_TASK_ID, _ACTOR_ID). </summary>
      public TableResult suSetSubscribersToTasks( int[] taskIds, Subscriber[] subscribers ) =>
         ChangeTasks( 3, taskIds, null, actors: subscribers?.Select( s => s.SubscriberId ).ToArray(),
            flags: subscribers?.Select( s => s.IsTrusted ? 1 : 0 ).ToArray() );
   }
}
