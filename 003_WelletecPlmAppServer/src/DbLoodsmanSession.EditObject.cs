namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/EditObjectSystem: new objects, versions and copies, links, attribute values, states, deletion,
   /// renames and spec info (Database/objectwrite.sql). A batch's rows go as a JSON array.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      public static T PROC_NewObjects<T>(this DbSession db, string rows, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prNewObjects @p_jsRows = :rows:";
         const string PGSQL = "exec dt_objects.prNewObjects(p_jsRows => :rows:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_NewObjects), MSSQL, PGSQL, new QueryParameters { { "rows", DbType.String, rows } }));
      }

      public static T PROC_AddLinks<T>(this DbSession db, string rows, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prAddLinks @p_jsRows = :rows:";
         const string PGSQL = "exec dt_objects.prAddLinks(p_jsRows => :rows:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(PROC_AddLinks), MSSQL, PGSQL, new QueryParameters { { "rows", DbType.String, rows } }));
      }

      public static T PROC_UpdLinks<T>(this DbSession db, string rows, bool delete, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prUpdLinks @p_jsRows = :rows:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_objects.prUpdLinks(p_jsRows => :rows:, p_biDelete => :delete:, cr => :pCr:);";
         var parameters = new QueryParameters { { "rows", DbType.String, rows }, { "delete", DbType.Boolean, delete } };
         return executor(db.CreateQuery(nameof(PROC_UpdLinks), MSSQL, PGSQL, parameters));
      }

      /// <summary> kind: 0 the values of versions, 1 of links. </summary>
      public static T PROC_SetAttrValues<T>(this DbSession db, string rows, int kind, bool delete, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prSetAttrValues @p_jsRows = :rows:, @p_inKind = :kind:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_objects.prSetAttrValues(p_jsRows => :rows:, p_inKind => :kind:, p_biDelete => :delete:, cr => :pCr:);";
         var parameters = new QueryParameters { { "rows", DbType.String, rows }, { "kind", DbType.Int32, kind }, { "delete", DbType.Boolean, delete } };
         return executor(db.CreateQuery(nameof(PROC_SetAttrValues), MSSQL, PGSQL, parameters));
      }

      /// <summary> mode: 0 set the state (by id, or by name when the id is 0), 1 delete the versions. </summary>
      public static T PROC_VersionsBatch<T>(this DbSession db, string ids, int mode, int stateId, string state, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prVersionsBatch @p_stIds = :ids:, @p_inMode = :mode:, @p_inIdState = :stateId:, @p_stState = :state:";
         const string PGSQL = "exec dt_objects.prVersionsBatch(p_stIds => :ids:, p_inMode => :mode:, p_inIdState => :stateId:, p_stState => :state:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "ids", DbType.String, ids ?? "" }, { "mode", DbType.Int32, mode }, { "stateId", DbType.Int32, stateId }, { "state", DbType.String, state }
         };
         return executor(db.CreateQuery(nameof(PROC_VersionsBatch), MSSQL, PGSQL, parameters));
      }

      /// <summary> product null: the next version of the source's object; else a copy named product. </summary>
      public static T PROC_CopyVersion<T>(this DbSession db, int sourceId, string product, string state, int options, string files, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prCopyVersion @p_inIdSource = :source:, @p_stProduct = :product:, @p_stState = :state:, @p_inOptions = :options:, @p_jsFiles = :files:";
         const string PGSQL = "exec dt_objects.prCopyVersion(p_inIdSource => :source:, p_stProduct => :product:, p_stState => :state:, p_inOptions => :options:, p_jsFiles => :files:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "source", DbType.Int32, sourceId }, { "product", DbType.String, product }, { "state", DbType.String, state },
            { "options", DbType.Int32, options }, { "files", DbType.String, files }
         };
         return executor(db.CreateQuery(nameof(PROC_CopyVersion), MSSQL, PGSQL, parameters));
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
