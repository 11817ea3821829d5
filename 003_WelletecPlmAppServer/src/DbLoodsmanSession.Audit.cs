/*
 * Each method builds one stored-procedure call written twice, once for SQL Server and once for
 * PostgreSQL, plus a named parameter set. It hands all of these to DbSession under the method's
 * own name. The reads build a typed query and pass it to the caller's executor, and the method
 * returns whatever the executor returns. The privilege snapshot runs as a command with no result,
 * and it has to run before the privilege differences are read.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers the audit log reads: the names of object versions, and the privileges a workflow operation changed
    /// (a baseline is taken before the operation, the differences are read after it).
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// Reads the type and product of one version through a typed query, and the caller's
        /// executor decides how the rows are consumed.
        /// </summary>
        public static T DA_GetTypeProductVersion<T>(this DbSession db, int versionId, Func<IDbQuery<DtoDA_GetTypeProductVersion>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeProductVersion @p_inIdVersion = :pVersionId:";
            // Placeholders are written :name: and must match a key in the parameters below. The
            // PostgreSQL text also names :pCr: for its result cursor, which is not among the
            // parameters built here.
            const string PGSQL = "exec dt_objects.prGetTypeProductVersion(p_inIdVersion => :pVersionId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pVersionId", DbType.Int32, versionId }
            };
            // nameof keeps the query's name tied to the method, so a rename cannot leave the two
            // out of step.
            return executor(db.CreateQuery<DtoDA_GetTypeProductVersion>(nameof(DA_GetTypeProductVersion), MSSQL, PGSQL, parameters));
        }

        /// <summary> The parent and the child version of a link, one row each. </summary>
        public static T DA_GetLinkVersions<T>(this DbSession db, int linkId, Func<IDbQuery<DtoDA_GetLinkVersions>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetLinkVersions @p_inIdLink = :pLinkId:";
            const string PGSQL = "exec dt_objects.prGetLinkVersions(p_inIdLink => :pLinkId:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pLinkId", DbType.Int32, linkId }
            };
            return executor(db.CreateQuery<DtoDA_GetLinkVersions>(nameof(DA_GetLinkVersions), MSSQL, PGSQL, parameters));
        }

        /// <summary> ids: the version ids packed four big-endian bytes each (ConvertEx.ToBigEndian). </summary>
        public static T PROC_GetObjectsAudit<T>(this DbSession db, byte[] ids, Func<IDbQuery<DtoPROC_GetObjectsAudit>, T> executor)
        {
            // For versions 5 and 258 the array is 00 00 00 05 00 00 01 02: eight bytes, four per
            // id.
            const string MSSQL = "exec dbo.prGetObjectsAudit @p_binIds = :pIds:";
            const string PGSQL = "exec dt_objects.prGetObjectsAudit(p_binIds => :pIds:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pIds", DbType.Binary, ids }
            };
            return executor(db.CreateQuery<DtoPROC_GetObjectsAudit>(nameof(PROC_GetObjectsAudit), MSSQL, PGSQL, parameters));
        }

        public static void COMM_CreateAuditTablePrivilegesByStages(this DbSession db)
        {
            const string MSSQL = "exec dbo.prCreateAuditTablePrivilegesByStages";
            const string PGSQL = "exec dt_access.prCreateAuditTablePrivilegesByStages();";
            // An empty parameter set is still passed, since neither text has a placeholder.
            db.ExecuteCommand(nameof(COMM_CreateAuditTablePrivilegesByStages), MSSQL, PGSQL, new QueryParameters());
        }

        public static T COMM_GetAuditPrivilegesByStages<T>(this DbSession db, Func<IDbQuery<DtoCOMM_GetAuditPrivilegesByStages>, T> executor)
        {
            // This is read after the operation, once COMM_CreateAuditTablePrivilegesByStages has
            // taken the baseline.
            const string MSSQL = "exec dbo.prGetAuditPrivilegesByStages";
            const string PGSQL = "exec dt_access.prGetAuditPrivilegesByStages(cr => :pCr:);";
            return executor(db.CreateQuery<DtoCOMM_GetAuditPrivilegesByStages>(nameof(COMM_GetAuditPrivilegesByStages), MSSQL, PGSQL, new QueryParameters()));
        }
    }
}
