/*
 * Maps workflow and note operations onto stored procedures. Each method builds two command texts:
 * one for SQL Server (dbo schema, @p_ arguments, with `out` on outputs) and one for PostgreSQL
 * (dt_wf or dt_notes schema, => arguments). It also builds a QueryParameters set whose keys match
 * the :name: placeholders in both texts. Commands that change data run through
 * DbSession.ExecuteCommand, and those that create a row read its new id back from the output
 * parameter pResult. Reads build a query with CreateQuery and pass it to the caller's executor,
 * which runs it and decides what T to return; PROC_GetNoteAttachmentBody instead runs its own
 * reader. No method keeps state of its own, so the DbSession passed in is the only thing the calls
 * share.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of ConfigServer/BProcAttributeMetaDataSystem (the definitions of the business processes' attributes),
   /// WorkFlow/NavigatorSystem, WorkFlow/NotificationSystem, MainSystem/UserReplacementSystem and MainSystem/NoteSystem.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Creates an attribute definition and returns the id the procedure writes to pResult. The
      /// list string and onlyListItems flag go through unchanged; nothing here checks or reshapes
      /// them.
      /// </summary>
      public static int WFV_NewBProcAttribute(this DbSession db, string name, int attrType, string list, bool onlyListItems)
      {
         // Every :x: placeholder names a key of the parameter set below, and both texts use the
         // same keys. Renaming a key therefore means editing both strings and the set together, or
         // one dialect ends up with an unbound placeholder.
         const string MSSQL = "exec dbo.prNewBProcAttribute @p_name = :name:, @p_attrType = :attrType:, @p_list = :list:, @p_onlyListItems = :onlyListItems:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_wf.prNewBProcAttribute(p_name => :name:, p_attrType => :attrType:, p_list => :list:, p_onlyListItems => :onlyListItems:, p_result => :pResult:);";
         // pResult is declared with ParameterDirection.Output and no value. GetOutputParameter
         // reads it back by the same key after the command runs, so the spelling must match in the
         // two texts, here and in that call.
         var parameters = new QueryParameters
         {
            { "name", DbType.String, name },
            { "attrType", DbType.Int32, attrType },
            { "list", DbType.String, list },
            { "onlyListItems", DbType.Boolean, onlyListItems },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The first argument is the method's own name via nameof, so it follows any rename. The
         // int result is read from the command's output rather than from a returned row.
         return db.ExecuteCommand(nameof(WFV_NewBProcAttribute), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Sends the id together with all four fields in one command. Nothing is read back, so the
      /// caller learns of a failure only through whatever ExecuteCommand raises.
      /// </summary>
      public static void WFV_UpdateBProcAttribute(this DbSession db, int id, string name, int attrType, string list, bool onlyListItems)
      {
         const string MSSQL = "exec dbo.prUpdateBProcAttribute @p_id = :id:, @p_name = :name:, @p_attrType = :attrType:, @p_list = :list:, @p_onlyListItems = :onlyListItems:";
         const string PGSQL = "exec dt_wf.prUpdateBProcAttribute(p_id => :id:, p_name => :name:, p_attrType => :attrType:, p_list => :list:, p_onlyListItems => :onlyListItems:);";
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, id },
            { "name", DbType.String, name },
            { "attrType", DbType.Int32, attrType },
            { "list", DbType.String, list },
            { "onlyListItems", DbType.Boolean, onlyListItems }
         };
         db.ExecuteCommand(nameof(WFV_UpdateBProcAttribute), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Removes the attribute definition by its id alone. As with the update, no result is
      /// returned.
      /// </summary>
      public static void WFV_DeleteBProcAttribute(this DbSession db, int id)
      {
         const string MSSQL = "exec dbo.prDeleteBProcAttribute @p_id = :id:";
         const string PGSQL = "exec dt_wf.prDeleteBProcAttribute(p_id => :id:);";
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, id }
         };
         db.ExecuteCommand(nameof(WFV_DeleteBProcAttribute), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The parameter set is empty, so the SQL Server call takes no arguments. The PostgreSQL text
      /// names only the cursor pCr, which is not among the parameters built here. The query is
      /// typed by DtoWFV_GetBProcAttributes and is not run until the executor runs it.
      /// </summary>
      public static T WFV_GetBProcAttributes<T>(this DbSession db, Func<IDbQuery<DtoWFV_GetBProcAttributes>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBProcAttributes";
         const string PGSQL = "exec dt_wf.prGetBProcAttributes(cr => :pCr:);";
         return executor(db.CreateQuery<DtoWFV_GetBProcAttributes>(nameof(WFV_GetBProcAttributes), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> The stages given to the session's user (or to a role of his) not yet marked received: one row of type 2 for modes 0 and 2. </summary>
      public static T WFV_GetUnreceivedTasksQuant<T>(this DbSession db, int mode, Func<IDbQuery, T> executor)
      {
         // mode is sent to @p_inMode as given; this method does not compare it with 0 or 2 before
         // the call.
         const string MSSQL = "exec dbo.prGetUnreceivedTasksQuant @p_inMode = :mode:";
         const string PGSQL = "exec dt_wf.prGetUnreceivedTasksQuant(p_inMode => :mode:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "mode", DbType.Int32, mode }
         };
         // The query is untyped IDbQuery, unlike the attribute list above, so the executor reads
         // the rows' columns by itself.
         return executor(db.CreateQuery(nameof(WFV_GetUnreceivedTasksQuant), MSSQL, PGSQL, parameters));
      }

      /// <summary> stageIds: four big-endian bytes each; mode is the mark the session's user sets on them. </summary>
      public static void WFV_SetReceivedStages(this DbSession db, byte[] stageIds, int mode)
      {
         // stageIds travels as a single DbType.Binary value, so a whole set of stages costs one
         // call. For stages 1 and 258 the bytes are 00 00 00 01 00 00 01 02, eight bytes for two
         // ids.
         const string MSSQL = "exec dbo.prSetReceivedStages @p_binIds = :ids:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_wf.prSetReceivedStages(p_binIds => :ids:, p_inMode => :mode:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, stageIds },
            { "mode", DbType.Int32, mode }
         };
         db.ExecuteCommand(nameof(WFV_SetReceivedStages), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// A letter of the process from the session's user: to (0) the role recRole or the user recUser, (1) the process's
      /// owner, (2) its auditors, (3) the executors of the stage (0: of the stages in work, -1: of those done). The new
      /// letter's id; 0 when there is no recipient.
      /// </summary>
      public static int WFV_SendLetter(this DbSession db, int routeId, int stageId, int? authorRoleId, int to, int? recRoleId, int? recUserId,
         string subject, string body, string letterType)
      {
         // authorRoleId, recRoleId and recUserId are nullable and bound as Int32. Both recipient
         // ids are sent whatever `to` is, so choosing between them is left to the procedure.
         const string MSSQL = "exec dbo.prSendLetter @p_inIdRoute = :route:, @p_inIdStage = :stage:, @p_inIdAuthorRole = :authorRole:, @p_inTo = :to:, @p_inIdRecRole = :recRole:, @p_inIdRecUser = :recUser:, @p_stSubject = :subject:, @p_stBody = :body:, @p_stType = :type:, @p_inIdLetter = :pResult: out";
         const string PGSQL = "exec dt_wf.prSendLetter(p_inIdRoute => :route:, p_inIdStage => :stage:, p_inIdAuthorRole => :authorRole:, p_inTo => :to:, p_inIdRecRole => :recRole:, p_inIdRecUser => :recUser:, p_stSubject => :subject:, p_stBody => :body:, p_stType => :type:, p_inIdLetter => :pResult:);";
         var parameters = new QueryParameters
         {
            { "route", DbType.Int32, routeId },
            { "stage", DbType.Int32, stageId },
            { "authorRole", DbType.Int32, authorRoleId },
            { "to", DbType.Int32, to },
            { "recRole", DbType.Int32, recRoleId },
            { "recUser", DbType.Int32, recUserId },
            { "subject", DbType.String, subject },
            { "body", DbType.String, body },
            { "type", DbType.String, letterType },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // A caller has to test the returned id for 0 itself, because nothing here turns that case
         // into an exception.
         return db.ExecuteCommand(nameof(WFV_SendLetter), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static T WFV_GetAltUsersForMissingUser<T>(this DbSession db, string missingUser, Func<IDbQuery, T> executor)
      {
         // The absent user is named by a string, not an id. The same form is used by the other
         // replacement lookups that take a user name.
         const string MSSQL = "exec dbo.prGetAltUsersForMissingUser @p_stMissingUser = :user:";
         const string PGSQL = "exec dt_wf.prGetAltUsersForMissingUser(p_stMissingUser => :user:, cr => :pCr:);";
         var parameters = new QueryParameters { { "user", DbType.String, missingUser } };
         return executor(db.CreateQuery(nameof(WFV_GetAltUsersForMissingUser), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetReplListForDepartment<T>(this DbSession db, int depId, Func<IDbQuery, T> executor)
      {
         // depId is a plain int and is sent as the only argument. The caller's executor reads the
         // resulting rows.
         const string MSSQL = "exec dbo.prGetReplListForDepartment @p_inIdDep = :dep:";
         const string PGSQL = "exec dt_wf.prGetReplListForDepartment(p_inIdDep => :dep:, cr => :pCr:);";
         var parameters = new QueryParameters { { "dep", DbType.Int32, depId } };
         return executor(db.CreateQuery(nameof(WFV_GetReplListForDepartment), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetReplListForUser<T>(this DbSession db, string userName, bool isMissing, Func<IDbQuery, T> executor)
      {
         // userName and the isMissing flag are both sent, isMissing bound as Boolean. The
         // PostgreSQL call adds the cursor pCr, which is not in the set.
         const string MSSQL = "exec dbo.prGetReplListForUser @p_stUserName = :user:, @p_biIsMissing = :isMissing:";
         const string PGSQL = "exec dt_wf.prGetReplListForUser(p_stUserName => :user:, p_biIsMissing => :isMissing:, cr => :pCr:);";
         var parameters = new QueryParameters { { "user", DbType.String, userName }, { "isMissing", DbType.Boolean, isMissing } };
         return executor(db.CreateQuery(nameof(WFV_GetReplListForUser), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetReplacementInfo<T>(this DbSession db, int replId, Func<IDbQuery<DtoGetReplacementInfo>, T> executor)
      {
         // The query is typed by DtoGetReplacementInfo, keyed by the replacement id that
         // WFV_CreateUserReplacement returns.
         const string MSSQL = "exec dbo.prGetReplacementInfo @p_inIdRepl = :repl:";
         const string PGSQL = "exec dt_wf.prGetReplacementInfo(p_inIdRepl => :repl:, cr => :pCr:);";
         var parameters = new QueryParameters { { "repl", DbType.Int32, replId } };
         return executor(db.CreateQuery<DtoGetReplacementInfo>(nameof(WFV_GetReplacementInfo), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetWFTasksOfUser<T>(this DbSession db, string userName, string filter, Func<IDbQuery, T> executor)
      {
         // filter is passed through as a string with userName. Nothing here parses or validates
         // it.
         const string MSSQL = "exec dbo.prGetWFTasksOfUser @p_stUserName = :user:, @p_stFilter = :filter:";
         const string PGSQL = "exec dt_wf.prGetWFTasksOfUser(p_stUserName => :user:, p_stFilter => :filter:, cr => :pCr:);";
         var parameters = new QueryParameters { { "user", DbType.String, userName }, { "filter", DbType.String, filter } };
         return executor(db.CreateQuery(nameof(WFV_GetWFTasksOfUser), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetBProcOfUser<T>(this DbSession db, string userName, string filter, Func<IDbQuery, T> executor)
      {
         // Same argument pair as WFV_GetWFTasksOfUser, aimed at a different procedure.
         const string MSSQL = "exec dbo.prGetBProcOfUser @p_stUserName = :user:, @p_stFilter = :filter:";
         const string PGSQL = "exec dt_wf.prGetBProcOfUser(p_stUserName => :user:, p_stFilter => :filter:, cr => :pCr:);";
         var parameters = new QueryParameters { { "user", DbType.String, userName }, { "filter", DbType.String, filter } };
         return executor(db.CreateQuery(nameof(WFV_GetBProcOfUser), MSSQL, PGSQL, parameters));
      }

      /// <summary> stageIds, bprocIds: four big-endian bytes each. The new replacement's id. </summary>
      public static int WFV_CreateUserReplacement(this DbSession db, string missingUser, string altUser, DateTime? dateEnd, byte[] stageIds, byte[] bprocIds)
      {
         // dateEnd is nullable and bound as DateTime2, which keeps .NET's full DateTime range and
         // precision on SQL Server. stageIds and bprocIds are packed like the ids in
         // WFV_SetReceivedStages, so two stages take eight bytes.
         const string MSSQL = "exec dbo.prCreateUserReplacement @p_stMissingUser = :missing:, @p_stAltUser = :alt:, @p_dtEnd = :dateEnd:, @p_binStageIds = :stages:, @p_binBProcIds = :bprocs:, @p_inIdRepl = :pResult: out";
         const string PGSQL = "exec dt_wf.prCreateUserReplacement(p_stMissingUser => :missing:, p_stAltUser => :alt:, p_dtEnd => :dateEnd:, p_binStageIds => :stages:, p_binBProcIds => :bprocs:, p_inIdRepl => :pResult:);";
         var parameters = new QueryParameters
         {
            { "missing", DbType.String, missingUser },
            { "alt", DbType.String, altUser },
            { "dateEnd", DbType.DateTime2, dateEnd },
            { "stages", DbType.Binary, stageIds },
            { "bprocs", DbType.Binary, bprocIds },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The new replacement's id comes back in pResult. It is the value that
         // WFV_DropUserReplacement, WFV_GetReplacementInfo and WFV_GetRightListOfReplacement take
         // as replId.
         return db.ExecuteCommand(nameof(WFV_CreateUserReplacement), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static void WFV_DropUserReplacement(this DbSession db, int replId)
      {
         // Drops by replacement id only, with no check or result here.
         const string MSSQL = "exec dbo.prDropUserReplacement @p_inIdRepl = :repl:";
         const string PGSQL = "exec dt_wf.prDropUserReplacement(p_inIdRepl => :repl:);";
         db.ExecuteCommand(nameof(WFV_DropUserReplacement), MSSQL, PGSQL, new QueryParameters { { "repl", DbType.Int32, replId } });
      }

      public static T WFV_GetRightListOfMissingUser<T>(this DbSession db, string missingUser, Func<IDbQuery<DtoGetRightListOfMissingUser>, T> executor)
      {
         // The query is typed by DtoGetRightListOfMissingUser and keyed by the absent user's name.
         const string MSSQL = "exec dbo.prGetRightListOfMissingUser @p_stMissingUser = :user:";
         const string PGSQL = "exec dt_wf.prGetRightListOfMissingUser(p_stMissingUser => :user:, cr => :pCr:);";
         var parameters = new QueryParameters { { "user", DbType.String, missingUser } };
         return executor(db.CreateQuery<DtoGetRightListOfMissingUser>(nameof(WFV_GetRightListOfMissingUser), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetRightListOfReplacement<T>(this DbSession db, int replId, string filter, Func<IDbQuery<DtoGetRightListOfReplacement>, T> executor)
      {
         // Takes a replacement id plus a filter string, and builds a query typed by
         // DtoGetRightListOfReplacement.
         const string MSSQL = "exec dbo.prGetRightListOfReplacement @p_inIdRepl = :repl:, @p_stFilter = :filter:";
         const string PGSQL = "exec dt_wf.prGetRightListOfReplacement(p_inIdRepl => :repl:, p_stFilter => :filter:, cr => :pCr:);";
         var parameters = new QueryParameters { { "repl", DbType.Int32, replId }, { "filter", DbType.String, filter } };
         return executor(db.CreateQuery<DtoGetRightListOfReplacement>(nameof(WFV_GetRightListOfReplacement), MSSQL, PGSQL, parameters));
      }

      /// <summary> subscribers: four big-endian bytes each. The new note's id; its author is the session's user. </summary>
      public static int PROC_CreateNote(this DbSession db, int objectCode, int objectId, int parentId, string attachments, string text, bool notify, byte[] subscribers)
      {
         // Note commands use the dt_notes schema on PostgreSQL rather than dt_wf. A procedure
         // moved between schemas therefore needs both texts edited. objectCode and objectId
         // identify the object the note belongs to, and PROC_GetNotes lists notes by the same
         // pair.
         const string MSSQL = "exec dbo.prCreateNote @p_inObjectCode = :code:, @p_inIdObject = :object:, @p_inIdParent = :parent:, @p_stAttachments = :attachments:, @p_stText = :text:, @p_biNotify = :notify:, @p_binSubscribers = :subscribers:, @p_inIdNote = :pResult: out";
         const string PGSQL = "exec dt_notes.prCreateNote(p_inObjectCode => :code:, p_inIdObject => :object:, p_inIdParent => :parent:, p_stAttachments => :attachments:, p_stText => :text:, p_biNotify => :notify:, p_binSubscribers => :subscribers:, p_inIdNote => :pResult:);";
         // subscribers is one packed binary value; for users 5 and 7 it is 00 00 00 05 00 00 00
         // 07. Single subscribers are added or removed later by PROC_AddNoteSubscriber and
         // PROC_DeleteNoteSubscriber.
         var parameters = new QueryParameters
         {
            { "code", DbType.Int32, objectCode },
            { "object", DbType.Int32, objectId },
            { "parent", DbType.Int32, parentId },
            { "attachments", DbType.String, attachments },
            { "text", DbType.String, text },
            { "notify", DbType.Boolean, notify },
            { "subscribers", DbType.Binary, subscribers },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // Returns the id read from pResult. Later note calls take this id as idNote.
         return db.ExecuteCommand(nameof(PROC_CreateNote), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static T PROC_GetNotes<T>(this DbSession db, int objectCode, int objectId, Func<IDbQuery, T> executor)
      {
         // Takes the same code and object pair given to PROC_CreateNote. The rows go to the
         // caller's executor untyped.
         const string MSSQL = "exec dbo.prGetNotes @p_inObjectCode = :code:, @p_inIdObject = :object:";
         const string PGSQL = "exec dt_notes.prGetNotes(p_inObjectCode => :code:, p_inIdObject => :object:, cr => :pCr:);";
         var parameters = new QueryParameters { { "code", DbType.Int32, objectCode }, { "object", DbType.Int32, objectId } };
         return executor(db.CreateQuery(nameof(PROC_GetNotes), MSSQL, PGSQL, parameters));
      }

      public static void PROC_UpdateNote(this DbSession db, int idNote, string text, string attachments)
      {
         // Sends the new text and the attachments string for one note, with nothing read back.
         const string MSSQL = "exec dbo.prUpdateNote @p_inIdNote = :note:, @p_stText = :text:, @p_stAttachments = :attachments:";
         const string PGSQL = "exec dt_notes.prUpdateNote(p_inIdNote => :note:, p_stText => :text:, p_stAttachments => :attachments:);";
         var parameters = new QueryParameters { { "note", DbType.Int32, idNote }, { "text", DbType.String, text }, { "attachments", DbType.String, attachments } };
         db.ExecuteCommand(nameof(PROC_UpdateNote), MSSQL, PGSQL, parameters);
      }

      /// <summary> The note goes with its replies. </summary>
      public static void PROC_DeleteNote(this DbSession db, int idNote)
      {
         // Only the note id is sent, so removing the replies is left entirely to the procedure in
         // this one call.
         const string MSSQL = "exec dbo.prDeleteNote @p_inIdNote = :note:";
         const string PGSQL = "exec dt_notes.prDeleteNote(p_inIdNote => :note:);";
         db.ExecuteCommand(nameof(PROC_DeleteNote), MSSQL, PGSQL, new QueryParameters { { "note", DbType.Int32, idNote } });
      }

      public static void PROC_CloseNote(this DbSession db, int idNote)
      {
         // Closes by note id alone, separately from PROC_UpdateNoteState, which sets an explicit
         // state value.
         const string MSSQL = "exec dbo.prCloseNote @p_inIdNote = :note:";
         const string PGSQL = "exec dt_notes.prCloseNote(p_inIdNote => :note:);";
         db.ExecuteCommand(nameof(PROC_CloseNote), MSSQL, PGSQL, new QueryParameters { { "note", DbType.Int32, idNote } });
      }

      public static void PROC_UpdateNoteState(this DbSession db, int idNote, int state)
      {
         // state is an int passed as given; this method checks no range.
         const string MSSQL = "exec dbo.prUpdateNoteState @p_inIdNote = :note:, @p_inState = :state:";
         const string PGSQL = "exec dt_notes.prUpdateNoteState(p_inIdNote => :note:, p_inState => :state:);";
         db.ExecuteCommand(nameof(PROC_UpdateNoteState), MSSQL, PGSQL, new QueryParameters { { "note", DbType.Int32, idNote }, { "state", DbType.Int32, state } });
      }

      public static void PROC_SetNoteNotifySetting(this DbSession db, int idNote, bool notify)
      {
         // Changes only the notify flag, bound as Boolean, that PROC_CreateNote first set.
         const string MSSQL = "exec dbo.prSetNoteNotifySetting @p_inIdNote = :note:, @p_biNotify = :notify:";
         const string PGSQL = "exec dt_notes.prSetNoteNotifySetting(p_inIdNote => :note:, p_biNotify => :notify:);";
         db.ExecuteCommand(nameof(PROC_SetNoteNotifySetting), MSSQL, PGSQL, new QueryParameters { { "note", DbType.Int32, idNote }, { "notify", DbType.Boolean, notify } });
      }

      public static void PROC_AddNoteSubscriber(this DbSession db, int idNote, int idUser)
      {
         // Adds one user by id per call, while PROC_CreateNote takes a packed list of them.
         const string MSSQL = "exec dbo.prAddNoteSubscriber @p_inIdNote = :note:, @p_inIdUser = :user:";
         const string PGSQL = "exec dt_notes.prAddNoteSubscriber(p_inIdNote => :note:, p_inIdUser => :user:);";
         db.ExecuteCommand(nameof(PROC_AddNoteSubscriber), MSSQL, PGSQL, new QueryParameters { { "note", DbType.Int32, idNote }, { "user", DbType.Int32, idUser } });
      }

      public static void PROC_DeleteNoteSubscriber(this DbSession db, int idNote, int idUser)
      {
         // Removes one user from the note, using the same note and user pair as the add call.
         const string MSSQL = "exec dbo.prDeleteNoteSubscriber @p_inIdNote = :note:, @p_inIdUser = :user:";
         const string PGSQL = "exec dt_notes.prDeleteNoteSubscriber(p_inIdNote => :note:, p_inIdUser => :user:);";
         db.ExecuteCommand(nameof(PROC_DeleteNoteSubscriber), MSSQL, PGSQL, new QueryParameters { { "note", DbType.Int32, idNote }, { "user", DbType.Int32, idUser } });
      }

      public static void PROC_SetNoteImage(this DbSession db, int idNote, int idAltView, byte[] image)
      {
         // The image goes as one binary parameter alongside the note id and idAltView.
         const string MSSQL = "exec dbo.prSetNoteImage @p_inIdNote = :note:, @p_inIdAltView = :altView:, @p_imImage = :image:";
         const string PGSQL = "exec dt_notes.prSetNoteImage(p_inIdNote => :note:, p_inIdAltView => :altView:, p_imImage => :image:);";
         var parameters = new QueryParameters { { "note", DbType.Int32, idNote }, { "altView", DbType.Int32, idAltView }, { "image", DbType.Binary, image } };
         db.ExecuteCommand(nameof(PROC_SetNoteImage), MSSQL, PGSQL, parameters);
      }

      public static int PROC_UploadNoteAttachment(this DbSession db, int idNote, byte[] body, string name, string extension)
      {
         // The whole body is bound as one DbType.Binary value, so it must be held in memory in
         // full before the call.
         const string MSSQL = "exec dbo.prUploadNoteAttachment @p_inIdNote = :note:, @p_imBody = :body:, @p_stName = :name:, @p_stExtension = :extension:, @p_inId = :pResult: out";
         const string PGSQL = "exec dt_notes.prUploadNoteAttachment(p_inIdNote => :note:, p_imBody => :body:, p_stName => :name:, p_stExtension => :extension:, p_inId => :pResult:);";
         var parameters = new QueryParameters
         {
            { "note", DbType.Int32, idNote },
            { "body", DbType.Binary, body },
            { "name", DbType.String, name },
            { "extension", DbType.String, extension },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         // The new attachment's id from pResult is what PROC_DeleteNoteAttachment and
         // PROC_GetNoteAttachmentBody take as id.
         return db.ExecuteCommand(nameof(PROC_UploadNoteAttachment), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      public static void PROC_DeleteNoteAttachment(this DbSession db, int id)
      {
         // Removes by the attachment's own id, not the note's.
         const string MSSQL = "exec dbo.prDeleteNoteAttachment @p_inId = :id:";
         const string PGSQL = "exec dt_notes.prDeleteNoteAttachment(p_inId => :id:);";
         db.ExecuteCommand(nameof(PROC_DeleteNoteAttachment), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, id } });
      }

      /// <summary> noteIds: four big-endian bytes each; the attachments without their bodies. </summary>
      public static T PROC_GetNotesAttachmentsList<T>(this DbSession db, byte[] noteIds, Func<IDbQuery<DtosuGetNotesAttachmentsList>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNotesAttachmentsList @p_binIds = :ids:";
         const string PGSQL = "exec dt_notes.prGetNotesAttachmentsList(p_binIds => :ids:, cr => :pCr:);";
         // noteIds is packed four bytes per note, so several notes' attachment lists come back
         // from one query typed by DtosuGetNotesAttachmentsList.
         return executor(db.CreateQuery<DtosuGetNotesAttachmentsList>(nameof(PROC_GetNotesAttachmentsList), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.Binary, noteIds } }));
      }

      public static byte[] PROC_GetNoteAttachmentBody(this DbSession db, int id)
      {
         // This method runs the query itself instead of taking an executor, so the body is read
         // inside this call.
         const string MSSQL = "exec dbo.prGetNoteAttachmentBody @p_inId = :id:";
         const string PGSQL = "exec dt_notes.prGetNoteAttachmentBody(p_inId => :id:, cr => :pCr:);";
         // Reads only the first row's first column. It returns null both when there is no row and
         // when that column is NULL, so the caller cannot tell those cases apart. The cast to
         // byte[] throws InvalidCastException if the column holds anything other than a byte
         // array.
         return db.CreateQuery(nameof(PROC_GetNoteAttachmentBody), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, id } })
            .ExecuteReader(reader => reader.Read() && !reader.IsDBNull(0) ? (byte[])reader.GetValue(0) : null);
      }
   }
}
