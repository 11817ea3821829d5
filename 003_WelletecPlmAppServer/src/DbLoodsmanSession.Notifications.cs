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
         const string MSSQL = "exec dbo.prGetNotifies";
         const string PGSQL = "exec dt_notify.prGetNotifies(cr => :pCr:);";
         return executor(db.CreateQuery<DtoDA_GetNotifies>(nameof(DA_GetNotifies), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> userType 1: the users proper, without the stand-ins of missing users. </summary>
      public static T WFV_GetUserList<T>(this DbSession db, int userType, Func<IDbQuery<DtoWFV_GetUserList>, T> executor)
      {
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
         const string MSSQL = "exec dbo.prGetInfoAboutCurrentUser";
         const string PGSQL = "exec md_types.prGetInfoAboutCurrentUser(cr => :pCr:);";
         return executor(db.CreateQuery<DtoMD_GetInfoAboutCurrentUser>(nameof(MD_GetInfoAboutCurrentUser), MSSQL, PGSQL, new QueryParameters()));
      }

      /// <summary> A user by login, whatever its case. </summary>
      public static T MD_GetInfoAboutUser<T>(this DbSession db, string userName, Func<IDbQuery<DtoMD_GetInfoAboutUser>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetInfoAboutUser @p_stUserName = :pUserName:";
         const string PGSQL = "exec md_types.prGetInfoAboutUser(p_stUserName => :pUserName:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pUserName", DbType.String, userName }
         };
         return executor(db.CreateQuery<DtoMD_GetInfoAboutUser>(nameof(MD_GetInfoAboutUser), MSSQL, PGSQL, parameters));
      }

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
         const string MSSQL = "exec dbo.prGetUsersAndRolesForNotify @p_inCode = :pCode:, @p_binUsers = :pUsers:";
         const string PGSQL = "exec md_notify.prGetUsersAndRolesForNotify(p_inCode => :pCode:, p_binUsers => :pUsers:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "pCode", DbType.Int32, code },
            { "pUsers", DbType.Binary, users }
         };
         return executor(db.CreateQuery<DtoWFV_GetUsersAndRolesForNotify>(nameof(WFV_GetUsersAndRolesForNotify), MSSQL, PGSQL, parameters));
      }
   }
}
