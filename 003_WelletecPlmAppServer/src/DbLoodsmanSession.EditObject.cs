namespace Welletec.Plm.AppServer
{
   using System;
   using System.Collections.Generic;
   using System.Data;
   using System.Linq;
   using System.Text.Json;
   using Welletec.Plm.AppServer.Audit;
   using Welletec.Plm.AppServer.Audit.Model.Common;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/EditObjectSystem: new objects, versions and copies, links, attribute values, states, deletion,
   /// renames and spec info (Database/objectwrite.sql). A batch's rows go as a JSON array. New objects, versions, links,
   /// attribute values, states and deletions go to the object-access audit with the lock id (a link by its two versions).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary> The audit's mapping of each id with the access: a version's, or a link's (its two versions). </summary>
      private static ObjectAccessMappingBuilder MapIds(ObjectAccessMappingBuilder m, IEnumerable<int> ids, bool links, EntityAccessType access) =>
         ids.Aggregate(m, (b, id) => links ? b.MapLink(access, id) : b.MapKey(access, id));

      /// <summary> The id that each row of a JSON array names in the field. </summary>
      private static IEnumerable<int> RowIds(string rows, string field) =>
         JsonDocument.Parse(rows).RootElement.EnumerateArray().Select(row => row.GetProperty(field).GetInt32());

      public static T PROC_NewObjects<T>(this DbSession db, string rows, int lockId, Func<IDbQuery, T> executor, QueryAuditOptions auditOptions = null)
      {
         const string MSSQL = "exec dbo.prNewObjects @p_jsRows = :rows:";
         const string PGSQL = "exec dt_objects.prNewObjects(p_jsRows => :rows:, cr => :pCr:);";
         var query = db.CreateQuery(nameof(PROC_NewObjects), MSSQL, PGSQL, new QueryParameters { { "rows", DbType.String, rows } });
         return db.ExecuteQueryWithAudit(query, executor, auditOptions, m => m
            .MapLockId(lockId)
            .MapKeyDataSource(EntityAccessType.Create, "_NEW_ID", "_TYPE", "_NEW_PRODUCT", "_NEW_VERSION"));
      }

      /// <summary> A new link is recorded by its two versions (its id is made by the call). </summary>
      public static T PROC_AddLinks<T>(this DbSession db, string rows, int lockId, Func<IDbQuery, T> executor, QueryAuditOptions auditOptions = null)
      {
         const string MSSQL = "exec dbo.prAddLinks @p_jsRows = :rows:";
         const string PGSQL = "exec dt_objects.prAddLinks(p_jsRows => :rows:, cr => :pCr:);";
         var query = db.CreateQuery(nameof(PROC_AddLinks), MSSQL, PGSQL, new QueryParameters { { "rows", DbType.String, rows } });
         return db.ExecuteQueryWithAudit(query, executor, auditOptions, m =>
            MapIds(m.MapLockId(lockId), RowIds(rows, "parent").Concat(RowIds(rows, "child")), false, EntityAccessType.Create));
      }

      public static T PROC_UpdLinks<T>(this DbSession db, string rows, bool delete, int lockId, Func<IDbQuery, T> executor, QueryAuditOptions auditOptions = null)
      {
         const string MSSQL = "exec dbo.prUpdLinks @p_jsRows = :rows:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_objects.prUpdLinks(p_jsRows => :rows:, p_biDelete => :delete:, cr => :pCr:);";
         var parameters = new QueryParameters { { "rows", DbType.String, rows }, { "delete", DbType.Boolean, delete } };
         return db.ExecuteQueryWithAudit(db.CreateQuery(nameof(PROC_UpdLinks), MSSQL, PGSQL, parameters), executor, auditOptions, m =>
            MapIds(m.MapLockId(lockId), RowIds(rows, "link"), true, delete ? EntityAccessType.Delete : EntityAccessType.Write));
      }

      /// <summary> kind: 0 the values of versions, 1 of links. </summary>
      public static T PROC_SetAttrValues<T>(this DbSession db, string rows, int kind, bool delete, int lockId, Func<IDbQuery, T> executor,
         QueryAuditOptions auditOptions = null)
      {
         const string MSSQL = "exec dbo.prSetAttrValues @p_jsRows = :rows:, @p_inKind = :kind:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_objects.prSetAttrValues(p_jsRows => :rows:, p_inKind => :kind:, p_biDelete => :delete:, cr => :pCr:);";
         var parameters = new QueryParameters { { "rows", DbType.String, rows }, { "kind", DbType.Int32, kind }, { "delete", DbType.Boolean, delete } };
         return db.ExecuteQueryWithAudit(db.CreateQuery(nameof(PROC_SetAttrValues), MSSQL, PGSQL, parameters), executor, auditOptions, m =>
            MapIds(m.MapLockId(lockId), RowIds(rows, "id"), kind == 1, EntityAccessType.Write));
      }

      /// <summary> mode: 0 set the state (by id, or by name when the id is 0), 1 delete the versions. </summary>
      public static T PROC_VersionsBatch<T>(this DbSession db, string ids, int mode, int stateId, string state, int lockId, Func<IDbQuery, T> executor,
         QueryAuditOptions auditOptions = null)
      {
         const string MSSQL = "exec dbo.prVersionsBatch @p_stIds = :ids:, @p_inMode = :mode:, @p_inIdState = :stateId:, @p_stState = :state:";
         const string PGSQL = "exec dt_objects.prVersionsBatch(p_stIds => :ids:, p_inMode => :mode:, p_inIdState => :stateId:, p_stState => :state:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.String, ids ?? "" }, { "mode", DbType.Int32, mode }, { "stateId", DbType.Int32, stateId }, { "state", DbType.String, state }
         };
         return db.ExecuteQueryWithAudit(db.CreateQuery(nameof(PROC_VersionsBatch), MSSQL, PGSQL, parameters), executor, auditOptions, m =>
            MapIds(m.MapLockId(lockId), (ids ?? "").Split(',').Where(id => int.TryParse(id, out _)).Select(int.Parse), false,
               mode == 1 ? EntityAccessType.Delete : EntityAccessType.Write));
      }

      /// <summary> product null: the next version of the source's object; else a copy named product. </summary>
      public static T PROC_CopyVersion<T>(this DbSession db, int sourceId, string product, string state, int options, string files, int lockId,
         Func<IDbQuery, T> executor, QueryAuditOptions auditOptions = null)
      {
         const string MSSQL = "exec dbo.prCopyVersion @p_inIdSource = :source:, @p_stProduct = :product:, @p_stState = :state:, @p_inOptions = :options:, @p_jsFiles = :files:";
         const string PGSQL = "exec dt_objects.prCopyVersion(p_inIdSource => :source:, p_stProduct => :product:, p_stState => :state:, p_inOptions => :options:, p_jsFiles => :files:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "source", DbType.Int32, sourceId }, { "product", DbType.String, product }, { "state", DbType.String, state },
            { "options", DbType.Int32, options }, { "files", DbType.String, files }
         };
         return db.ExecuteQueryWithAudit(db.CreateQuery(nameof(PROC_CopyVersion), MSSQL, PGSQL, parameters), executor, auditOptions, m => m
            .MapLockId(lockId)
            .MapKeyDataSource(EntityAccessType.Create, "_ID"));
      }

      /// <summary> mode: 0 rename the object of the version id, 1 renumber the version, 2 move the link id below the version name names. </summary>
      public static T PROC_Rename<T>(this DbSession db, int id, int mode, string name, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prRename @p_inId = :id:, @p_inMode = :mode:, @p_stName = :name:";
         const string PGSQL = "exec dt_objects.prRename(p_inId => :id:, p_inMode => :mode:, p_stName => :name:, cr => :pCr:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, id }, { "mode", DbType.Int32, mode }, { "name", DbType.String, name } };
         return executor(db.CreateQuery(nameof(PROC_Rename), MSSQL, PGSQL, parameters));
      }

      /// <summary> kind: 0 a version, 1 a link, 2 an object (by its main version id, or when it is 0 by type id and product). </summary>
      public static T PROC_SetSpecInfo<T>(this DbSession db, string consumer, int kind, int id, int typeId, string product, byte[] info, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prSetSpecInfo @p_stConsumer = :consumer:, @p_inKind = :kind:, @p_inId = :id:, @p_inIdType = :typeId:, @p_stProduct = :product:, @p_binInfo = :info:";
         const string PGSQL = "exec dt_objects.prSetSpecInfo(p_stConsumer => :consumer:, p_inKind => :kind:, p_inId => :id:, p_inIdType => :typeId:, p_stProduct => :product:, p_binInfo => :info:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "consumer", DbType.String, consumer ?? "" }, { "kind", DbType.Int32, kind }, { "id", DbType.Int32, id },
            { "typeId", DbType.Int32, typeId }, { "product", DbType.String, product }, { "info", DbType.Binary, info }
         };
         return executor(db.CreateQuery(nameof(PROC_SetSpecInfo), MSSQL, PGSQL, parameters));
      }
   }
}
