/*
 * Extension methods on DbSession that call stored procedures of the integrator schema. Each method
 * carries one command text for SQL Server (dbo) and one for PostgreSQL (dt_integrator), plus a
 * typed parameter set whose keys match the :name: placeholders in both texts. The one writer,
 * PROC_SetFileStatus, sends its parameters through ExecuteCommand and returns nothing. The readers
 * build a query with CreateQuery and hand it straight to the caller's executor, returning whatever
 * that delegate produces.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/IntegratorSystem (Database/usecase_files.sql): the status of a file of a link's document
   /// in an integrator's use case, the documents a work project edited, the values and links that GetDataByMask reads.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Writes a status for one file of a link within one use case; all four values go as Int32,
      /// so a call with (5, 7, 2, 1) binds link=5, file=7, useCase=2 and status=1 into whichever
      /// text is used.
      /// </summary>
      public static void PROC_SetFileStatus(this DbSession db, int idLink, int idFile, int idUseCase, int status)
      {
         const string MSSQL = "exec dbo.prSetFileStatus @p_inIdLink = :link:, @p_inIdFile = :file:, @p_inIdUseCase = :useCase:, @p_inStatus = :status:";
         // The PostgreSQL call uses named-argument notation (=>) where the SQL Server text uses
         // @-prefixed names; both texts must keep the same placeholder set as the keys below.
         const string PGSQL = "exec dt_integrator.prSetFileStatus(p_inIdLink => :link:, p_inIdFile => :file:, p_inIdUseCase => :useCase:, p_inStatus => :status:);";
         var parameters = new QueryParameters
         {
            { "link", DbType.Int32, idLink },
            { "file", DbType.Int32, idFile },
            { "useCase", DbType.Int32, idUseCase },
            { "status", DbType.Int32, status }
         };
         // nameof supplies the method name as the command's label, which stays in step if the
         // method is renamed.
         db.ExecuteCommand(nameof(PROC_SetFileStatus), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads back by the same link, file and use-case triple that PROC_SetFileStatus takes; the
      /// executor decides how the query is read and what T is.
      /// </summary>
      public static T PROC_GetFileStatus<T>(this DbSession db, int idLink, int idFile, int idUseCase, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetFileStatus @p_inIdLink = :link:, @p_inIdFile = :file:, @p_inIdUseCase = :useCase:";
         // Unlike the SQL Server text, the PostgreSQL call names a cursor argument cr bound to
         // :pCr:, which has no entry in the parameters built below.
         const string PGSQL = "exec dt_integrator.prGetFileStatus(p_inIdLink => :link:, p_inIdFile => :file:, p_inIdUseCase => :useCase:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "link", DbType.Int32, idLink },
            { "file", DbType.Int32, idFile },
            { "useCase", DbType.Int32, idUseCase }
         };
         // Nothing is read in this method: the query from CreateQuery goes straight to executor
         // and its result is returned as is.
         return executor(db.CreateQuery(nameof(PROC_GetFileStatus), MSSQL, PGSQL, parameters));
      }

      /// <summary> The files the session's user gave the status. </summary>
      public static T PROC_GetOpenedFiles<T>(this DbSession db, int status, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetOpenedFiles @p_inStatus = :status:";
         const string PGSQL = "exec dt_integrator.prGetOpenedFiles(p_inStatus => :status:, cr => :pCr:);";
         // The single Int32 status is the only filter, so the parameter set is built inline.
         return executor(db.CreateQuery(nameof(PROC_GetOpenedFiles), MSSQL, PGSQL, new QueryParameters { { "status", DbType.Int32, status } }));
      }

      public static T PROC_GetEditedDocuments<T>(this DbSession db, int project, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetEditedDocuments @p_inIdProject = :project:";
         // Like the other PostgreSQL reader texts, this one also names the cr cursor argument
         // besides the project id.
         const string PGSQL = "exec dt_integrator.prGetEditedDocuments(p_inIdProject => :project:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetEditedDocuments), MSSQL, PGSQL, new QueryParameters { { "project", DbType.Int32, project } }));
      }

      /// <summary> link 0: the version's values (_NAME, _VALUE), else the link's. </summary>
      public static T PROC_GetMaskValues<T>(this DbSession db, int version, int link, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetMaskValues @p_inIdVersion = :version:, @p_inIdLink = :link:";
         const string PGSQL = "exec dt_integrator.prGetMaskValues(p_inIdVersion => :version:, p_inIdLink => :link:, cr => :pCr:);";
         // Both ids go as Int32; a call with (12, 0) sends version 12 and link 0.
         var parameters = new QueryParameters { { "version", DbType.Int32, version }, { "link", DbType.Int32, link } };
         return executor(db.CreateQuery(nameof(PROC_GetMaskValues), MSSQL, PGSQL, parameters));
      }

      /// <summary> The links of the type below the version (inverse: above it): _ID_LINK, _ID_VERSION (the other end). </summary>
      public static T PROC_GetMaskLinks<T>(this DbSession db, int version, string linkType, bool inverse, Func<IDbQuery, T> executor)
      {
         // linkType is passed as the link type's name in a string, not as an id.
         const string MSSQL = "exec dbo.prGetMaskLinks @p_inIdVersion = :version:, @p_stLinkType = :linkType:, @p_biInverse = :inverse:";
         const string PGSQL = "exec dt_integrator.prGetMaskLinks(p_inIdVersion => :version:, p_stLinkType => :linkType:, p_biInverse => :inverse:, cr => :pCr:);";
         // inverse is bound as DbType.Boolean, whereas the default flags in this class's measure
         // methods are ints bound as Int32.
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, version },
            { "linkType", DbType.String, linkType },
            { "inverse", DbType.Boolean, inverse }
         };
         return executor(db.CreateQuery(nameof(PROC_GetMaskLinks), MSSQL, PGSQL, parameters));
      }
   }
}
