using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Подписки пользователя сессии на события версий объектов и его уведомления. Способ доставки 0 — в системе,
   /// 1 — через сервер уведомлений (почта); это стандартные способы.
   /// </summary>
   internal class SubscriptionSystem : ServiceComponentBase, ISubscriptionContract
   {
      public SubscriptionSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      public TableResult GetSubscribes( int inIdVersion, bool boOnlyStandart ) =>
         DbLoodsmanSession.PROC_GetSubscribes<TableResult>( db, inIdVersion, boOnlyStandart, MethodResult );

      public TableResult GetSubscribedObjects( bool boOnlyStandart ) =>
         DbLoodsmanSession.PROC_GetSubscribedObjects<TableResult>( db, boOnlyStandart, MethodResult );

      /// <summary> Подписка на версию способом доставки становится кодами событий строки; ответ — число этих кодов. </summary>
      public object Subscribe( int inIdVersion, int inDeliveryType, string stEventCodes ) =>
         DbLoodsmanSession.PROC_Subscribe( db, inIdVersion, inDeliveryType, stEventCodes );

      /// <summary> Строки ответа в коде не названы. </summary>
      public TableResult SubscribeObjects( int[] ids, int deliveryType, string events ) =>
         Error.ThrowMethodNotSupported( "SubscribeObjects" );

      public TableResult GetNotifies( int inDeliveryType, bool boClearNotifies ) =>
         DbLoodsmanSession.PROC_GetUserNotifies<TableResult>( db, inDeliveryType, boClearNotifies, MethodResult );

      public void ClearNotifies( int inDeliveryType ) => DbLoodsmanSession.PROC_ClearNotifies( db, inDeliveryType );

      public void ClearSubscription( int inIdVersion ) => DbLoodsmanSession.PROC_ClearSubscription( db, inIdVersion );
   }
}
