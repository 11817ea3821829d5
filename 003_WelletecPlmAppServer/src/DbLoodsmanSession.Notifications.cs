/*
 * Reads notices, users, notes and workflow data as typed queries. Each method pairs a SQL Server
 * and a PostgreSQL call of one procedure, binds any arguments, hands an IDbQuery over a Dto row
 * type to the caller's executor, and returns what the executor returns. On PostgreSQL the
 * procedures are spread over dt_notify, dt_notes, dt_wf, md_types and md_notify, while on SQL
 * Server all of them are in dbo. WFV_GetUsersAndRolesForNotify is the one method that takes packed
 * binary input. No state is shared between these methods.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of the notifications (Notification/*): the pending notices of object events, the workflow's
   /// user list, the users' own data, notes with their subscribers and the recipients the notify settings let through.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> The notices not yet taken; each is handed out once. </summary>
      public static T DA_GetNotifies<T>(this DbSession db, Func<IDbQuery<DtoDA_GetNotifies>, T> executor)
      {
         // No arguments are passed, so the procedure decides which notices are pending. Since each
         // notice is handed out once, rows the executor does not handle are not offered again by a
         // later call.
         const string MSSQL = "exec dbo.prGetNotifies";
         const string PGSQL = "exec dt_notify.prGetNotifies(cr => :pCr:);";
         return executor(db.CreateQuery<DtoDA_GetNotifies>(nameof(DA_GetNotifies), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> userType 1: the users proper, without the stand-ins of missing users. </summary>
      public static T WFV_GetUserList<T>(this DbSession db, int userType, Func<IDbQuery<DtoWFV_GetUserList>, T> executor)
      {
         // userType is sent unchecked. Values other than 1 reach the procedure unchanged, and this
         // method gives them no meaning.
         const string MSSQL = "exec dbo.prWFGetUserList @p_inUserType = :pUserType:";
         const string PGSQL = "exec md_types.prWFGetUserList(p_inUserType => :pUserType:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pUserType", DbType.Int32, userType }
         };
         return executor(db.CreateQuery<DtoWFV_GetUserList>(nameof(WFV_GetUserList), MSSQL, PGSQL, parameters));
      }

      /// <summary> The session's user (none before a login). </summary>
      public static T MD_GetInfoAboutCurrentUser<T>(this DbSession db, Func<IDbQuery<DtoMD_GetInfoAboutCurrentUser>, T> executor)
      {
         // No user id is passed, so the row depends only on who is logged in on this DbSession.
         const string MSSQL = "exec dbo.prGetInfoAboutCurrentUser";
         const string PGSQL = "exec md_types.prGetInfoAboutCurrentUser(cr => :pCr:);";
         return executor(db.CreateQuery<DtoMD_GetInfoAboutCurrentUser>(nameof(MD_GetInfoAboutCurrentUser), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> A user by login, whatever its case. </summary>
      public static T MD_GetInfoAboutUser<T>(this DbSession db, string userName, Func<IDbQuery<DtoMD_GetInfoAboutUser>, T> executor)
      {
         // Nothing here changes the case of userName, so the case-insensitive match happens beyond
         // this method.
         const string MSSQL = "exec dbo.prGetInfoAboutUser @p_stUserName = :pUserName:";
         const string PGSQL = "exec md_types.prGetInfoAboutUser(p_stUserName => :pUserName:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pUserName", DbType.String, userName }
         };
         return executor(db.CreateQuery<DtoMD_GetInfoAboutUser>(nameof(MD_GetInfoAboutUser), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// PROC_GetNote and PROC_GetNoteSubscribers take the same note id and both call dt_notes. A
      /// note and its subscribers come from two separate calls.
      /// </summary>
      public static T PROC_GetNote<T>(this DbSession db, int idNote, Func<IDbQuery<DtoPROC_GetNote>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNote @p_inIdNote = :pIdNote:";
         const string PGSQL = "exec dt_notes.prGetNote(p_inIdNote => :pIdNote:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdNote", DbType.Int32, idNote }
         };
         return executor(db.CreateQuery<DtoPROC_GetNote>(nameof(PROC_GetNote), MSSQL, PGSQL, parameters));
      }

      public static T PROC_GetNoteSubscribers<T>(this DbSession db, int idNote, Func<IDbQuery<DtoPROC_GetNoteSubscribers>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNoteSubscribers @p_inIdNote = :pIdNote:";
         const string PGSQL = "exec dt_notes.prGetNoteSubscribers(p_inIdNote => :pIdNote:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdNote", DbType.Int32, idNote }
         };
         return executor(db.CreateQuery<DtoPROC_GetNoteSubscribers>(nameof(PROC_GetNoteSubscribers), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// users: a user id and its TBPRoles flags, four big-endian bytes each (ConvertEx.ToBigEndian); the rows keep
      /// the flags that md_notify's settings of the event code notify and the user does not ignore.
      /// </summary>
      public static T WFV_GetUsersAndRolesForNotify<T>(this DbSession db, int code, byte[] users, Func<IDbQuery<DtoWFV_GetUsersAndRolesForNotify>, T> executor)
      {
         // code selects the md_notify settings that are checked, and users carries the candidates,
         // so the rows returned are a subset of the pairs sent in.
         const string MSSQL = "exec dbo.prGetUsersAndRolesForNotify @p_inCode = :pCode:, @p_binUsers = :pUsers:";
         const string PGSQL = "exec md_notify.prGetUsersAndRolesForNotify(p_inCode => :pCode:, p_binUsers => :pUsers:, cr => :pCr:);";
         // For user 5 with flags 3, the eight bytes are 00 00 00 05 00 00 00 03, and two users
         // make sixteen bytes. The array goes as DbType.Binary with no check of its length here.
         var parameters = new QueryParameters
         {
            { "pCode", DbType.Int32, code },
            { "pUsers", DbType.Binary, users }
         };
         return executor(db.CreateQuery<DtoWFV_GetUsersAndRolesForNotify>(nameof(WFV_GetUsersAndRolesForNotify), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetBPInfo<T>(this DbSession db, int idBProc, Func<IDbQuery<DtoWFV_GetBPInfo>, T> executor)
      {
         // This method, WFV_GetRouteTasks, WFV_GetBProcAuditors and WFV_GetAttachDocListIntoBP all
         // take a process id and call dt_wf procedures.
         const string MSSQL = "exec dbo.prGetBPInfo @p_inIdBProc = :pIdBProc:";
         const string PGSQL = "exec dt_wf.prGetBPInfo(p_inIdBProc => :pIdBProc:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdBProc", DbType.Int32, idBProc }
         };
         return executor(db.CreateQuery<DtoWFV_GetBPInfo>(nameof(WFV_GetBPInfo), MSSQL, PGSQL, parameters));
      }

      /// <summary> One row per executor of the stage. </summary>
      public static T WFV_GetInfoAboutStage<T>(this DbSession db, int idStage, Func<IDbQuery<DtoWFV_GetInfoAboutStage>, T> executor)
      {
         // Takes a stage id, where WFV_GetRouteTasks below takes the process id.
         const string MSSQL = "exec dbo.prGetInfoAboutStage @p_inIdStage = :pIdStage:";
         const string PGSQL = "exec dt_wf.prGetInfoAboutStage(p_inIdStage => :pIdStage:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdStage", DbType.Int32, idStage }
         };
         return executor(db.CreateQuery<DtoWFV_GetInfoAboutStage>(nameof(WFV_GetInfoAboutStage), MSSQL, PGSQL, parameters));
      }

      /// <summary> One row per executor of each stage of the process. </summary>
      public static T WFV_GetRouteTasks<T>(this DbSession db, int idBProc, Func<IDbQuery<DtoWFV_GetRouteTasks>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetRouteTasks @p_inIdBProc = :pIdBProc:";
         const string PGSQL = "exec dt_wf.prGetRouteTasks(p_inIdBProc => :pIdBProc:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdBProc", DbType.Int32, idBProc }
         };
         return executor(db.CreateQuery<DtoWFV_GetRouteTasks>(nameof(WFV_GetRouteTasks), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetBProcAuditors<T>(this DbSession db, int idBProc, Func<IDbQuery<DtoWFV_GetBProcAuditors>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBProcAuditors @p_inIdBProc = :pIdBProc:";
         const string PGSQL = "exec dt_wf.prGetBProcAuditors(p_inIdBProc => :pIdBProc:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdBProc", DbType.Int32, idBProc }
         };
         return executor(db.CreateQuery<DtoWFV_GetBProcAuditors>(nameof(WFV_GetBProcAuditors), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// A role id goes to dt_wf here, while a group id goes to md_types in CVI_GetUserListForGroup
      /// below, each with its own Dto.
      /// </summary>
      public static T WFV_GetUserListForRole<T>(this DbSession db, int idRole, Func<IDbQuery<DtoWFV_GetUserListForRole>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetUserListForRole @p_inIdRole = :pIdRole:";
         const string PGSQL = "exec dt_wf.prGetUserListForRole(p_inIdRole => :pIdRole:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdRole", DbType.Int32, idRole }
         };
         return executor(db.CreateQuery<DtoWFV_GetUserListForRole>(nameof(WFV_GetUserListForRole), MSSQL, PGSQL, parameters));
      }

      public static T CVI_GetUserListForGroup<T>(this DbSession db, int idGroup, Func<IDbQuery<DtoCVI_GetUserListForGroup>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetUserListForGroup @p_inIdGroup = :pIdGroup:";
         const string PGSQL = "exec md_types.prGetUserListForGroup(p_inIdGroup => :pIdGroup:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdGroup", DbType.Int32, idGroup }
         };
         return executor(db.CreateQuery<DtoCVI_GetUserListForGroup>(nameof(CVI_GetUserListForGroup), MSSQL, PGSQL, parameters));
      }

      public static T WFV_GetAttachDocListIntoBP<T>(this DbSession db, int idBProc, Func<IDbQuery<DtoWFV_GetAttachDocListIntoBP>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAttachDocListIntoBP @p_inIdBProc = :pIdBProc:";
         const string PGSQL = "exec dt_wf.prGetAttachDocListIntoBP(p_inIdBProc => :pIdBProc:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdBProc", DbType.Int32, idBProc }
         };
         return executor(db.CreateQuery<DtoWFV_GetAttachDocListIntoBP>(nameof(WFV_GetAttachDocListIntoBP), MSSQL, PGSQL, parameters));
      }

      /// <summary> The versions attached to a stage, in the rows of the process's list. </summary>
      public static T WFV_GetAttachDocListIntoStage<T>(this DbSession db, int idStage, Func<IDbQuery<DtoWFV_GetAttachDocListIntoBP>, T> executor)
      {
         // The row type is shared with WFV_GetAttachDocListIntoBP, but the label given to
         // CreateQuery is this method's own name. The two queries therefore keep separate labels
         // while mapping into the same Dto.
         const string MSSQL = "exec dbo.prGetAttachDocListIntoStage @p_inIdStage = :pIdStage:";
         const string PGSQL = "exec dt_wf.prGetAttachDocListIntoStage(p_inIdStage => :pIdStage:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pIdStage", DbType.Int32, idStage }
         };
         return executor(db.CreateQuery<DtoWFV_GetAttachDocListIntoBP>(nameof(WFV_GetAttachDocListIntoStage), MSSQL, PGSQL, parameters));
      }
   }
}
