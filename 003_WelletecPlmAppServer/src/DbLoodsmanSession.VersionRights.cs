namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/ObjectPrivilegesSystem (Database/versionrights.sql) beside the grant and revoke wrappers of
   /// DbLoodsmanSession.cs and .2.cs: finding a version, rights of many versions, the rights given by process stages.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> The version of the id, or (id 0) of the type, product and version number; 0 when there is none. </summary>
      public static int PROC_FindVersion(this DbSession db, int idVersion, string type, string product, string version)
      {
         const string MSSQL = "exec dbo.prFindVersion @p_inIdVersion = :id:, @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inResult = :pResult: out";
         const string PGSQL = "exec dt_access.prFindVersion(p_inIdVersion => :id:, p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inResult => :pResult:);";
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, idVersion },
            { "type", DbType.String, type },
            { "product", DbType.String, product },
            { "version", DbType.String, version },
            { "pResult", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(PROC_FindVersion), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// records: per right its version, subject, subject type and (width 4, a grant) level, four big-endian bytes
      /// each; width 3 revokes. One row a right with its error.
      /// </summary>
      public static T PROC_SetRightsForObjects<T>(this DbSession db, byte[] records, int width, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prSetRightsForObjects @p_binRecs = :recs:, @p_inWidth = :width:";
         const string PGSQL = "exec dt_access.prSetRightsForObjects(p_binRecs => :recs:, p_inWidth => :width:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "recs", DbType.Binary, records },
            { "width", DbType.Int32, width }
         };
         return executor(db.CreateQuery(nameof(PROC_SetRightsForObjects), MSSQL, PGSQL, parameters));
      }

      /// <summary> ids: version ids separated by commas. </summary>
      public static T PROC_GetInfoAboutVersionsPrivileges<T>(this DbSession db, string ids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetInfoAboutVersionsPrivileges @p_stIds = :ids:";
         const string PGSQL = "exec dt_access.prGetInfoAboutVersionsPrivileges(p_stIds => :ids:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetInfoAboutVersionsPrivileges), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.String, ids } }));
      }

      /// <summary> userId 0: the rights of every user. </summary>
      public static T PROC_GetVersionPrivilegesByStages<T>(this DbSession db, int versionId, int userId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionPrivilegesByStages @p_inIdVersion = :version:, @p_inIdUser = :user:";
         const string PGSQL = "exec dt_access.prGetVersionPrivilegesByStages(p_inIdVersion => :version:, p_inIdUser => :user:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, versionId },
            { "user", DbType.Int32, userId }
         };
         return executor(db.CreateQuery(nameof(PROC_GetVersionPrivilegesByStages), MSSQL, PGSQL, parameters));
      }

      public static void PROC_DeletePrivilegesByStages(this DbSession db, int id)
      {
         const string MSSQL = "exec dbo.prDeletePrivilegesByStages @p_inId = :id:";
         const string PGSQL = "exec dt_access.prDeletePrivilegesByStages(p_inId => :id:);";
         db.ExecuteCommand(nameof(PROC_DeletePrivilegesByStages), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, id } });
      }
   }
}
