/*
 * Calls further object-information stored procedures, plus one notes procedure, on SQL Server
 * (dbo) or PostgreSQL (dt_objects, and dt_notes for the notes count). Every wrapper is a read that
 * builds an IDbQuery from one text per dialect plus its parameters and hands it to the caller's
 * executor. None uses the shared version-identification helper. Each builds its own parameter set
 * from a numeric version id, id lists as strings or packed byte arrays, and small integer mode or
 * kind switches. Strings are coalesced to "" except rows in PROC_GetSpecInfoByKey, and the date
 * bounds and byte arrays are bound as given.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/ObjectInfoSystem beside DbLoodsmanSession.ObjectInfo.cs: the structures of versions, their files,
   /// the loaded ids' attributes, spec info, locks and change groups (Database/objectinfotree.sql), the change history
   /// (objectinfochanges.sql); and NoteSystem's counts of notes (objectnotes.sql).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> group: 0 a row a path, 1 a version and the version before it, 2 a version. </summary>
      public static T PROC_GetLinkedPaths<T>(this DbSession db, int versionId, string linkTypes, bool inverse, bool all, int group, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinkedPaths @p_inIdVersion = :id:, @p_stLinkTypes = :linkTypes:, @p_biInverse = :inverse:, @p_biAll = :all:, @p_inGroup = :group:";
         const string PGSQL = "exec dt_objects.prGetLinkedPaths(p_inIdVersion => :id:, p_stLinkTypes => :linkTypes:, p_biInverse => :inverse:, p_biAll => :all:, p_inGroup => :group:, cr => :pCr:);";
         // group is an Int32 bound as given, so a value outside the three listed reaches the
         // procedure unchecked; all and inverse are independent flags.
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, versionId }, { "linkTypes", DbType.String, linkTypes ?? "" }, { "inverse", DbType.Boolean, inverse },
            { "all", DbType.Boolean, all }, { "group", DbType.Int32, group }
         };
         return executor(db.CreateQuery(nameof(PROC_GetLinkedPaths), MSSQL, PGSQL, parameters));
      }

      public static T PROC_GetLinkedFiles<T>(this DbSession db, int versionId, string linkType, bool all, bool onlyDocuments, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinkedFiles @p_inIdVersion = :id:, @p_stLinkType = :linkType:, @p_biAll = :all:, @p_biOnlyDocuments = :docs:";
         const string PGSQL = "exec dt_objects.prGetLinkedFiles(p_inIdVersion => :id:, p_stLinkType => :linkType:, p_biAll => :all:, p_biOnlyDocuments => :docs:, cr => :pCr:);";
         // onlyDocuments travels under the key "docs", which must match :docs: in both texts.
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, versionId }, { "linkType", DbType.String, linkType ?? "" }, { "all", DbType.Boolean, all }, { "docs", DbType.Boolean, onlyDocuments }
         };
         return executor(db.CreateQuery(nameof(PROC_GetLinkedFiles), MSSQL, PGSQL, parameters));
      }

      /// <summary> ids: separated by commas or chr(1). </summary>
      public static T PROC_GetAllLinked<T>(this DbSession db, string ids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAllLinked @p_stIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetAllLinked(p_stIds => :ids:, cr => :pCr:);";
         // ids is the only key, and no splitting on commas or chr(1) happens in this code.
         return executor(db.CreateQuery(nameof(PROC_GetAllLinked), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.String, ids ?? "" } }));
      }

      /// <summary> The attributes of the ids LoadIds loaded: mode 1 versions, 2 links. </summary>
      public static T PROC_GetLoadedAttributesValues<T>(this DbSession db, string attrIds, int mode, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLoadedAttributesValues @p_stAttrIds = :attrs:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_objects.prGetLoadedAttributesValues(p_stAttrIds => :attrs:, p_inMode => :mode:, cr => :pCr:);";
         // No id list is passed, unlike PROC_GetAttributesValues; only attrIds and mode go to the
         // procedure.
         var parameters = new QueryParameters { { "attrs", DbType.String, attrIds ?? "" }, { "mode", DbType.Int32, mode } };
         return executor(db.CreateQuery(nameof(PROC_GetLoadedAttributesValues), MSSQL, PGSQL, parameters));
      }

      public static T PROC_GetExistsAttributes<T>(this DbSession db, int mode, int attrMode, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetExistsAttributes @p_inMode = :mode:, @p_inAttrMode = :attrMode:";
         const string PGSQL = "exec dt_objects.prGetExistsAttributes(p_inMode => :mode:, p_inAttrMode => :attrMode:, cr => :pCr:);";
         // mode and attrMode are two separate Int32 switches bound as given, and neither is
         // checked here.
         var parameters = new QueryParameters { { "mode", DbType.Int32, mode }, { "attrMode", DbType.Int32, attrMode } };
         return executor(db.CreateQuery(nameof(PROC_GetExistsAttributes), MSSQL, PGSQL, parameters));
      }

      /// <summary> kind: 0 versions, 1 links, 2 objects (main versions); ids: a comma-separated list. </summary>
      public static T PROC_GetSpecInfo<T>(this DbSession db, string consumer, int kind, string ids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetSpecInfo @p_stConsumer = :consumer:, @p_inKind = :kind:, @p_stIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetSpecInfo(p_stConsumer => :consumer:, p_inKind => :kind:, p_stIds => :ids:, cr => :pCr:);";
         // The same ids string is read as versions, links or objects depending on kind, so kind
         // has to agree with what the ids are; consumer and ids are coalesced while kind is not
         // checked.
         var parameters = new QueryParameters { { "consumer", DbType.String, consumer ?? "" }, { "kind", DbType.Int32, kind }, { "ids", DbType.String, ids ?? "" } };
         return executor(db.CreateQuery(nameof(PROC_GetSpecInfo), MSSQL, PGSQL, parameters));
      }

      /// <summary> rows: a JSON array of {t: type id, k: key attribute}. </summary>
      public static T PROC_GetSpecInfoByKey<T>(this DbSession db, string consumer, string rows, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetSpecInfoByKey @p_stConsumer = :consumer:, @p_jsRows = :rows:";
         const string PGSQL = "exec dt_objects.prGetSpecInfoByKey(p_stConsumer => :consumer:, p_jsRows => :rows:, cr => :pCr:);";
         // rows is bound as given, null included, and no JSON check happens here; one row could be
         // written as [{"t":12,"k":"A-100"}].
         var parameters = new QueryParameters { { "consumer", DbType.String, consumer ?? "" }, { "rows", DbType.String, rows } };
         return executor(db.CreateQuery(nameof(PROC_GetSpecInfoByKey), MSSQL, PGSQL, parameters));
      }

      public static T PROC_GetVersionLockInfo<T>(this DbSession db, int versionId, Func<IDbQuery, T> executor)
      {
         // This takes the bare numeric id under the key id, like PROC_GetVersionChangeVariants
         // below, with no four-part identification.
         const string MSSQL = "exec dbo.prGetVersionLockInfo @p_inIdVersion = :id:";
         const string PGSQL = "exec dt_objects.prGetVersionLockInfo(p_inIdVersion => :id:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetVersionLockInfo), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, versionId } }));
      }

      public static T PROC_GetVersionChangeVariants<T>(this DbSession db, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionChangeVariants @p_inIdVersion = :id:";
         const string PGSQL = "exec dt_objects.prGetVersionChangeVariants(p_inIdVersion => :id:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_GetVersionChangeVariants), MSSQL, PGSQL, new QueryParameters { { "id", DbType.Int32, versionId } }));
      }

      /// <summary> categories: operation codes separated by commas (none: all); from, to: null no bound; userId 0: anyone. </summary>
      public static T PROC_GetObjectChangeHistory<T>(this DbSession db, int versionId, string categories, DateTime? from, DateTime? to, int userId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetObjectChangeHistory @p_inIdVersion = :id:, @p_stCategories = :categories:, @p_daFrom = :from:, @p_daTo = :to:, @p_inIdUser = :user:";
         const string PGSQL = "exec dt_objects.prGetObjectChangeHistory(p_inIdVersion => :id:, p_stCategories => :categories:, p_daFrom => :from:, p_daTo => :to:, p_inIdUser => :user:, cr => :pCr:);";
         // from and to are nullable DateTime values bound directly as DbType.DateTime2, and userId
         // is an Int32 where 0 passes through like any other id.
         var parameters = new QueryParameters
         {
            { "id", DbType.Int32, versionId }, { "categories", DbType.String, categories ?? "" }, { "from", DbType.DateTime2, from },
            { "to", DbType.DateTime2, to }, { "user", DbType.Int32, userId }
         };
         return executor(db.CreateQuery(nameof(PROC_GetObjectChangeHistory), MSSQL, PGSQL, parameters));
      }

      /// <summary> links: false the versions' attributes (ids), true the links'; mode 0 all, 1 without the system ones, 2 only those. </summary>
      public static T PROC_GetOriginalAttributes<T>(this DbSession db, string ids, string attrIds, int mode, bool links, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetOriginalAttributes @p_stIds = :ids:, @p_stAttrIds = :attrs:, @p_inMode = :mode:, @p_biLinks = :links:";
         const string PGSQL = "exec dt_objects.prGetOriginalAttributes(p_stIds => :ids:, p_stAttrIds => :attrs:, p_inMode => :mode:, p_biLinks => :links:, cr => :pCr:);";
         // ids hold version ids when links is false and link ids when it is true, so the list and
         // the flag have to be switched together.
         var parameters = new QueryParameters
         {
            { "ids", DbType.String, ids ?? "" }, { "attrs", DbType.String, attrIds ?? "" }, { "mode", DbType.Int32, mode }, { "links", DbType.Boolean, links }
         };
         return executor(db.CreateQuery(nameof(PROC_GetOriginalAttributes), MSSQL, PGSQL, parameters));
      }

      /// <summary> objectIds, states: four big-endian bytes each (no states: any); mode 1 the open notes only. </summary>
      public static T PROC_GetNotesCounts<T>(this DbSession db, byte[] objectIds, int objectCode, byte[] states, int mode, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNotesCounts @p_binIds = :ids:, @p_inObjectType = :code:, @p_binStates = :states:, @p_inMode = :mode:";
         const string PGSQL = "exec dt_notes.prGetNotesCounts(p_binIds => :ids:, p_inObjectType => :code:, p_binStates => :states:, p_inMode => :mode:, cr => :pCr:);";
         // This is the only call here in the dt_notes schema. ids and states are packed like the
         // other binary id lists; states 3 and 4, for example, give 00 00 00 03 00 00 00 04.
         // Either array is bound exactly as given.
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, objectIds }, { "code", DbType.Int32, objectCode }, { "states", DbType.Binary, states }, { "mode", DbType.Int32, mode }
         };
         return executor(db.CreateQuery(nameof(PROC_GetNotesCounts), MSSQL, PGSQL, parameters));
      }
   }
}
