using System;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Корреспонденция: письма пользователей (автор — пользователь сессии) с получателями (пользователь или должность),
   /// вложениями и метками. Письмо — черновик автора, пока не отправлено; у автора и у каждого получателя свои папки:
   /// 1 черновики, 2 входящие, 3 исходящие, 4 архив, 5 корзина.
   /// </summary>
   internal class CorrespondenceSystem : ServiceComponentBase, ICorrespondenceContract
   {
      private const string Deleted = "deleted", Archived = "archived";

      public CorrespondenceSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      private static byte[] Ids( params int[] ids ) => ConvertEx.ToBigEndian( ids ?? [] );

      /// <summary> Письма пользователя сессии из папок folders на канале channel по образцу, метке и объекту. </summary>
      private TableResult LetterList( int channel, int[] folders, string pattern = null, int? mark = null, int? objectType = null, int objectId = 0 ) =>
         DbLoodsmanSession.WFV_GetLetterRows<TableResult>( db, null, Ids( folders ), channel, pattern, mark, objectType, objectId, MethodResult );

      /// <summary> LettersIDList: id писем через запятую; inRetMode: 0 неудалённые, 1 удалённые, 2 все. </summary>
      public TableResult GetGroupLetterRecipients( string LettersIDList, int inRetMode ) =>
         DbLoodsmanSession.WFV_GetLetterRecipients<TableResult>( db,
            Ids( ( LettersIDList ?? string.Empty ).Split( ',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries ).Select( int.Parse ).ToArray() ),
            inRetMode, MethodResult );

      /// <summary>
      /// Черновик пользователя сессии; возвращает id письма. output — выходной параметр, здесь не нужен; срок
      /// подтверждения — дата или ничего (автосообщения процесса передают на его месте название формата).
      /// </summary>
      public int NewLetter( int parentId, string topic, string body, int association, object output, int priorityCode, int deliveryTypeFlag,
         int notifyAboutReadFlag, object acknowledgementDeadline ) =>
         DbLoodsmanSession.WFV_NewLetter( db, parentId, topic, body, association, priorityCode, deliveryTypeFlag, notifyAboutReadFlag,
            acknowledgementDeadline as DateTime? );

      public int CopyLetter( int inIDLetter ) => Error.ThrowMethodNotSupported( "CopyLetter" );

      public int NewLetterAttachment( int letterId, string attachmentUrl, string attachmentName, int fromObjectFlag, int attachmentEntityId,
         int attachmentEntityType, object attachmentDescription, object output ) =>
         DbLoodsmanSession.WFV_NewLetterAttachment( db, letterId, attachmentUrl, attachmentName, fromObjectFlag, attachmentEntityId, attachmentEntityType,
            attachmentDescription?.ToString() );

      public void UpdateLetterAttachment( int inIdLetterAttachment, string stAttachmentName, string stDescription, int fromObjectFlag ) =>
         DbLoodsmanSession.WFV_UpdateLetterAttachment( db, inIdLetterAttachment, stAttachmentName, stDescription, fromObjectFlag );

      public void DeleteLetterAttachment( int inIdLetterAttachment ) => DbLoodsmanSession.WFV_DeleteLetterAttachment( db, inIdLetterAttachment );

      /// <summary> Получатель — пользователь этого актора, иначе должность с этим id; recipientTypeFlag: 1 основной, 2 копия. </summary>
      public void AddRecipient( int inIDLetter, int inIdActor, int recipientTypeFlag ) =>
         DbLoodsmanSession.WFV_AddRecipient( db, inIDLetter, inIdActor, recipientTypeFlag );

      public void RemoveRecipient( int inIDLetter, int inIdActor ) => DbLoodsmanSession.WFV_RemoveRecipient( db, inIDLetter, inIdActor );

      /// <summary> Метка пользователя сессии. </summary>
      public void NewLetterMark( int inIDLetter, int inMark, string stMark ) => DbLoodsmanSession.WFV_NewLetterMark( db, inIDLetter, inMark, stMark );

      public void DeleteLetterMark( int inIDLetter, int inMark ) => DbLoodsmanSession.WFV_DeleteLetterMark( db, inIDLetter, inMark );

      /// <summary> Письмо с отметками о его прочтении пользователем сессии (на любом канале). </summary>
      public TableResult GetLetter( int inIDLetter, int channel ) =>
         DbLoodsmanSession.WFV_GetLetterRows<TableResult>( db, Ids( inIDLetter ), null, channel, null, null, null, 0, MethodResult );

      /// <summary> inMode — папка: 1 черновики, 2 входящие, 3 исходящие, 4 архив, 5 корзина. </summary>
      public TableResult GetLetters( int inMode, int inChannel ) => LetterList( inChannel, [inMode] );

      public TableResult GetLetterAttachments( int inIDLetter ) =>
         DbLoodsmanSession.WFV_GetLetterAttachments<TableResult>( db, inIDLetter, MethodResult );

      /// <summary> inMode: 0 во входящих и исходящих, 1 только во входящих, 2 только в исходящих. </summary>
      public void SetLetterArchived( int letter_id, int is_arch, int inMode ) =>
         DbLoodsmanSession.WFV_SetLetterFlag( db, letter_id, inMode, Archived, is_arch );

      /// <summary> ret_mode: 0 архив, 1 только удалённое из архива. </summary>
      public TableResult GetArchivedCorrespondence( int ret_mode, int inChannel ) =>
         DbLoodsmanSession.WFV_GetCorrespondence<TableResult>( db, 3, ret_mode, inChannel, 0, MethodResult );

      /// <summary> Письмо уходит в корзину пользователя сессии: inMode 0 в обеих папках, 1 во входящих, 2 в исходящих. </summary>
      public void DelLetter2( int inIDLetter, int inMode ) => DbLoodsmanSession.WFV_SetLetterFlag( db, inIDLetter, inMode, Deleted, 1 );

      public TableResult GetGroupLetterRecipients2( int[] arrLettersID ) =>
         DbLoodsmanSession.WFV_GetLetterRecipients<TableResult>( db, Ids( arrLettersID ), 2, MethodResult );

      /// <summary> Письма по id, как GetLetter; mode не меняет ответа (его значения в коде не названы). </summary>
      public TableResult GetGroupLetters( int[] letterIds, int mode ) =>
         DbLoodsmanSession.WFV_GetLetterRows<TableResult>( db, Ids( letterIds ), null, 0, null, null, null, 0, MethodResult );

      /// <summary> mode: 0 все входящие, 1 только удалённые. </summary>
      public TableResult GetIncomingLetterList( int mode, int channel ) =>
         DbLoodsmanSession.WFV_GetCorrespondence<TableResult>( db, 1, mode, channel, 0, MethodResult );

      /// <summary> mode: 0 все исходящие с черновиками, 1 только удалённые. </summary>
      public TableResult GetOutcomingLetterList( int mode, int channel ) =>
         DbLoodsmanSession.WFV_GetCorrespondence<TableResult>( db, 2, mode, channel, 0, MethodResult );

      /// <summary> null оставляет значение; отправленное письмо считается отправленным заново, непрочитанным. </summary>
      public void UpdateMessage2( int idLetter, object subject, object body, object priority, object notifyAboutRead ) =>
         DbLoodsmanSession.WFV_UpdateMessage2( db, idLetter, subject?.ToString(), body?.ToString(), priority.CheckNullableIntParameter( nameof( priority ) ),
            notifyAboutRead.CheckNullableIntParameter( nameof( notifyAboutRead ) ) );

      /// <summary> Возвращает письмо из корзины пользователя сессии. </summary>
      public void RestoreLetter( int idLetter ) => DbLoodsmanSession.WFV_SetLetterFlag( db, idLetter, 0, Deleted, 0 );

      public TableResult GetLetterRecipients2( int idLetter ) =>
         DbLoodsmanSession.WFV_GetLetterRecipients2<TableResult>( db, idLetter, MethodResult );

      public TableResult GetLetterMarks( int idLetter ) => DbLoodsmanSession.WFV_GetLetterMarks<TableResult>( db, idLetter, MethodResult );

      /// <summary> Письма пользователя сессии с его меткой mark, кроме корзины. </summary>
      public TableResult GetLettersByMark( int mark, int channel ) => LetterList( channel, [1, 2, 3, 4], mark: mark );

      /// <summary> mode: папка 1–5, 6 черновики, входящие и исходящие, 7 они и архив; pattern — регулярное выражение. </summary>
      public TableResult FindLetters( string pattern, int mode, int channel ) =>
         LetterList( channel, mode switch { 6 => [1, 2, 3], 7 => [1, 2, 3, 4], _ => [mode] }, pattern: pattern );

      /// <summary> Письма пользователя сессии со вложенным объектом; mode: 0 входящие, исходящие и архив, 1 и черновики. </summary>
      public TableResult GetLettersByObject( int objectType, int objectId, int channel, int mode ) =>
         LetterList( channel, mode == 1 ? [1, 2, 3, 4] : [2, 3, 4], objectType: objectType, objectId: objectId );

      /// <summary> Письмо автора (в роли inAutor_Role_ID) в переписку процесса; возвращает id письма. </summary>
      public object AttachLetterToProcess( int inID_Route, object inAutor_Role_ID, string stMessageSubject, object stMessageBody ) =>
         DbLoodsmanSession.WFV_AttachLetterToProcess( db, inID_Route, inAutor_Role_ID.CheckNullableIntParameter( nameof( inAutor_Role_ID ) ),
            stMessageSubject, stMessageBody?.ToString() );

      public TableResult GetCorrespondenceList( int inID_Route ) =>
         DbLoodsmanSession.WFV_GetCorrespondence<TableResult>( db, 0, 0, 0, inID_Route, MethodResult );

      /// <summary> inRetMode: 0 неудалённые, 1 удалённые, 2 все. </summary>
      public TableResult GetLetterRecipients( int inIDLetter, int inRetMode ) =>
         DbLoodsmanSession.WFV_GetLetterRecipients<TableResult>( db, Ids( inIDLetter ), inRetMode, MethodResult );

      public void UpdateMessage( int inIDLetter, object stSubject, object stBody ) => Error.ThrowMethodNotSupported( "UpdateMessage" );

      /// <summary> Получатель по должности и пользователю (любой из них может быть null). </summary>
      public void AddLetterRecipient( int inIDLetter, object inIdRole, object inIdUser ) =>
         DbLoodsmanSession.WFV_AddLetterRecipient( db, inIDLetter, inIdRole.CheckNullableIntParameter( nameof( inIdRole ) ),
            inIdUser.CheckNullableIntParameter( nameof( inIdUser ) ) );

      /// <summary> 0 — нет должности (пользователя), как у получателя, добавленного без неё. </summary>
      public void DelLetterRecipient( int inIDLetter, int inIdRole, int inIdUser ) =>
         DbLoodsmanSession.WFV_DelLetterRecipient( db, inIDLetter, inIdRole == 0 ? null : inIdRole, inIdUser == 0 ? null : inIdUser );

      public void DelLetter( int inIDLetter ) => Error.ThrowMethodNotSupported( "DelLetter" );

      /// <summary> Отметка о прочтении пользователем сессии (сам или в должности inIdRole); inIsRead 0 снимает её. </summary>
      public void SetLetterRead( int inIDLetter, object inIdRole, int inIsRead ) =>
         DbLoodsmanSession.WFV_SetLetterRead( db, inIDLetter, inIdRole.CheckNullableIntParameter( nameof( inIdRole ) ), inIsRead );

      public TableResult GetIncomingCorrespondence( int inRetMode ) => Error.ThrowMethodNotSupported( "GetIncomingCorrespondence" );

      public TableResult GetOutcomingCorrespondence( int inRetMode ) => Error.ThrowMethodNotSupported( "GetOutcomingCorrespondence" );

      /// <summary> Отправляет письмо: из черновиков автора в его исходящие и во входящие получателей. </summary>
      public void SendLetter( int inIDLetter ) => DbLoodsmanSession.WFV_PostLetter( db, inIDLetter );
   }
}
