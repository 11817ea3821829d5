/*
 * Maps letters between users onto stored procedures. Each method pairs a SQL Server text in the
 * dbo schema with a PostgreSQL text in dt_wf, plus a QueryParameters set keyed by the :name:
 * placeholders both texts share. The id that WFV_NewLetter or WFV_AttachLetterToProcess reads from
 * output pResult is the letterId that the posting, flag, recipient, mark and attachment calls
 * take. Attachment calls likewise take the attachmentId that WFV_NewLetterAttachment returns.
 * Changes go through ExecuteCommand and return at most that id, while listings build a query that
 * the caller's executor runs and shapes into T.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of WorkFlow/CorrespondenceSystem (Database/workflowcorrespondence.sql): letters between users, their
   /// recipients, attachments, marks and folders. Id lists go as four big-endian bytes an id.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Creates a letter and returns its id from pResult. parentId is a plain int, so some value
      /// is always sent. association, priority, deliveryType and notifyAboutRead are ints passed as
      /// given, with no checks here.
      /// </summary>
      public static int WFV_NewLetter(this DbSession db, int parentId, string subject, string body, int association, int priority,
         int deliveryType, int notifyAboutRead, DateTime? deadline)
      {
         const string MSSQL = "exec dbo.prNewLetter @p_inIdParent = :parent:, @p_stSubject = :subject:, @p_stBody = :body:, @p_inAssociation = :association:, @p_inPriority = :priority:, @p_inDeliveryType = :delivery:, @p_inNotifyAboutRead = :notify:, @p_dtDeadline = :deadline:, @p_inIdLetter = :pResult: out";
         const string PGSQL = "exec dt_wf.prNewLetter(p_inIdParent => :parent:, p_stSubject => :subject:, p_stBody => :body:, p_inAssociation => :association:, p_inPriority => :priority:, p_inDeliveryType => :delivery:, p_inNotifyAboutRead => :notify:, p_dtDeadline => :deadline:, p_inIdLetter => :pResult:);";
         // deadline is nullable and bound as DateTime2, which keeps the full .NET DateTime range
         // on SQL Server. notifyAboutRead goes as Int32, not Boolean.
         var parameters = new QueryParameters
         {
            { "parent", DbType.Int32, parentId },
            { "subject", DbType.String, subject },
            { "body", DbType.String, body },
            { "association", DbType.Int32, association },
            { "priority", DbType.Int32, priority },
            { "delivery", DbType.Int32, deliveryType },
            { "notify", DbType.Int32, notifyAboutRead },
            { "deadline", DbType.DateTime2, deadline },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(WFV_NewLetter), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Unlike WFV_NewLetter, this ties the new letter to the process routeId and takes no parent,
      /// priority or deadline. authorRoleId may be null, and the new id comes back in pResult.
      /// </summary>
      public static int WFV_AttachLetterToProcess(this DbSession db, int routeId, int? authorRoleId, string subject, string body)
      {
         const string MSSQL = "exec dbo.prAttachLetterToProcess @p_inIdRoute = :route:, @p_inIdAuthorRole = :role:, @p_stSubject = :subject:, @p_stBody = :body:, @p_inIdLetter = :pResult: out";
         const string PGSQL = "exec dt_wf.prAttachLetterToProcess(p_inIdRoute => :route:, p_inIdAuthorRole => :role:, p_stSubject => :subject:, p_stBody => :body:, p_inIdLetter => :pResult:);";
         var parameters = new QueryParameters
         {
            { "route", DbType.Int32, routeId },
            { "role", DbType.Int32, authorRoleId },
            { "subject", DbType.String, subject },
            { "body", DbType.String, body },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(WFV_AttachLetterToProcess), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> The letter is sent: it leaves its author's drafts for his outgoing and its recipients' incoming. </summary>
      public static void WFV_PostLetter(this DbSession db, int letterId)
      {
         // Sends only the letter id. Recipients and attachments added before this call are
         // whatever the letter carries when it is posted.
         const string MSSQL = "exec dbo.prPostLetter @p_inIdLetter = :letter:";
         const string PGSQL = "exec dt_wf.prPostLetter(p_inIdLetter => :letter:);";
         db.ExecuteCommand(nameof(WFV_PostLetter), MSSQL, PGSQL, new QueryParameters { { "letter", DbType.Int32, letterId } });
      }

      /// <summary>
      /// priority and notifyAboutRead are nullable here, although WFV_NewLetter takes them as plain
      /// ints, so an update may send null for them. subject and body are sent on every call.
      /// </summary>
      public static void WFV_UpdateMessage2(this DbSession db, int letterId, string subject, string body, int? priority, int? notifyAboutRead)
      {
         const string MSSQL = "exec dbo.prUpdateMessage2 @p_inIdLetter = :letter:, @p_stSubject = :subject:, @p_stBody = :body:, @p_inPriority = :priority:, @p_inNotifyAboutRead = :notify:";
         const string PGSQL = "exec dt_wf.prUpdateMessage2(p_inIdLetter => :letter:, p_stSubject => :subject:, p_stBody => :body:, p_inPriority => :priority:, p_inNotifyAboutRead => :notify:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "subject", DbType.String, subject },
            { "body", DbType.String, body },
            { "priority", DbType.Int32, priority },
            { "notify", DbType.Int32, notifyAboutRead }
         };
         db.ExecuteCommand(nameof(WFV_UpdateMessage2), MSSQL, PGSQL, parameters);
      }

      /// <summary> flag "deleted" or "archived" set (value 1) or cleared on the session user's sides (0 both, 1 incoming, 2 outgoing). </summary>
      public static void WFV_SetLetterFlag(this DbSession db, int letterId, int side, string flag, int value)
      {
         // flag is a free string handed to the procedure. A misspelt flag name is not caught in
         // this method, and side and value are passed through without range checks.
         const string MSSQL = "exec dbo.prSetLetterFlag @p_inIdLetter = :letter:, @p_inSide = :side:, @p_stFlag = :flag:, @p_biValue = :value:";
         const string PGSQL = "exec dt_wf.prSetLetterFlag(p_inIdLetter => :letter:, p_inSide => :side:, p_stFlag => :flag:, p_biValue => :value:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "side", DbType.Int32, side },
            { "flag", DbType.String, flag },
            { "value", DbType.Int32, value }
         };
         db.ExecuteCommand(nameof(WFV_SetLetterFlag), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Names the recipient by one actor id plus a recipientType int, rather than the role and
      /// user pair that WFV_AddLetterRecipient takes.
      /// </summary>
      public static void WFV_AddRecipient(this DbSession db, int letterId, int actorId, int recipientType)
      {
         const string MSSQL = "exec dbo.prAddRecipient @p_inIdLetter = :letter:, @p_inIdActor = :actor:, @p_inType = :type:";
         const string PGSQL = "exec dt_wf.prAddRecipient(p_inIdLetter => :letter:, p_inIdActor => :actor:, p_inType => :type:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "actor", DbType.Int32, actorId },
            { "type", DbType.Int32, recipientType }
         };
         db.ExecuteCommand(nameof(WFV_AddRecipient), MSSQL, PGSQL, parameters);
      }

      public static void WFV_RemoveRecipient(this DbSession db, int letterId, int actorId)
      {
         // Removes by letter and actor only, so the recipientType given when adding is not needed
         // here.
         const string MSSQL = "exec dbo.prRemoveRecipient @p_inIdLetter = :letter:, @p_inIdActor = :actor:";
         const string PGSQL = "exec dt_wf.prRemoveRecipient(p_inIdLetter => :letter:, p_inIdActor => :actor:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "actor", DbType.Int32, actorId }
         };
         db.ExecuteCommand(nameof(WFV_RemoveRecipient), MSSQL, PGSQL, parameters);
      }

      /// <summary> A recipient by post and user (either may be null). </summary>
      public static void WFV_AddLetterRecipient(this DbSession db, int letterId, int? roleId, int? userId)
      {
         const string MSSQL = "exec dbo.prAddLetterRecipient @p_inIdLetter = :letter:, @p_inIdRole = :role:, @p_inIdUser = :user:";
         const string PGSQL = "exec dt_wf.prAddLetterRecipient(p_inIdLetter => :letter:, p_inIdRole => :role:, p_inIdUser => :user:);";
         // Both ids are nullable, and both are sent on every call whether set or not.
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "role", DbType.Int32, roleId },
            { "user", DbType.Int32, userId }
         };
         db.ExecuteCommand(nameof(WFV_AddLetterRecipient), MSSQL, PGSQL, parameters);
      }

      public static void WFV_DelLetterRecipient(this DbSession db, int letterId, int? roleId, int? userId)
      {
         // Takes the same letter, role and user triple as WFV_AddLetterRecipient to name the
         // recipient to remove.
         const string MSSQL = "exec dbo.prDelLetterRecipient @p_inIdLetter = :letter:, @p_inIdRole = :role:, @p_inIdUser = :user:";
         const string PGSQL = "exec dt_wf.prDelLetterRecipient(p_inIdLetter => :letter:, p_inIdRole => :role:, p_inIdUser => :user:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "role", DbType.Int32, roleId },
            { "user", DbType.Int32, userId }
         };
         db.ExecuteCommand(nameof(WFV_DelLetterRecipient), MSSQL, PGSQL, parameters);
      }

      public static void WFV_SetLetterRead(this DbSession db, int letterId, int? roleId, int isRead)
      {
         // isRead is an int, not a Boolean. roleId is nullable and sent with the letter id.
         const string MSSQL = "exec dbo.prSetLetterRead @p_inIdLetter = :letter:, @p_inIdRole = :role:, @p_inIsRead = :read:";
         const string PGSQL = "exec dt_wf.prSetLetterRead(p_inIdLetter => :letter:, p_inIdRole => :role:, p_inIsRead => :read:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "role", DbType.Int32, roleId },
            { "read", DbType.Int32, isRead }
         };
         db.ExecuteCommand(nameof(WFV_SetLetterRead), MSSQL, PGSQL, parameters);
      }

      public static void WFV_NewLetterMark(this DbSession db, int letterId, int mark, string name)
      {
         // mark is the number and name the text stored with it. WFV_DeleteLetterMark later removes
         // a mark by the letter and the number only.
         const string MSSQL = "exec dbo.prNewLetterMark @p_inIdLetter = :letter:, @p_inMark = :mark:, @p_stMark = :name:";
         const string PGSQL = "exec dt_wf.prNewLetterMark(p_inIdLetter => :letter:, p_inMark => :mark:, p_stMark => :name:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "mark", DbType.Int32, mark },
            { "name", DbType.String, name }
         };
         db.ExecuteCommand(nameof(WFV_NewLetterMark), MSSQL, PGSQL, parameters);
      }

      public static void WFV_DeleteLetterMark(this DbSession db, int letterId, int mark)
      {
         // Only the letter and the mark number are sent; the mark's text is not needed to remove
         // it.
         const string MSSQL = "exec dbo.prDeleteLetterMark @p_inIdLetter = :letter:, @p_inMark = :mark:";
         const string PGSQL = "exec dt_wf.prDeleteLetterMark(p_inIdLetter => :letter:, p_inMark => :mark:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "mark", DbType.Int32, mark }
         };
         db.ExecuteCommand(nameof(WFV_DeleteLetterMark), MSSQL, PGSQL, parameters);
      }

      public static int WFV_NewLetterAttachment(this DbSession db, int letterId, string url, string name, int fromObject, int objectId,
         int objectType, string description)
      {
         // The attachment carries a URL, a name and a description, plus fromObject, objectId and
         // objectType as plain ints. All are sent as given, and the new attachment id is read from
         // pResult.
         const string MSSQL = "exec dbo.prNewLetterAttachment @p_inIdLetter = :letter:, @p_stUrl = :url:, @p_stName = :name:, @p_inFromObject = :fromObject:, @p_inIdObject = :object:, @p_inType = :type:, @p_stDescription = :description:, @p_inIdAttachment = :pResult: out";
         const string PGSQL = "exec dt_wf.prNewLetterAttachment(p_inIdLetter => :letter:, p_stUrl => :url:, p_stName => :name:, p_inFromObject => :fromObject:, p_inIdObject => :object:, p_inType => :type:, p_stDescription => :description:, p_inIdAttachment => :pResult:);";
         var parameters = new QueryParameters
         {
            { "letter", DbType.Int32, letterId },
            { "url", DbType.String, url },
            { "name", DbType.String, name },
            { "fromObject", DbType.Int32, fromObject },
            { "object", DbType.Int32, objectId },
            { "type", DbType.Int32, objectType },
            { "description", DbType.String, description },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(WFV_NewLetterAttachment), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static void WFV_UpdateLetterAttachment(this DbSession db, int attachmentId, string name, string description, int fromObject)
      {
         // Only name, description and fromObject are sent. url, objectId and objectType cannot be
         // changed through this method and keep the values given to WFV_NewLetterAttachment.
         const string MSSQL = "exec dbo.prUpdateLetterAttachment @p_inIdAttachment = :attachment:, @p_stName = :name:, @p_stDescription = :description:, @p_inFromObject = :fromObject:";
         const string PGSQL = "exec dt_wf.prUpdateLetterAttachment(p_inIdAttachment => :attachment:, p_stName => :name:, p_stDescription => :description:, p_inFromObject => :fromObject:);";
         var parameters = new QueryParameters
         {
            { "attachment", DbType.Int32, attachmentId },
            { "name", DbType.String, name },
            { "description", DbType.String, description },
            { "fromObject", DbType.Int32, fromObject }
         };
         db.ExecuteCommand(nameof(WFV_UpdateLetterAttachment), MSSQL, PGSQL, parameters);
      }

      public static void WFV_DeleteLetterAttachment(this DbSession db, int attachmentId)
      {
         // Deletes by the attachment id from WFV_NewLetterAttachment, not by letter.
         const string MSSQL = "exec dbo.prDeleteLetterAttachment @p_inIdAttachment = :attachment:";
         const string PGSQL = "exec dt_wf.prDeleteLetterAttachment(p_inIdAttachment => :attachment:);";
         db.ExecuteCommand(nameof(WFV_DeleteLetterAttachment), MSSQL, PGSQL, new QueryParameters { { "attachment", DbType.Int32, attachmentId } });
      }

      public static T WFV_GetLetterAttachments<T>(this DbSession db, int letterId, Func<IDbQuery, T> executor)
      {
         // Lists one letter's attachments; the executor reads the untyped rows.
         const string MSSQL = "exec dbo.prGetLetterAttachments @p_inIdLetter = :letter:";
         const string PGSQL = "exec dt_wf.prGetLetterAttachments(p_inIdLetter => :letter:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(WFV_GetLetterAttachments), MSSQL, PGSQL, new QueryParameters { { "letter", DbType.Int32, letterId } }));
      }

      /// <summary> The session user's marks of the letter. </summary>
      public static T WFV_GetLetterMarks<T>(this DbSession db, int letterId, Func<IDbQuery, T> executor)
      {
         // The letter id is the only argument, and the rows go untyped to the executor.
         const string MSSQL = "exec dbo.prGetLetterMarks @p_inIdLetter = :letter:";
         const string PGSQL = "exec dt_wf.prGetLetterMarks(p_inIdLetter => :letter:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(WFV_GetLetterMarks), MSSQL, PGSQL, new QueryParameters { { "letter", DbType.Int32, letterId } }));
      }

      /// <summary>
      /// Letters with the session user's reading of them: letterIds given, those letters; else his letters of the
      /// folders (1 drafts, 2 incoming, 3 outgoing, 4 archive, 5 trash) on the channel, matching the pattern (a
      /// regular expression on subject or body), the mark and the attached object given (null: any).
      /// </summary>
      public static T WFV_GetLetterRows<T>(this DbSession db, byte[] letterIds, byte[] folders, int channel, string pattern, int? mark,
         int? objectType, int objectId, Func<IDbQuery, T> executor)
      {
         // letterIds is packed four big-endian bytes per letter, so letters 3 and 9 go as 00 00 00
         // 03 00 00 00 09. objectId is a plain int, so some value is always sent even when
         // objectType is null.
         const string MSSQL = "exec dbo.prGetLetterRows @p_binIds = :ids:, @p_binFolders = :folders:, @p_inChannel = :channel:, @p_stPattern = :pattern:, @p_inMark = :mark:, @p_inObjectType = :objectType:, @p_inIdObject = :object:";
         const string PGSQL = "exec dt_wf.prGetLetterRows(p_binIds => :ids:, p_binFolders => :folders:, p_inChannel => :channel:, p_stPattern => :pattern:, p_inMark => :mark:, p_inObjectType => :objectType:, p_inIdObject => :object:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, letterIds },
            { "folders", DbType.Binary, folders },
            { "channel", DbType.Int32, channel },
            { "pattern", DbType.String, pattern },
            { "mark", DbType.Int32, mark },
            { "objectType", DbType.Int32, objectType },
            { "object", DbType.Int32, objectId }
         };
         return executor(db.CreateQuery(nameof(WFV_GetLetterRows), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// The session user's letters with their participants: list 1 incoming, 2 outgoing with drafts, 3 archived, on
      /// the channel (mode 0 all, 1 only those in his trash); list 0 the letters of the process routeId.
      /// </summary>
      public static T WFV_GetCorrespondence<T>(this DbSession db, int list, int mode, int channel, int routeId, Func<IDbQuery, T> executor)
      {
         // All four ints are sent on every call, so routeId is passed for lists 1 to 3 as well.
         const string MSSQL = "exec dbo.prGetCorrespondence @p_inList = :list:, @p_inMode = :mode:, @p_inChannel = :channel:, @p_inIdRoute = :route:";
         const string PGSQL = "exec dt_wf.prGetCorrespondence(p_inList => :list:, p_inMode => :mode:, p_inChannel => :channel:, p_inIdRoute => :route:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "list", DbType.Int32, list },
            { "mode", DbType.Int32, mode },
            { "channel", DbType.Int32, channel },
            { "route", DbType.Int32, routeId }
         };
         return executor(db.CreateQuery(nameof(WFV_GetCorrespondence), MSSQL, PGSQL, parameters));
      }

      /// <summary> The recipients of the letters whose letter is (mode 0) not in their trash, (1) in it, (2) either. </summary>
      public static T WFV_GetLetterRecipients<T>(this DbSession db, byte[] letterIds, int mode, Func<IDbQuery, T> executor)
      {
         // letterIds is packed like in WFV_GetLetterRows, so one query covers several letters.
         // mode is sent as given.
         const string MSSQL = "exec dbo.prGetLetterRecipients @p_binIds = :ids:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_wf.prGetLetterRecipients(p_binIds => :ids:, p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, letterIds },
            { "mode", DbType.Int32, mode }
         };
         return executor(db.CreateQuery(nameof(WFV_GetLetterRecipients), MSSQL, PGSQL, parameters));
      }

      /// <summary> The users the letter went to: its user recipients and the holders of its post recipients. </summary>
      public static T WFV_GetLetterRecipients2<T>(this DbSession db, int letterId, Func<IDbQuery, T> executor)
      {
         // Takes a single letter id rather than a packed list, unlike WFV_GetLetterRecipients.
         const string MSSQL = "exec dbo.prGetLetterRecipients2 @p_inIdLetter = :letter:";
         const string PGSQL = "exec dt_wf.prGetLetterRecipients2(p_inIdLetter => :letter:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(WFV_GetLetterRecipients2), MSSQL, PGSQL, new QueryParameters { { "letter", DbType.Int32, letterId } }));
      }
   }
}
