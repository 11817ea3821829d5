/*
 * Calls the object-information stored procedures in the dbo schema on SQL Server or the dt_objects
 * schema on PostgreSQL. Each wrapper carries one text per dialect and passes both, with its
 * parameters, to the DbSession. Nearly all wrappers are reads that build an IDbQuery and hand it
 * to the caller's executor; PROC_GetVersionId alone runs a command and returns an output int. A
 * private helper builds the four-part version identification (type, product, version text, version
 * id) that six wrappers share, and wrappers needing more keys append them to that fresh set. Every
 * string argument is coalesced to an empty string before binding, so no null string reaches the
 * parameters here.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/ObjectInfoSystem: object versions, their attributes, files and links (Database/objectinfo.sql).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// A new collection is returned on every call, so a wrapper can Add its own keys without
      /// touching another call's set. The keys type, product, version and id must match the
      /// placeholders in every text that uses the helper. A null string becomes "" while versionId
      /// is bound as given; for example, (null, "Bolt", null, 42) binds "", "Bolt", "", 42.
      /// </summary>
      private static QueryParameters VersionParameters(string type, string product, string version, int versionId) => new QueryParameters
      {
         { "type", DbType.String, type ?? "" },
         { "product", DbType.String, product ?? "" },
         { "version", DbType.String, version ?? "" },
         { "id", DbType.Int32, versionId }
      };

      public static int PROC_GetVersionId(this DbSession db, string type, string product, string version, int versionId)
      {
         const string MSSQL = "exec dbo.prGetVersionId @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inId = :id:, @p_inIdVersion = :pResult: out";
         const string PGSQL = "exec dt_objects.prGetVersionId(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inId => :id:, p_inIdVersion => :pResult:);";
         var parameters = VersionParameters(type, product, version, versionId);
         // pResult is appended after the four shared keys and marked Output;
         // GetOutputParameter<int> reads it only after ExecuteCommand has run.
         parameters.Add("pResult", ParameterDirection.Output, DbType.Int32);
         return db.ExecuteCommand(nameof(PROC_GetVersionId), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// The helper's set is passed straight through with no extra keys, so the two texts differ
      /// only by schema and the PostgreSQL cursor argument cr =&gt; :pCr:.
      /// </summary>
      public static T PROC_GetVersionFullInfo<T>(this DbSession db, string type, string product, string version, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionFullInfo @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:";
         const string PGSQL = "exec dt_objects.prGetVersionFullInfo(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetVersionFullInfo), MSSQL, PGSQL, VersionParameters(type, product, version, versionId)));
      }

      public static T PROC_GetVersionAttributes<T>(this DbSession db, string type, string product, string version, int versionId, bool withSystem, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionAttributes @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:, @p_biWithSystem = :system:";
         const string PGSQL = "exec dt_objects.prGetVersionAttributes(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, p_biWithSystem => :system:, cr => :pCr:);";
         var parameters = VersionParameters(type, product, version, versionId);
         // withSystem is bound under the key "system", matching :system: in both texts, not under
         // the C# parameter name.
         parameters.Add("system", DbType.Boolean, withSystem);
         return executor(db.CreateQuery(nameof(PROC_GetVersionAttributes), MSSQL, PGSQL, parameters));
      }

      public static T PROC_GetVersionFiles<T>(this DbSession db, string type, string product, string version, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionFiles @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:";
         const string PGSQL = "exec dt_objects.prGetVersionFiles(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetVersionFiles), MSSQL, PGSQL, VersionParameters(type, product, version, versionId)));
      }

      /// <summary>
      /// This works from the numeric id alone; a caller holding only type, product and version text
      /// has to obtain the id first, for example with PROC_GetVersionId.
      /// </summary>
      public static T PROC_GetLinked<T>(this DbSession db, int versionId, string linkType, bool inverse, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinked @p_inIdVersion = :id:, @p_stLinkType = :linkType:, @p_biInverse = :inverse:";
         const string PGSQL = "exec dt_objects.prGetLinked(p_inIdVersion => :id:, p_stLinkType => :linkType:, p_biInverse => :inverse:, cr => :pCr:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, versionId }, { "linkType", DbType.String, linkType ?? "" }, { "inverse", DbType.Boolean, inverse } };
         return executor(db.CreateQuery(nameof(PROC_GetLinked), MSSQL, PGSQL, parameters));
      }

      /// <summary> linkIds: four big-endian bytes each. </summary>
      public static T PROC_GetLinksInfo<T>(this DbSession db, byte[] linkIds, Func<IDbQuery, T> executor)
      {
         // linkIds is bound as DbType.Binary exactly as given, so the caller does the packing;
         // links 1 and 258 become the eight bytes 00 00 00 01 00 00 01 02. No length check happens
         // here, so a length that is not a multiple of four is passed on unchanged.
         const string MSSQL = "exec dbo.prGetLinksInfo @p_binIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetLinksInfo(p_binIds => :ids:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetLinksInfo), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.Binary, linkIds } }));
      }

      /// <summary> linkIds: four big-endian bytes each. </summary>
      public static T PROC_GetLinksEnds<T>(this DbSession db, byte[] linkIds, Func<IDbQuery, T> executor)
      {
         // This uses the same packed byte layout and binding as PROC_GetLinksInfo, so a buffer
         // built for one can be passed to the other.
         const string MSSQL = "exec dbo.prGetLinksEnds @p_binIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetLinksEnds(p_binIds => :ids:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetLinksEnds), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.Binary, linkIds } }));
      }

      public static T PROC_GetLinkAttributes<T>(this DbSession db, int linkId, bool withSystem, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinkAttributes @p_inIdLink = :link:, @p_biWithSystem = :system:";
         const string PGSQL = "exec dt_objects.prGetLinkAttributes(p_inIdLink => :link:, p_biWithSystem => :system:, cr => :pCr:);";
         var parameters = new QueryParameters { { "link", DbType.Int32, linkId }, { "system", DbType.Boolean, withSystem } };
         return executor(db.CreateQuery(nameof(PROC_GetLinkAttributes), MSSQL, PGSQL, parameters));
      }

      /// <summary> ids, linkTypeIds: lists of ids separated by commas or chr(1). </summary>
      public static T PROC_GetLinkedForObjects<T>(this DbSession db, string ids, string linkTypeIds, bool inverse, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinkedForObjects @p_stIds = :ids:, @p_stLinkTypeIds = :linkTypes:, @p_biInverse = :inverse:";
         const string PGSQL = "exec dt_objects.prGetLinkedForObjects(p_stIds => :ids:, p_stLinkTypeIds => :linkTypes:, p_biInverse => :inverse:, cr => :pCr:);";
         // Both list strings pass through untouched apart from null becoming "", and no splitting
         // on commas or chr(1) happens in this code.
         var parameters = new QueryParameters { { "ids", DbType.String, ids ?? "" }, { "linkTypes", DbType.String, linkTypeIds ?? "" }, { "inverse", DbType.Boolean, inverse } };
         return executor(db.CreateQuery(nameof(PROC_GetLinkedForObjects), MSSQL, PGSQL, parameters));
      }

      /// <summary> versionIds: four big-endian bytes each. </summary>
      public static T PROC_GetRightsToDelete<T>(this DbSession db, byte[] versionIds, Func<IDbQuery, T> executor)
      {
         // This uses the same packed layout as the link wrappers but holds version ids; three
         // versions 5, 6 and 7 make a twelve-byte buffer.
         const string MSSQL = "exec dbo.prGetRightsToDelete @p_binIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetRightsToDelete(p_binIds => :ids:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetRightsToDelete), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.Binary, versionIds } }));
      }

      /// <summary> linkTypes: names or ids separated by chr(1); oneLevel: only the first level below the version. </summary>
      public static T PROC_GetTree<T>(this DbSession db, string type, string product, string version, int versionId, string linkTypes, bool oneLevel, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetTree @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:, @p_stLinkTypes = :linkTypes:, @p_biOneLevel = :oneLevel:";
         const string PGSQL = "exec dt_objects.prGetTree(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, p_stLinkTypes => :linkTypes:, p_biOneLevel => :oneLevel:, cr => :pCr:);";
         // The version keys come from the shared helper, and linkTypes and oneLevel are then
         // appended to that fresh set, so no other call sees them.
         var parameters = VersionParameters(type, product, version, versionId);
         parameters.Add("linkTypes", DbType.String, linkTypes ?? "");
         parameters.Add("oneLevel", DbType.Boolean, oneLevel);
         return executor(db.CreateQuery(nameof(PROC_GetTree), MSSQL, PGSQL, parameters));
      }

      public static T PROC_GetProjectList<T>(this DbSession db, bool all, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetProjectList @p_biAll = :all:";
         const string PGSQL = "exec dt_objects.prGetProjectList(p_biAll => :all:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetProjectList), MSSQL, PGSQL, new QueryParameters { { "all", DbType.Boolean, all } }));
      }

      public static T PROC_GetVersionOwner<T>(this DbSession db, string type, string product, string version, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionOwner @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:";
         const string PGSQL = "exec dt_objects.prGetVersionOwner(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetVersionOwner), MSSQL, PGSQL, VersionParameters(type, product, version, versionId)));
      }

      /// <summary> ids and guids: comma-separated lists. </summary>
      public static T PROC_GetVersions<T>(this DbSession db, string ids, string guids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersions @p_stIds = :ids:, @p_stGuids = :guids:";
         const string PGSQL = "exec dt_objects.prGetVersions(p_stIds => :ids:, p_stGuids => :guids:, cr => :pCr:);";
         // ids and guids are separate keys, so the caller can fill either list and pass null for
         // the other, which then binds as "".
         var parameters = new QueryParameters { { "ids", DbType.String, ids ?? "" }, { "guids", DbType.String, guids ?? "" } };
         return executor(db.CreateQuery(nameof(PROC_GetVersions), MSSQL, PGSQL, parameters));
      }

      /// <summary> The object by its main version (mainId not 0), or by type name or id and product. </summary>
      public static T PROC_GetVersionList<T>(this DbSession db, string type, int typeId, string product, int mainId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionList @p_stType = :type:, @p_inIdType = :typeId:, @p_stProduct = :product:, @p_inIdMain = :main:";
         const string PGSQL = "exec dt_objects.prGetVersionList(p_stType => :type:, p_inIdType => :typeId:, p_stProduct => :product:, p_inIdMain => :main:, cr => :pCr:);";
         // typeId and mainId are bound as given with no defaulting step, while the two strings go
         // through the empty-string coalescing.
         var parameters = new QueryParameters
         {
            { "type", DbType.String, type ?? "" }, { "typeId", DbType.Int32, typeId }, { "product", DbType.String, product ?? "" }, { "main", DbType.Int32, mainId }
         };
         return executor(db.CreateQuery(nameof(PROC_GetVersionList), MSSQL, PGSQL, parameters));
      }

      /// <summary> ids: a comma-separated list. </summary>
      public static T PROC_GetFullTree<T>(this DbSession db, string ids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetFullTree @p_stIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetFullTree(p_stIds => :ids:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetFullTree), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.String, ids ?? "" } }));
      }

      public static T PROC_GetLinksBetween<T>(this DbSession db, int versionId1, int versionId2, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinksBetween @p_inIdVersion1 = :v1:, @p_inIdVersion2 = :v2:";
         const string PGSQL = "exec dt_objects.prGetLinksBetween(p_inIdVersion1 => :v1:, p_inIdVersion2 => :v2:, cr => :pCr:);";
         // The two ids bind to the separate keys v1 and v2, so swapping the arguments swaps which
         // procedure parameter each id reaches.
         var parameters = new QueryParameters { { "v1", DbType.Int32, versionId1 }, { "v2", DbType.Int32, versionId2 } };
         return executor(db.CreateQuery(nameof(PROC_GetLinksBetween), MSSQL, PGSQL, parameters));
      }

      public static T PROC_CheckUniqueName<T>(this DbSession db, string type, string product, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prCheckUniqueName @p_stType = :type:, @p_stProduct = :product:";
         const string PGSQL = "exec dt_objects.prCheckUniqueName(p_stType => :type:, p_stProduct => :product:, cr => :pCr:);";
         var parameters = new QueryParameters { { "type", DbType.String, type ?? "" }, { "product", DbType.String, product ?? "" } };
         // This is a read, not a command: the caller's executor receives the rows instead of this
         // method returning a flag.
         return executor(db.CreateQuery(nameof(PROC_CheckUniqueName), MSSQL, PGSQL, parameters));
      }

      /// <summary> ids, attrIds: lists of ids separated by commas or chr(1). </summary>
      public static T PROC_GetAttributesValues<T>(this DbSession db, string ids, string attrIds, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAttributesValues @p_stIds = :ids:, @p_stAttrIds = :attrs:";
         const string PGSQL = "exec dt_objects.prGetAttributesValues(p_stIds => :ids:, p_stAttrIds => :attrs:, cr => :pCr:);";
         // attrIds travels under the key "attrs", the same key PROC_GetLoadedAttributesValues and
         // PROC_GetOriginalAttributes use.
         var parameters = new QueryParameters { { "ids", DbType.String, ids ?? "" }, { "attrs", DbType.String, attrIds ?? "" } };
         return executor(db.CreateQuery(nameof(PROC_GetAttributesValues), MSSQL, PGSQL, parameters));
      }
   }
}
