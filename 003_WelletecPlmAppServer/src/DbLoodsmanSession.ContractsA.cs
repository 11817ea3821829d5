namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the user properties, system settings, sequences (numerators), user sets and calendars.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        public static T PROC_GetUserProperty<T>(this DbSession db, string name, Func<IDbQuery<DtoPROC_GetUserProperty>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUserProperty @p_name = :name:";
            const string PGSQL = "exec md_types.prGetUserProperty(p_name => :name:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            return executor(db.CreateQuery<DtoPROC_GetUserProperty>(nameof(PROC_GetUserProperty), MSSQL, PGSQL, parameters));
        }

        public static void PROC_SetUserProperty(this DbSession db, string name, byte[] value)
        {
            const string MSSQL = "exec dbo.prSetUserProperty @p_name = :name:, @p_value = :value:";
            const string PGSQL = "exec md_types.prSetUserProperty(p_name => :name:, p_value => :value:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "value", DbType.Binary, value }
            };
            db.ExecuteCommand(nameof(PROC_SetUserProperty), MSSQL, PGSQL, parameters);
        }

        public static void PROC_DelUserProperty(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelUserProperty @p_name = :name:";
            const string PGSQL = "exec md_types.prDelUserProperty(p_name => :name:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            db.ExecuteCommand(nameof(PROC_DelUserProperty), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The settings' ids, names and value sizes (_ID, _NAME, _SIZE).
        /// </summary>
        public static T PROC_GetSystemSettingList<T>(this DbSession db, Func<IDbQuery<DtoPROC_GetSystemSettingList>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSystemSettingList";
            const string PGSQL = "exec md_types.prGetSystemSettingList(cr => :pCr:);";
            return executor(db.CreateQuery<DtoPROC_GetSystemSettingList>(nameof(PROC_GetSystemSettingList), MSSQL, PGSQL, new QueryParameters()));
        }

        public static T PROC_GetSystemSetting<T>(this DbSession db, string name, Func<IDbQuery<DtoPROC_GetSystemSetting>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSystemSetting @p_name = :name:";
            const string PGSQL = "exec md_types.prGetSystemSetting(p_name => :name:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name }
            };
            return executor(db.CreateQuery<DtoPROC_GetSystemSetting>(nameof(PROC_GetSystemSetting), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Writes a setting; a null value removes it.
        /// </summary>
        public static void PROC_SetSystemSetting(this DbSession db, string name, byte[] value)
        {
            const string MSSQL = "exec dbo.prSetSystemSetting @p_name = :name:, @p_value = :value:";
            const string PGSQL = "exec md_types.prSetSystemSetting(p_name => :name:, p_value => :value:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "value", DbType.Binary, value }
            };
            db.ExecuteCommand(nameof(PROC_SetSystemSetting), MSSQL, PGSQL, parameters);
        }

        public static void PROC_SetSystemSettingName(this DbSession db, string oldName, string newName)
        {
            const string MSSQL = "exec dbo.prSetSystemSettingName @p_oldName = :oldName:, @p_newName = :newName:";
            const string PGSQL = "exec md_types.prSetSystemSettingName(p_oldName => :oldName:, p_newName => :newName:);";
            var parameters = new QueryParameters
            {
                { "oldName", DbType.String, oldName },
                { "newName", DbType.String, newName }
            };
            db.ExecuteCommand(nameof(PROC_SetSystemSettingName), MSSQL, PGSQL, parameters);
        }
    }
}
