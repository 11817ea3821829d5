/*
 * Calls the configuration stored procedures on either SQL Server (dbo schema) or PostgreSQL
 * (dt_config schema). Every method holds one text per dialect for the same procedure and hands
 * both to the DbSession, along with a parameter set whose keys match the :name: placeholders.
 * Reads build an IDbQuery and pass it to the caller's executor, so the caller alone decides how
 * rows are consumed, and the method returns whatever the executor returns. Writes run
 * ExecuteCommand and return nothing. Creates add an output pResult and return the int read back
 * from it after the command has run. The class keeps no state between calls. The ids returned by
 * the creates are what the id parameters of the other calls take.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary> Wrappers of MainSystem/ObjectConfigurationSystem (Database/versions_configs.sql). </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// This is the read shape every generic method here shares. The PostgreSQL text adds cr =&gt;
      /// :pCr:, which is not among the parameters built here and has no counterpart in the SQL
      /// Server text. The query is named with nameof, so its name follows a rename of the method.
      /// Nothing is read until executor is invoked, and its return value passes through unchanged.
      /// </summary>
      public static T CONF_GetCurrentConfig<T>(this DbSession db, int mode, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetCurrentConfig @p_inParams = :mode:";
         const string PGSQL = "exec dt_config.prGetCurrentConfig(p_inParams => :mode:, cr => :pCr:);";
         // The key "mode" must stay identical to the :mode: placeholder in both texts; only the
         // key, not the C# argument name, ties the value to the procedure parameter.
         return executor(db.CreateQuery(nameof(CONF_GetCurrentConfig), MSSQL, PGSQL, new QueryParameters { { "mode", DbType.Int32, mode } }));
      }

      public static T CONF_GetCurrentConfigObjects<T>(this DbSession db, int mode, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetCurrentConfigObjects @p_inParams = :mode:";
         const string PGSQL = "exec dt_config.prGetCurrentConfigObjects(p_inParams => :mode:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetCurrentConfigObjects), MSSQL, PGSQL, new QueryParameters { { "mode", DbType.Int32, mode } }));
      }

      /// <summary>
      /// Unlike the object-info wrappers, variants gets no null-to-empty coalescing, so a null
      /// string is handed to QueryParameters as null.
      /// </summary>
      public static void CONF_SetCurrentConfig(this DbSession db, string variants)
      {
         const string MSSQL = "exec dbo.prSetCurrentConfig @p_stVariants = :variants:";
         const string PGSQL = "exec dt_config.prSetCurrentConfig(p_stVariants => :variants:);";
         db.ExecuteCommand(nameof(CONF_SetCurrentConfig), MSSQL, PGSQL, new QueryParameters { { "variants", DbType.String, variants } });
      }

      /// <summary>
      /// There are no arguments, but an empty QueryParameters is still passed, so ExecuteCommand
      /// receives a collection rather than null.
      /// </summary>
      public static void CONF_ClearCurrentConfig(this DbSession db)
      {
         const string MSSQL = "exec dbo.prClearCurrentConfig";
         const string PGSQL = "exec dt_config.prClearCurrentConfig();";
         db.ExecuteCommand(nameof(CONF_ClearCurrentConfig), MSSQL, PGSQL, new QueryParameters());
      }

      public static void CONF_DelConfigVariant(this DbSession db, int item, int mode)
      {
         const string MSSQL = "exec dbo.prDelConfigVariant @p_inIdItem = :item:, @p_inParams = :mode:";
         const string PGSQL = "exec dt_config.prDelConfigVariant(p_inIdItem => :item:, p_inParams => :mode:);";
         db.ExecuteCommand(nameof(CONF_DelConfigVariant), MSSQL, PGSQL, new QueryParameters { { "item", DbType.Int32, item }, { "mode", DbType.Int32, mode } });
      }

      public static void CONF_UseCurrentConfig(this DbSession db, bool use)
      {
         const string MSSQL = "exec dbo.prUseCurrentConfig @p_biUse = :use:";
         const string PGSQL = "exec dt_config.prUseCurrentConfig(p_biUse => :use:);";
         db.ExecuteCommand(nameof(CONF_UseCurrentConfig), MSSQL, PGSQL, new QueryParameters { { "use", DbType.Boolean, use } });
      }

      public static int CONF_IsUseCurrentConfig(this DbSession db)
      {
         // This is the write-with-result shape. pResult is declared Output with no value and is
         // marked out only in the SQL Server text, while PostgreSQL passes it as a plain named
         // argument. GetOutputParameter<int> then reads it from what ExecuteCommand returned, so
         // the value exists only after the command has run.
         const string MSSQL = "exec dbo.prIsUseCurrentConfig @p_inUse = :pResult: out";
         const string PGSQL = "exec dt_config.prIsUseCurrentConfig(p_inUse => :pResult:);";
         return db.ExecuteCommand(nameof(CONF_IsUseCurrentConfig), MSSQL, PGSQL, new QueryParameters { { "pResult", ParameterDirection.Output, DbType.Int32 } }).GetOutputParameter<int>("pResult");
      }

      public static int CONF_NewChangeGroup(this DbSession db, int version, string name, int groupType)
      {
         const string MSSQL = "exec dbo.prNewChangeGroup @p_inIdVersion = :version:, @p_stName = :name:, @p_inGroupType = :groupType:, @p_inIdGroup = :pResult: out";
         const string PGSQL = "exec dt_config.prNewChangeGroup(p_inIdVersion => :version:, p_stName => :name:, p_inGroupType => :groupType:, p_inIdGroup => :pResult:);";
         return db.ExecuteCommand(nameof(CONF_NewChangeGroup), MSSQL, PGSQL, new QueryParameters { { "version", DbType.Int32, version }, { "name", DbType.String, name }, { "groupType", DbType.Int32, groupType }, { "pResult", ParameterDirection.Output, DbType.Int32 } }).GetOutputParameter<int>("pResult");
      }

      public static void CONF_UpChangeGroup(this DbSession db, int group, string name, int? groupType, bool remove)
      {
         const string MSSQL = "exec dbo.prUpChangeGroup @p_inIdGroup = :group:, @p_stName = :name:, @p_inGroupType = :groupType:, @p_biDel = :remove:";
         const string PGSQL = "exec dt_config.prUpChangeGroup(p_inIdGroup => :group:, p_stName => :name:, p_inGroupType => :groupType:, p_biDel => :remove:);";
         // Only groupType is nullable here, and it goes through DbNull() before being bound; name
         // and the two other values are bound as given.
         db.ExecuteCommand(nameof(CONF_UpChangeGroup), MSSQL, PGSQL, new QueryParameters { { "group", DbType.Int32, group }, { "name", DbType.String, name }, { "groupType", DbType.Int32, groupType.DbNull() }, { "remove", DbType.Boolean, remove } });
      }

      public static int CONF_NewChangeVariant(this DbSession db, int group, string name, int link, bool basic)
      {
         const string MSSQL = "exec dbo.prNewChangeVariant @p_inIdGroup = :group:, @p_stName = :name:, @p_inIdLink = :link:, @p_biBasic = :basic:, @p_inIdVariant = :pResult: out";
         const string PGSQL = "exec dt_config.prNewChangeVariant(p_inIdGroup => :group:, p_stName => :name:, p_inIdLink => :link:, p_biBasic => :basic:, p_inIdVariant => :pResult:);";
         return db.ExecuteCommand(nameof(CONF_NewChangeVariant), MSSQL, PGSQL, new QueryParameters { { "group", DbType.Int32, group }, { "name", DbType.String, name }, { "link", DbType.Int32, link }, { "basic", DbType.Boolean, basic }, { "pResult", ParameterDirection.Output, DbType.Int32 } }).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Unlike CONF_UpChangeGroup, every argument here is required and none is nullable.
      /// </summary>
      public static void CONF_UpChangeVariant(this DbSession db, int variant, string name, bool basic, bool remove)
      {
         const string MSSQL = "exec dbo.prUpChangeVariant @p_inIdVariant = :variant:, @p_stName = :name:, @p_biBasic = :basic:, @p_biDel = :remove:";
         const string PGSQL = "exec dt_config.prUpChangeVariant(p_inIdVariant => :variant:, p_stName => :name:, p_biBasic => :basic:, p_biDel => :remove:);";
         db.ExecuteCommand(nameof(CONF_UpChangeVariant), MSSQL, PGSQL, new QueryParameters { { "variant", DbType.Int32, variant }, { "name", DbType.String, name }, { "basic", DbType.Boolean, basic }, { "remove", DbType.Boolean, remove } });
      }

      public static void CONF_AddMemberToChangeVariant(this DbSession db, int variant, int link)
      {
         const string MSSQL = "exec dbo.prAddMemberToChangeVariant @p_inIdVariant = :variant:, @p_inIdLink = :link:";
         const string PGSQL = "exec dt_config.prAddMemberToChangeVariant(p_inIdVariant => :variant:, p_inIdLink => :link:);";
         db.ExecuteCommand(nameof(CONF_AddMemberToChangeVariant), MSSQL, PGSQL, new QueryParameters { { "variant", DbType.Int32, variant }, { "link", DbType.Int32, link } });
      }

      public static void CONF_CutMemberFromChangeVariant(this DbSession db, int variant, int link)
      {
         const string MSSQL = "exec dbo.prCutMemberFromChangeVariant @p_inIdVariant = :variant:, @p_inIdLink = :link:";
         const string PGSQL = "exec dt_config.prCutMemberFromChangeVariant(p_inIdVariant => :variant:, p_inIdLink => :link:);";
         db.ExecuteCommand(nameof(CONF_CutMemberFromChangeVariant), MSSQL, PGSQL, new QueryParameters { { "variant", DbType.Int32, variant }, { "link", DbType.Int32, link } });
      }

      public static T CONF_GetChangeVariants<T>(this DbSession db, int group, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetChangeVariants @p_inIdGroup = :group:";
         const string PGSQL = "exec dt_config.prGetChangeVariants(p_inIdGroup => :group:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetChangeVariants), MSSQL, PGSQL, new QueryParameters { { "group", DbType.Int32, group } }));
      }

      public static T CONF_GetVariantsForLink<T>(this DbSession db, int link, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVariantsForLink @p_inIdLink = :link:";
         const string PGSQL = "exec dt_config.prGetVariantsForLink(p_inIdLink => :link:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetVariantsForLink), MSSQL, PGSQL, new QueryParameters { { "link", DbType.Int32, link } }));
      }

      public static T CONF_GetObjectsForVariants<T>(this DbSession db, string variants, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetObjectsForVariants @p_stVariants = :variants:";
         const string PGSQL = "exec dt_config.prGetObjectsForVariants(p_stVariants => :variants:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetObjectsForVariants), MSSQL, PGSQL, new QueryParameters { { "variants", DbType.String, variants } }));
      }

      public static void CONF_SetChangeGroupForObj(this DbSession db, int version, int group, bool basic)
      {
         const string MSSQL = "exec dbo.prSetChangeGroupForObj @p_inIdVersion = :version:, @p_inIdGroup = :group:, @p_biBasic = :basic:";
         const string PGSQL = "exec dt_config.prSetChangeGroupForObj(p_inIdVersion => :version:, p_inIdGroup => :group:, p_biBasic => :basic:);";
         db.ExecuteCommand(nameof(CONF_SetChangeGroupForObj), MSSQL, PGSQL, new QueryParameters { { "version", DbType.Int32, version }, { "group", DbType.Int32, group }, { "basic", DbType.Boolean, basic } });
      }

      public static void CONF_DropChangeGroupForObj(this DbSession db, int version, int group)
      {
         const string MSSQL = "exec dbo.prDropChangeGroupForObj @p_inIdVersion = :version:, @p_inIdGroup = :group:";
         const string PGSQL = "exec dt_config.prDropChangeGroupForObj(p_inIdVersion => :version:, p_inIdGroup => :group:);";
         db.ExecuteCommand(nameof(CONF_DropChangeGroupForObj), MSSQL, PGSQL, new QueryParameters { { "version", DbType.Int32, version }, { "group", DbType.Int32, group } });
      }

      public static T CONF_GetObjectsForChangeGroup<T>(this DbSession db, int group, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetObjectsForChangeGroup @p_inIdGroup = :group:";
         const string PGSQL = "exec dt_config.prGetObjectsForChangeGroup(p_inIdGroup => :group:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetObjectsForChangeGroup), MSSQL, PGSQL, new QueryParameters { { "group", DbType.Int32, group } }));
      }

      public static T CONF_GetObjectConfigList<T>(this DbSession db, int version, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetObjectConfigList @p_inIdVersion = :version:";
         const string PGSQL = "exec dt_config.prGetObjectConfigList(p_inIdVersion => :version:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetObjectConfigList), MSSQL, PGSQL, new QueryParameters { { "version", DbType.Int32, version } }));
      }

      public static int CONF_CreateObjectConfig(this DbSession db, int version, string name, string variants)
      {
         const string MSSQL = "exec dbo.prCreateObjectConfig @p_inIdVersion = :version:, @p_stName = :name:, @p_stVariants = :variants:, @p_inIdConfig = :pResult: out";
         const string PGSQL = "exec dt_config.prCreateObjectConfig(p_inIdVersion => :version:, p_stName => :name:, p_stVariants => :variants:, p_inIdConfig => :pResult:);";
         return db.ExecuteCommand(nameof(CONF_CreateObjectConfig), MSSQL, PGSQL, new QueryParameters { { "version", DbType.Int32, version }, { "name", DbType.String, name }, { "variants", DbType.String, variants }, { "pResult", ParameterDirection.Output, DbType.Int32 } }).GetOutputParameter<int>("pResult");
      }

      public static void CONF_DropObjectConfig(this DbSession db, int config)
      {
         const string MSSQL = "exec dbo.prDropObjectConfig @p_inIdConfig = :config:";
         const string PGSQL = "exec dt_config.prDropObjectConfig(p_inIdConfig => :config:);";
         db.ExecuteCommand(nameof(CONF_DropObjectConfig), MSSQL, PGSQL, new QueryParameters { { "config", DbType.Int32, config } });
      }

      public static void CONF_RenameObjectConfig(this DbSession db, int config, string name)
      {
         const string MSSQL = "exec dbo.prRenameObjectConfig @p_inIdConfig = :config:, @p_stName = :name:";
         const string PGSQL = "exec dt_config.prRenameObjectConfig(p_inIdConfig => :config:, p_stName => :name:);";
         db.ExecuteCommand(nameof(CONF_RenameObjectConfig), MSSQL, PGSQL, new QueryParameters { { "config", DbType.Int32, config }, { "name", DbType.String, name } });
      }

      public static T CONF_GetObjectConfig<T>(this DbSession db, int config, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetObjectConfig @p_inIdConfig = :config:";
         const string PGSQL = "exec dt_config.prGetObjectConfig(p_inIdConfig => :config:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetObjectConfig), MSSQL, PGSQL, new QueryParameters { { "config", DbType.Int32, config } }));
      }

      public static void CONF_ObjectConfigToCurrentConfig(this DbSession db, int config)
      {
         const string MSSQL = "exec dbo.prObjectConfigToCurrentConfig @p_inIdConfig = :config:";
         const string PGSQL = "exec dt_config.prObjectConfigToCurrentConfig(p_inIdConfig => :config:);";
         // The two copy calls take the same single key config and differ only in the procedure
         // name, so parameter binding cannot catch a mix-up between them.
         db.ExecuteCommand(nameof(CONF_ObjectConfigToCurrentConfig), MSSQL, PGSQL, new QueryParameters { { "config", DbType.Int32, config } });
      }

      public static void CONF_CurrentConfigToObjectConfig(this DbSession db, int config)
      {
         const string MSSQL = "exec dbo.prCurrentConfigToObjectConfig @p_inIdConfig = :config:";
         const string PGSQL = "exec dt_config.prCurrentConfigToObjectConfig(p_inIdConfig => :config:);";
         db.ExecuteCommand(nameof(CONF_CurrentConfigToObjectConfig), MSSQL, PGSQL, new QueryParameters { { "config", DbType.Int32, config } });
      }

      public static T CONF_GetConfigurableObjects<T>(this DbSession db, int version, int level, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetConfigurableObjects @p_inIdVersion = :version:, @p_inLevel = :level:";
         const string PGSQL = "exec dt_config.prGetConfigurableObjects(p_inIdVersion => :version:, p_inLevel => :level:, cr => :pCr:);";
         return executor(db.CreateQuery(nameof(CONF_GetConfigurableObjects), MSSQL, PGSQL, new QueryParameters { { "version", DbType.Int32, version }, { "level", DbType.Int32, level } }));
      }
   }
}
