using Welletec.Plm.AppServer.Contracts;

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
   }
}
