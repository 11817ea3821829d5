namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the client's connection (MainSystem/ConnectionSystem): a user's sign-in data and
    /// the name of the database server.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        public static T COMM_GetUserAuthData<T>(this DbSession db, string userName, Func<IDbQuery<DtoCOMM_GetUserAuthData>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUserAuthData @p_stUserName = :pUserName:";
            const string PGSQL = "exec md_types.prGetUserAuthData(p_stUserName => :pUserName:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pUserName", DbType.String, userName }
            };
            return executor(db.CreateQuery<DtoCOMM_GetUserAuthData>(nameof(COMM_GetUserAuthData), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The database server's full name and version, one row with column _NAME.
        /// </summary>
        public static T COMM_GetDBMSName<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "select @@version as _NAME";
            const string PGSQL = "select version() as \"_NAME\"";
            return executor(db.CreateQuery(nameof(COMM_GetDBMSName), MSSQL, PGSQL, new QueryParameters()));
        }
    }
}
