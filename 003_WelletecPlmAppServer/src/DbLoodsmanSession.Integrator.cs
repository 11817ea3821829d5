namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/IntegratorSystem (Database/usecase_files.sql): the status of a file of a link's document
   /// in an integrator's use case.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      public static void PROC_SetFileStatus(this DbSession db, int idLink, int idFile, int idUseCase, int status)
      {
         const string MSSQL = "exec dbo.prSetFileStatus @p_inIdLink = :link:, @p_inIdFile = :file:, @p_inIdUseCase = :useCase:, @p_inStatus = :status:";
         const string PGSQL = "exec dt_integrator.prSetFileStatus(p_inIdLink => :link:, p_inIdFile => :file:, p_inIdUseCase => :useCase:, p_inStatus => :status:);";
         var parameters = new QueryParameters
         {
            { "link", DbType.Int32, idLink },
            { "file", DbType.Int32, idFile },
            { "useCase", DbType.Int32, idUseCase },
            { "status", DbType.Int32, status }
         };
         db.ExecuteCommand(nameof(PROC_SetFileStatus), MSSQL, PGSQL, parameters);
      }

      public static T PROC_GetFileStatus<T>(this DbSession db, int idLink, int idFile, int idUseCase, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetFileStatus @p_inIdLink = :link:, @p_inIdFile = :file:, @p_inIdUseCase = :useCase:";
         const string PGSQL = "exec dt_integrator.prGetFileStatus(p_inIdLink => :link:, p_inIdFile => :file:, p_inIdUseCase => :useCase:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "link", DbType.Int32, idLink },
            { "file", DbType.Int32, idFile },
            { "useCase", DbType.Int32, idUseCase }
         };
         return executor(db.CreateQuery(nameof(PROC_GetFileStatus), MSSQL, PGSQL, parameters));
      }

      /// <summary> The files the session's user gave the status. </summary>
      public static T PROC_GetOpenedFiles<T>(this DbSession db, int status, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetOpenedFiles @p_inStatus = :status:";
         const string PGSQL = "exec dt_integrator.prGetOpenedFiles(p_inStatus => :status:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetOpenedFiles), MSSQL, PGSQL, new QueryParameters { { "status", DbType.Int32, status } }));
      }
   }
}
