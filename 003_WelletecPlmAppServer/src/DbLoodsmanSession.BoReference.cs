/*
 * Binds version, binding-rule, type and location arguments to three stored procedures, each
 * written as a SQL Server text under dbo and a PostgreSQL text under md_boservers with the same
 * :name: placeholders. The one write runs through ExecuteCommand and returns nothing. The two
 * reads build a query with CreateQuery and return whatever the caller's executor makes of it.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary> Wrappers of MainSystem/BoReferenceSystem (Database/versions_bo.sql). </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Returns nothing and reads no output value, so a caller that needs the stored reference
      /// reads it back through the wrappers below. The keys version, rule and location must keep
      /// matching the placeholders in both texts.
      /// </summary>
      public static void PROC_ReferenceBOVersion(this DbSession db, int versionId, int bindingRuleId, string objectLocation)
      {
         const string MSSQL = "exec dbo.prReferenceBOVersion @p_inIdVersion = :version:, @p_inIdBindingRule = :rule:, @p_stObjectLocation = :location:";
         const string PGSQL = "exec md_boservers.prReferenceBOVersion(p_inIdVersion => :version:, p_inIdBindingRule => :rule:, p_stObjectLocation => :location:);";
         var parameters = new QueryParameters
         {
            { "version", DbType.Int32, versionId },
            { "rule", DbType.Int32, bindingRuleId },
            { "location", DbType.String, objectLocation }
         };
         db.ExecuteCommand(nameof(PROC_ReferenceBOVersion), MSSQL, PGSQL, parameters);
      }

      /// <summary> _ID_VERSION, _PRODUCT, _VERSION, _LOCKID of the type's versions that refer to the location. </summary>
      public static T PROC_GetBOVersions<T>(this DbSession db, string typeName, string objectLocation, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOVersions @p_stTypeName = :type:, @p_stObjectLocation = :location:";
         const string PGSQL = "exec md_boservers.prGetBOVersions(p_stTypeName => :type:, p_stObjectLocation => :location:, cr => :pCr:);";
         var parameters = new QueryParameters { { "type", DbType.String, typeName }, { "location", DbType.String, objectLocation } };
         return executor(db.CreateQuery(nameof(PROC_GetBOVersions), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Typed counterpart of PROC_GetBOVersions: rows map to DtoPROC_GetVersionBOLocation, while
      /// PROC_GetBOVersions hands the executor a plain IDbQuery. Only the PostgreSQL text names the
      /// cursor argument :pCr:, which is not among the parameters built here.
      /// </summary>
      public static T PROC_GetVersionBOLocation<T>(this DbSession db, int versionId, Func<IDbQuery<DtoPROC_GetVersionBOLocation>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionBOLocation @p_inIdVersion = :version:";
         const string PGSQL = "exec md_boservers.prGetVersionBOLocation(p_inIdVersion => :version:, cr => :pCr:);";
         var parameters = new QueryParameters { { "version", DbType.Int32, versionId } };
         return executor(db.CreateQuery<DtoPROC_GetVersionBOLocation>(nameof(PROC_GetVersionBOLocation), MSSQL, PGSQL, parameters));
      }
   }
}
