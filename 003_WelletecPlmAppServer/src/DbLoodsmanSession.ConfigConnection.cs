/*
 * Extension methods on DbSession that each wrap one stored procedure. Each method keeps two texts
 * side by side: a SQL Server call under dbo and a PostgreSQL call under md_types. Readers pass the
 * two texts and a QueryParameters set to CreateQuery and hand the resulting query to the caller's
 * executor delegate. Whatever that delegate returns becomes the method's result, so the caller
 * decides how the rows are read. Writers pass the same inputs to ExecuteCommand and return
 * nothing. In both texts the :name: placeholders must match the keys added to QueryParameters.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the configuration connection: administrator checks, distributed-sync members, database and organization properties, digital-signature settings and clearing a database.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// Takes no inputs, so the parameter set is empty. The PostgreSQL text still names a cr
        /// =&gt; :pCr: argument that no entry here supplies, which is the same shape as every
        /// reader shown in this class.
        /// </summary>
        public static T CVI_IsRootDPC<T>(this DbSession db, Func<IDbQuery<DtoCVI_IsRootDPC>, T> executor)
        {
            const string MSSQL = "exec dbo.prIsRootDPC";
            const string PGSQL = "exec md_types.prIsRootDPC(cr => :pCr:);";
            var parameters = new QueryParameters();
            // The first argument is nameof of this method, so renaming the method also changes the
            // label string that CreateQuery receives.
            return executor(db.CreateQuery<DtoCVI_IsRootDPC>(nameof(CVI_IsRootDPC), MSSQL, PGSQL, parameters));
        }

        public static T CVI_GetBiDPC<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetBiDPC>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetBiDPC";
            const string PGSQL = "exec md_types.prGetBiDPC(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_GetBiDPC>(nameof(CVI_GetBiDPC), MSSQL, PGSQL, parameters));
        }

        public static T CVI_UseSync<T>(this DbSession db, Func<IDbQuery<DtoCVI_UseSync>, T> executor)
        {
            const string MSSQL = "exec dbo.prUseSync";
            const string PGSQL = "exec md_types.prUseSync(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_UseSync>(nameof(CVI_UseSync), MSSQL, PGSQL, parameters));
        }

        public static T CVI_IsRoot<T>(this DbSession db, Func<IDbQuery<DtoCVI_IsRoot>, T> executor)
        {
            const string MSSQL = "exec dbo.prIsRoot";
            const string PGSQL = "exec md_types.prIsRoot(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoCVI_IsRoot>(nameof(CVI_IsRoot), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Runs as a command rather than a query, so the PostgreSQL call has no cursor argument and
        /// nothing is read back. Neither text passes any argument.
        /// </summary>
        public static void CED_ClearDbData(this DbSession db)
        {
            const string MSSQL = "exec dbo.prClearDbData";
            const string PGSQL = "exec md_types.prClearDbData();";
            var parameters = new QueryParameters();
            db.ExecuteCommand(nameof(CED_ClearDbData), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Has the same parameterless command shape as CED_ClearDbData and differs only in the
        /// procedure named in each text.
        /// </summary>
        public static void CED_ClearDbMetaData(this DbSession db)
        {
            const string MSSQL = "exec dbo.prClearDbMetaData";
            const string PGSQL = "exec md_types.prClearDbMetaData();";
            var parameters = new QueryParameters();
            db.ExecuteCommand(nameof(CED_ClearDbMetaData), MSSQL, PGSQL, parameters);
        }

        public static T PROC_GetSynchMembers<T>(this DbSession db, Func<IDbQuery<DtoPROC_GetSynchMembers>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSynchMembers";
            const string PGSQL = "exec md_types.prGetSynchMembers(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery<DtoPROC_GetSynchMembers>(nameof(PROC_GetSynchMembers), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Unlike the other readers in this file, it builds an untyped IDbQuery, so the executor
        /// reads the rows without a Dto shape. idOrg and paramType bind as Int32 to :idOrg: and
        /// :paramType: in both texts.
        /// </summary>
        public static T DbAdmin_GetOrgProperties<T>(this DbSession db, int idOrg, int paramType, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetOrgProperties @p_idOrg = :idOrg:, @p_paramType = :paramType:";
            const string PGSQL = "exec md_types.prGetOrgProperties(p_idOrg => :idOrg:, p_paramType => :paramType:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idOrg", DbType.Int32, idOrg },
                { "paramType", DbType.Int32, paramType }
            };
            return executor(db.CreateQuery(nameof(DbAdmin_GetOrgProperties), MSSQL, PGSQL, parameters));
        }

        public static T COMM_GetDBPropertiesEx<T>(this DbSession db, int propertyGroup, Func<IDbQuery<DtoCOMM_GetDBPropertiesEx>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetDBPropertiesEx @p_propertyGroup = :propertyGroup:";
            const string PGSQL = "exec md_types.prGetDBPropertiesEx(p_propertyGroup => :propertyGroup:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "propertyGroup", DbType.Int32, propertyGroup }
            };
            return executor(db.CreateQuery<DtoCOMM_GetDBPropertiesEx>(nameof(COMM_GetDBPropertiesEx), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Both inputs bind as DbType.String to :property: and :value:. The method returns void, so
        /// the caller learns of no outcome unless ExecuteCommand throws.
        /// </summary>
        public static void CVI_SetSignSettings(this DbSession db, string property, string value)
        {
            const string MSSQL = "exec dbo.prSetSignSettings @p_property = :property:, @p_value = :value:";
            const string PGSQL = "exec md_types.prSetSignSettings(p_property => :property:, p_value => :value:);";
            var parameters = new QueryParameters
            {
                { "property", DbType.String, property },
                { "value", DbType.String, value }
            };
            db.ExecuteCommand(nameof(CVI_SetSignSettings), MSSQL, PGSQL, parameters);
        }
    }
}
