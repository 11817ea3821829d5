namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/DbAdministratorSystem (Database/sysadmin.sql): the journal of operations and the clean-up
   /// of broken links of the database's file store.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> Dates null: open bounds; users and operations comma-separated, empty: all. </summary>
      public static T DbAdmin_OpenJournal2<T>(this DbSession db, DateTime? dateStart, DateTime? dateEnd, string objectMask,
         string users, string operations, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prOpenJournal2 @p_dtStart = :start:, @p_dtEnd = :end:, @p_stObjectMask = :mask:, @p_stUsers = :users:, @p_stOperations = :operations:";
         const string PGSQL = "exec dt_journal.prOpenJournal2(p_dtStart => :start:, p_dtEnd => :end:, p_stObjectMask => :mask:, p_stUsers => :users:, p_stOperations => :operations:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "start", DbType.DateTime2, dateStart },
            { "end", DbType.DateTime2, dateEnd },
            { "mask", DbType.String, objectMask },
            { "users", DbType.String, users },
            { "operations", DbType.String, operations }
         };
         return executor(db.CreateQuery(nameof(DbAdmin_OpenJournal2), MSSQL, PGSQL, parameters));
      }

      /// <summary> 0: the file went (its content was missing), 1: no such file, 2: its content is there. </summary>
      public static int DbAdmin_CleanupBrokenLink(this DbSession db, int fileId)
      {
         const string MSSQL = "exec dbo.prCleanupBrokenLink @p_inIdFile = :file:, @p_inResult = :pResult: out";
         const string PGSQL = "exec dt_objects.prCleanupBrokenLink(p_inIdFile => :file:, p_inResult => :pResult:);";
         var parameters = new QueryParameters
         {
            { "file", DbType.Int32, fileId },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(DbAdmin_CleanupBrokenLink), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }
   }
}
