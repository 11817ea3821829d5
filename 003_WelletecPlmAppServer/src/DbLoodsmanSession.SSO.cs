/*
 * Extension methods on DbSession that read and write the SSO synchronisation state through stored
 * procedures in the dt_sso schema, each carrying one MSSQL text and one PostgreSQL text. The two
 * readers build a typed query and hand it to the caller's function, returning whatever that
 * function returns, while the writer runs its command at once and returns nothing.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the synchronisation with the SSO service: the database property "SSOSync" and the version of
    /// the last SSO message applied.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// No parameters are bound here; the caller's iterator decides how the returned rows are
        /// read.
        /// </summary>
        public static T COMM_GetDbPropertySSOSync<T>(this DbSession db, Func<IDbQuery<DtoCOMM_GetDbPropertySSOSync>, T> iterator)
        {
            const string MSSQL = "exec dbo.prGetDbPropertySSOSync";
            // Only the PostgreSQL text names the :pCr: placeholder; no entry for it is added to
            // the parameter set here.
            const string PGSQL = "exec dt_sso.prGetDbPropertySSOSync(cr => :pCr:);";
            return iterator(db.CreateQuery<DtoCOMM_GetDbPropertySSOSync>(nameof(COMM_GetDbPropertySSOSync), MSSQL, PGSQL, new QueryParameters()));
        }

        public static T COMM_GetSSOSyncVersion<T>(this DbSession db, Func<IDbQuery<DtoCOMM_GetSSOSyncVersion>, T> iterator)
        {
            const string MSSQL = "exec dbo.prGetSSOSyncVersion";
            const string PGSQL = "exec dt_sso.prGetSSOSyncVersion(cr => :pCr:);";
            return iterator(db.CreateQuery<DtoCOMM_GetSSOSyncVersion>(nameof(COMM_GetSSOSyncVersion), MSSQL, PGSQL, new QueryParameters()));
        }

        public static void COMM_SetSSOSyncVersion(this DbSession db, DateTime version)
        {
            // The version is bound as DateTime2, which keeps fractional seconds beyond the
            // precision of the older SQL Server datetime type.
            const string MSSQL = "exec dbo.prSetSSOSyncVersion @p_dtVersion = :pVersion:";
            const string PGSQL = "exec dt_sso.prSetSSOSyncVersion(p_dtVersion => :pVersion:);";
            var parameters = new QueryParameters
            {
                { "pVersion", DbType.DateTime2, version }
            };
            db.ExecuteCommand(nameof(COMM_SetSSOSyncVersion), MSSQL, PGSQL, parameters);
        }
    }
}
