/*
 * Each note operation is one call to a DbLoodsmanSession procedure on the inherited db, and the
 * class keeps no state of its own. Every int array argument (subscribers, object ids, states, note
 * ids) has null replaced by an empty array before it goes through ConvertEx.ToBigEndian. Reads
 * return TableResult shaped by MethodResult, except GetNotes, which names its long columns.
 * InsUpdNote is the only member that does no database work.
 */
using System;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Замечания к объектам: их ответы, состояние, подписчики, изображение на вторичном представлении и вложенные файлы.
   /// Автор замечания, вложения и решения — пользователь сессии.
   /// </summary>
   internal class NoteSystem : ServiceComponentBase, INoteContract
   {
      public NoteSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      /// <summary>
      /// Creates a plain note by forwarding to CreateNoteExt with notifySubscribers false and a
      /// null subscriber list, which CreateNoteExt turns into an empty array; the returned id is
      /// whatever PROC_CreateNote yields.
      /// </summary>
      public int CreateNote( int ObjectCode, int ObjectID, int ParentNoteID, string Attachments, string Text ) =>
         CreateNoteExt( ObjectCode, ObjectID, ParentNoteID, Attachments, Text, false, null );

      /// <summary>
      /// The `?? []` means ConvertEx.ToBigEndian is never handed null, so an omitted subscriber
      /// list reaches the procedure as an empty one.
      /// </summary>
      public int CreateNoteExt( int ObjectCode, int ObjectID, int ParentNoteID, string Attachments, string Text, bool notifySubscribers, int[] subscribers ) =>
         DbLoodsmanSession.PROC_CreateNote( db, ObjectCode, ObjectID, ParentNoteID, Attachments, Text, notifySubscribers, ConvertEx.ToBigEndian( subscribers ?? [] ) );

      /// <summary>
      /// Unlike the other reads, which pass MethodResult, this one names the _TEXT, _ATTACHMENTS
      /// and _IMAGE columns through MethodResultLongColumns.
      /// </summary>
      public TableResult GetNotes( int ObjectCode, int ObjectID ) =>
         DbLoodsmanSession.PROC_GetNotes<TableResult>( db, ObjectCode, ObjectID, MethodResultLongColumns( "_TEXT", "_ATTACHMENTS", "_IMAGE" ) );

      /// <summary>
      /// The argument order here is Text then Attachments, the reverse of CreateNote's Attachments
      /// then Text, so callers moving between the two must not swap them.
      /// </summary>
      public void UpdateNote( int NoteID, string Text, string Attachments ) =>
         DbLoodsmanSession.PROC_UpdateNote( db, NoteID, Text, Attachments );

      public void DeleteNote( int NoteID ) => DbLoodsmanSession.PROC_DeleteNote( db, NoteID );

      public void CloseNote( int idNote ) => DbLoodsmanSession.PROC_CloseNote( db, idNote );

      public void UpdateNoteState( int idNote, int state ) => DbLoodsmanSession.PROC_UpdateNoteState( db, idNote, state );

      public void SetNoteNotifySetting( int idNote, bool notifySubscribers ) =>
         DbLoodsmanSession.PROC_SetNoteNotifySetting( db, idNote, notifySubscribers );

      public void AddNoteSubscriber( int idNote, int idUser ) => DbLoodsmanSession.PROC_AddNoteSubscriber( db, idNote, idUser );

      public void DeleteNoteSubscriber( int idNote, int idUser ) => DbLoodsmanSession.PROC_DeleteNoteSubscriber( db, idNote, idUser );

      public TableResult GetNoteSubscribers( int idNote ) =>
         DbLoodsmanSession.PROC_GetNoteSubscribers<TableResult>( db, idNote, MethodResult );

      /// <summary>
      /// The image bytes go to the procedure as given, keyed by the note and the secondary view id
      /// together.
      /// </summary>
      public void SetNoteImage( int idNote, int idAltView, byte[] image ) => DbLoodsmanSession.PROC_SetNoteImage( db, idNote, idAltView, image );

      /// <summary> How many notes each object of the kind objectCode has in the states (none: any); mode 1 counts the open ones only. </summary>
      public TableResult GetAdditionalInfoForObjects( int[] objectIds, int objectCode, int[] states, int mode ) =>
         DbLoodsmanSession.PROC_GetNotesCounts( db, ConvertEx.ToBigEndian( objectIds ?? [] ), objectCode, ConvertEx.ToBigEndian( states ?? [] ), mode, MethodResult );

      /// <summary>
      /// Answers every call with Error.ThrowMethodNotSupported, so none of its twenty parameters is
      /// read.
      /// </summary>
      public int InsUpdNote( string guid, int objectCode, int objectId, string parentNoteGuid, string attachment, string text,
         DateTime dateOfCreate, DateTime lastChangeDate, object closingDate, object decisionDate, int state,
         string authorName, string authorFullName, string userWorkedName, string userWorkedFullName,
         bool notifySubscribers, byte[] image, int altViewNumber, int annotationNumber, int[] subscribers ) =>
         Error.ThrowMethodNotSupported( "InsUpdNote" );

      public int UploadNoteAttachment( int noteId, byte[] body, string name, string extension ) =>
         DbLoodsmanSession.PROC_UploadNoteAttachment( db, noteId, body, name, extension );

      public void DeleteNoteAttachment( int id ) => DbLoodsmanSession.PROC_DeleteNoteAttachment( db, id );

      /// <summary>
      /// Wraps the single id in an array and reuses the list path, so id 7 becomes
      /// GetNotesAttachmentsList([7]) and both reads share one procedure.
      /// </summary>
      public TableResult GetNoteAttachmentsList( int noteId ) => GetNotesAttachmentsList( [noteId] );

      /// <summary>
      /// A null id array is sent as empty rather than null.
      /// </summary>
      public TableResult GetNotesAttachmentsList( int[] noteIds ) =>
         DbLoodsmanSession.PROC_GetNotesAttachmentsList<TableResult>( db, ConvertEx.ToBigEndian( noteIds ?? [] ), MethodResult );

      public byte[] GetNoteAttachmentBody( int id ) =>
         DbLoodsmanSession.PROC_GetNoteAttachmentBody( db, id );
   }
}
