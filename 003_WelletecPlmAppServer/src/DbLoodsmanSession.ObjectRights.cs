/*
 * Grants or revokes access rights on an object version for a department or role by calling stored
 * procedures. Each method writes the same call twice: once as an SQL Server exec with @ arguments,
 * and once as a PostgreSQL call into the dt_access schema. It binds its integer arguments as Int32
 * parameters and hands both texts to ExecuteCommand along with its own method name.
 */
using System;
using System.Data;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model.Common;

namespace Welletec.Plm.AppServer;

internal static partial class DbLoodsmanSession
{
    public static void PROC_GrantDepRightsForObject(this DbSession db,
        int pVersionId,
        int pDepartmentId,
        int pPrivileges)
    {
        // Placeholders written as :name: correspond to the keys added to queryParams, so a
        // placeholder and its key must be renamed together.
        const string sqlServer = "exec dbo.prGrantDepRightsForObject" +
            "\r\n    @ID=:pVersionId:, @DEPARTMENT_ID=:pDepartmentId:" +
            ", @PRIVILEGES=:pPrivileges:";
        // Arguments are passed by name with =>, so their order in this text does not depend on the
        // procedure's parameter order.
        const string postgre = "exec dt_access.prgrantdeprightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                        p_iniddepartment => :pDepartmentId:," +
            "\r\n                                        p_inprivileges => :pPrivileges:);";

        // No range check is made here; the three integers go to the procedure as given.
        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pDepartmentId", DbType.Int32, pDepartmentId },
            { "pPrivileges", DbType.Int32, pPrivileges }
        };
        // ExecuteCommand receives both texts and picks which one runs.
        db.ExecuteCommand(nameof(PROC_GrantDepRightsForObject), sqlServer, postgre, queryParams);
    }

    public static void PROC_RevokeRoleRightsForObject(this DbSession db,
        int pVersionId,
        int pRoleId)
    {
        // Unlike the grant, this call passes no privileges value, only the version and the role.
        const string sqlServer = "exec dbo.prRevokeRoleRightsForObject" +
            "\r\n    @ID=:pVersionId:, @Role_ID=:pRoleId:";
        const string postgre = "exec dt_access.prrevokerolerightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                          p_inidrole => :pRoleId:);";

        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pRoleId", DbType.Int32, pRoleId }
        };
        db.ExecuteCommand(nameof(PROC_RevokeRoleRightsForObject), sqlServer, postgre, queryParams);
    }

    public static void PROC_RevokeDepRightsForObject(this DbSession db,
        int pVersionId,
        int pDepartmentId)
    {
        // Uses the same @DEPARTMENT_ID argument name as the department grant above.
        const string sqlServer = "exec dbo.prRevokeDepRightsForObject" +
            "\r\n    @ID=:pVersionId:, @DEPARTMENT_ID=:pDepartmentId:";
        const string postgre = "exec dt_access.prrevokedeprightsforobject(" +
            "p_inidversion => :pVersionId:," +
            "\r\n                                         p_iniddepartment => :pDepartmentId:);";

        var queryParams = new QueryParameters
        {
            { "pVersionId", DbType.Int32, pVersionId },
            { "pDepartmentId", DbType.Int32, pDepartmentId }
        };
        db.ExecuteCommand(nameof(PROC_RevokeDepRightsForObject), sqlServer, postgre, queryParams);
    }
}
