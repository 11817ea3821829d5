namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/DbAdministratorSystem (Database/sysadmin.sql): the journal of operations and the database's
   /// file store (the clean-up of broken links, its contents and their recorded size and checksum, junk, backups).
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

      /// <summary> type: 0 the versions' files, 1 the views, -1 both; id 0: all of them. </summary>
      public static T DbAdmin_GetStoreContents<T>(this DbSession db, int type, int id, Func<IDbQuery<DtoDbAdmin_StoreContent>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetStoreContents @p_inType = :type:, @p_inId = :id:";
         const string PGSQL = "exec dt_objects.prGetStoreContents(p_inType => :type:, p_inId => :id:, cr => :pCr:);";
         var parameters = new QueryParameters { { "type", DbType.Int32, type }, { "id", DbType.Int32, id } };
         return executor(db.CreateQuery<DtoDbAdmin_StoreContent>(nameof(DbAdmin_GetStoreContents), MSSQL, PGSQL, parameters));
      }

      public static void DbAdmin_SetStoreContentMetadata(this DbSession db, int type, int id, long size, long crc)
      {
         const string MSSQL = "exec dbo.prSetStoreContentMetadata @p_inType = :type:, @p_inId = :id:, @p_inSize = :size:, @p_inCrc = :crc:";
         const string PGSQL = "exec dt_objects.prSetStoreContentMetadata(p_inType => :type:, p_inId => :id:, p_inSize => :size:, p_inCrc => :crc:);";
         var parameters = new QueryParameters
         {
            { "type", DbType.Int32, type },
            { "id", DbType.Int32, id },
            { "size", DbType.Int64, size },
            { "crc", DbType.Int64, crc }
         };
         db.ExecuteCommand(nameof(DbAdmin_SetStoreContentMetadata), MSSQL, PGSQL, parameters);
      }

      /// <summary> 0: the junk content went, 1: no such content, 2: an object names it. </summary>
      public static int DbAdmin_DeleteJunkContent(this DbSession db, int type, int id)
      {
         const string MSSQL = "exec dbo.prDeleteJunkContent @p_inType = :type:, @p_inId = :id:, @p_inResult = :pResult: out";
         const string PGSQL = "exec dt_objects.prDeleteJunkContent(p_inType => :type:, p_inId => :id:, p_inResult => :pResult:);";
         var parameters = new QueryParameters
         {
            { "type", DbType.Int32, type },
            { "id", DbType.Int32, id },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(DbAdmin_DeleteJunkContent), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary> filter: masks of names ('*', '?') separated by ';' or ','; empty: all. </summary>
      public static void DbAdmin_CreateStoreBackup(this DbSession db, Guid backup, string filter)
      {
         const string MSSQL = "exec dbo.prCreateStoreBackup @p_uidBackup = :backup:, @p_stFilter = :filter:";
         const string PGSQL = "exec dt_objects.prCreateStoreBackup(p_uidBackup => :backup:, p_stFilter => :filter:);";
         var parameters = new QueryParameters { { "backup", DbType.Guid, backup }, { "filter", DbType.String, filter } };
         db.ExecuteCommand(nameof(DbAdmin_CreateStoreBackup), MSSQL, PGSQL, parameters);
      }

      /// <summary> The backup's _STATUS and _PROGRESS; no row for an unknown one. </summary>
      public static T DbAdmin_GetStoreBackup<T>(this DbSession db, Guid backup, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetStoreBackup @p_uidBackup = :backup:";
         const string PGSQL = "exec dt_objects.prGetStoreBackup(p_uidBackup => :backup:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(DbAdmin_GetStoreBackup), MSSQL, PGSQL, new QueryParameters { { "backup", DbType.Guid, backup } }));
      }
   }
}
