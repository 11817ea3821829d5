namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the client's metadata reads (MainSystem/MetaDataSystem): the logged-in user.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// One row of the user: _ID, _NAME, _FULLNAME, _PROFILE, _ID_PROFILE, _USERDIR, _FILEDIR.
        /// </summary>
        public static T MD_GetUserInfo<T>(this DbSession db, int userId, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUserInfo @p_inIdUser = :pIdUser:";
            const string PGSQL = "exec md_types.prGetUserInfo(p_inIdUser => :pIdUser:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pIdUser", DbType.Int32, userId }
            };
            return executor(db.CreateQuery(nameof(MD_GetUserInfo), MSSQL, PGSQL, parameters));
        }
    }
}
