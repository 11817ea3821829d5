/*
 * Builds the stored-procedure calls that read attribute values of versions or links and the next
 * states of objects. Each method fills a QueryParameters whose keys match the :name: placeholders
 * of a SQL Server text and a PostgreSQL text, and passes both texts to CreateQuery under the
 * method's own name. It then returns whatever the caller's executor makes of that query, so none
 * of these methods runs the query by itself.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/ObjectInfoSystem.Values.cs: attribute contents and next states (Database/objectinfo_values.sql).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> The attribute of the version, or of the link linkId when it is not 0. </summary>
      public static T PROC_GetAttrContent<T>(this DbSession db, string type, string product, string version, int versionId, string attr, int linkId,
         Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAttrContent @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:, @p_stAttr = :attr:, @p_inIdLink = :link:";
         const string PGSQL = "exec dt_objects.prGetAttrContent(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, p_stAttr => :attr:, p_inIdLink => :link:, cr => :pCr:);";
         // Only attr and link are added on top of what VersionParameters returns, so the :type:,
         // :product:, :version: and :id: placeholders rely on that result. A null attr goes out as
         // an empty string.
         var parameters = VersionParameters(type, product, version, versionId);
         parameters.Add("attr", DbType.String, attr ?? "");
         parameters.Add("link", DbType.Int32, linkId);
         return executor(db.CreateQuery(nameof(PROC_GetAttrContent), MSSQL, PGSQL, parameters));
      }

      /// <summary> mode 0: the versions of the id list, 1: the links. </summary>
      public static T PROC_GetAttrContents<T>(this DbSession db, int mode, string attr, string ids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAttrContents @p_inMode = :mode:, @p_stAttr = :attr:, @p_stIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetAttrContents(p_inMode => :mode:, p_stAttr => :attr:, p_stIds => :ids:, cr => :pCr:);";
         // ids is a text list. A null attr or ids reaches the procedure as an empty string, never
         // as a database null, while mode goes through unchecked.
         var parameters = new QueryParameters { { "mode", DbType.Int32, mode }, { "attr", DbType.String, attr ?? "" }, { "ids", DbType.String, ids ?? "" } };
         return executor(db.CreateQuery(nameof(PROC_GetAttrContents), MSSQL, PGSQL, parameters));
      }

      public static T PROC_GetNextStates<T>(this DbSession db, string ids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNextStates @p_stIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetNextStates(p_stIds => :ids:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetNextStates), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.String, ids ?? "" } }));
      }
   }
}
