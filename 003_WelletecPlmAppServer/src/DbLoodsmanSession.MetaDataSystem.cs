namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the client's metadata reads (MainSystem/MetaDataSystem): the logged-in user, the attributes, the user groups.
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

        /// <summary>
        /// The attributes by mode: 0 all, 1 those that are not system, 2 the system ones.
        /// </summary>
        public static T MD_GetAttributeList2<T>(this DbSession db, int mode, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAttributeList2 @p_inMode = :pMode:";
            const string PGSQL = "exec md_types.prGetAttributeList2(p_inMode => :pMode:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pMode", DbType.Int32, mode }
            };
            return executor(db.CreateQuery(nameof(MD_GetAttributeList2), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The user groups: _ID, _NAME, _FULLNAME, _IS_ADMIN.
        /// </summary>
        public static T MD_GetUserGroupList<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUserGroupList";
            const string PGSQL = "exec md_types.prGetUserGroupList(cr => :pCr:);";
            return executor(db.CreateQuery(nameof(MD_GetUserGroupList), MSSQL, PGSQL, new QueryParameters()));
        }
    }
}
