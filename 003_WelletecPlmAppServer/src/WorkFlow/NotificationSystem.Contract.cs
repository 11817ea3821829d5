/*
 * Stores business-process letters and sends process event notifications. The letter methods pass
 * the route, the stage, the author role, a recipient-group code and the recipient ids to
 * DbLoodsmanSession.WFV_SendLetter on the session database. The codes are 0 for an explicit role
 * or user, 1 for the initiator, 2 for the auditors and 3 for the stage participants, which also
 * carries a letter type. Ids given as objects are checked as nullable ints before the call.
 * Notifications go to the injected delivery service, which also gets the session database.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Notification;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Письма бизнес-процесса (его переписка: автор — пользователь сессии) и оповещения о событиях процесса
   /// (через службу доставки оповещений).
   /// </summary>
   internal partial class NotificationSystem : ServiceComponentBase, INotificationContract
   {
      /// <summary>
      /// Set once by the constructor; SendNotification2 is the only member here that uses it, and
      /// it passes along the session database each time.
      /// </summary>
      private readonly INotificationsDeliveryService _deliveryService;

      /// <summary>
      /// The base class gets only the session provider that backs db; the delivery service is kept
      /// in this class.
      /// </summary>
      public NotificationSystem( DbSessionProvider dbSessionProvider, INotificationsDeliveryService deliveryService )
         : base( dbSessionProvider )
      {
         _deliveryService = deliveryService;
      }

      /// <summary> Письмо от роли inIdAURole роли inIdRecRole или пользователю inIdRecUser; возвращает id письма. </summary>
      public object SendLetterByBPToOneUser( int inIdRoute, object inIdAURole, object inIdRecRole, object inIdRecUser, string stSubj, object stBody ) =>
         DbLoodsmanSession.WFV_SendLetter( db, inIdRoute, 0, inIdAURole.CheckNullableIntParameter( nameof( inIdAURole ) ), 0, inIdRecRole.CheckNullableIntParameter( nameof( inIdRecRole ) ), inIdRecUser.CheckNullableIntParameter( nameof( inIdRecUser ) ),
            stSubj, stBody?.ToString(), string.Empty );

      /// <summary>
      /// Every call throws the not-supported error named after the method, so no letter is stored
      /// and no id is returned.
      /// </summary>
      public object SendLetterByBPToUsers( int inIdRoute, object inIdAURole, object vaRecipientList, string stSubj, object stBody ) =>
         Error.ThrowMethodNotSupported( "SendLetterByBPToUsers" );

      public object SendLetterByBPWithEmail( int inIdRoute, object inIdAURole, object vaRecipientList, string stSubj, object stBody ) =>
         Error.ThrowMethodNotSupported( "SendLetterByBPWithEmail" );

      /// <summary> Письмо наблюдателям процесса. </summary>
      public void SendMessageToAuditors( int inIdRoute, int inIdStage, string Subj, string Body ) =>
         DbLoodsmanSession.WFV_SendLetter( db, inIdRoute, inIdStage, null, 2, null, null, Subj, Body, string.Empty );

      /// <summary> Письмо инициатору (владельцу) процесса. </summary>
      public void SendMessageToInitiator( int inIdRoute, int inIdStage, string Subj, string Body ) =>
         DbLoodsmanSession.WFV_SendLetter( db, inIdRoute, inIdStage, null, 1, null, null, Subj, Body, string.Empty );

      /// <summary>
      /// Письмо исполнителям: этапа inID_Operation; при 0 — этапов процесса в работе, при -1 — выполненных.
      /// </summary>
      public void SendMessageToParticipant( int inID_Route, int inID_Operation, string stTypeLetter, string stSubject, string stMessageBody ) =>
         DbLoodsmanSession.WFV_SendLetter( db, inID_Route, inID_Operation, null, 3, null, null, stSubject, stMessageBody, stTypeLetter );

      /// <summary>
      /// Passes zero as the second stage. The int code is cast to WFNotifyCode with no range check,
      /// since a C# enum cast accepts any int. For example, (4, 12, 0, null) sends a notification
      /// about route 12 itself, with an empty comment.
      /// </summary>
      public void SendNotification( int notificationType, int routeId, int stageId, string Comment ) =>
         SendNotification2( notificationType, routeId, stageId, 0, Comment );

      /// <summary> Оповещение о событии notificationType этапа stageId (0 — события процесса routeId). </summary>
      public void SendNotification2( int notificationType, int routeId, int stageId, int stageId2, string Comment ) =>
         _deliveryService.SendWfNotifies( db, (WFNotifyCode)notificationType,
            new WFNotifyGeneratorSettings { RouteId = routeId, StageId = stageId, Comment = Comment ?? string.Empty } );

      public object SendXML( string XML ) => Error.ThrowMethodNotSupported( "SendXML" );

      /// <summary>
      /// Throws the not-supported error for any address, so no mail is sent.
      /// </summary>
      public void SendSMTPMessage( string stMailTo, string stSubject, string stMessageBody ) => Error.ThrowMethodNotSupported( "SendSMTPMessage" );

      public void SetUserBProcAndTaskNotifySettings( int[] ids, int userId, int mode, bool value ) =>
         Error.ThrowMethodNotSupported( "SetUserBProcAndTaskNotifySettings" );

      /// <summary>
      /// Like the setter above, this throws the not-supported error for any ids, user or mode.
      /// </summary>
      public TableResult GetUserBProcAndTaskNotifySettings( int[] ids, int userId, int mode ) =>
         Error.ThrowMethodNotSupported( "GetUserBProcAndTaskNotifySettings" );

   }
}
