/*
 * Extension methods on DbSession that call the md_types stored procedures behind users, roles, the
 * unit and post tree, a user's posts and photo, deputy posts and a user's SSO guid. Each reader
 * binds its ints into a QueryParameters set, builds a query named after the method and passes it
 * to the caller's function, whose return value it hands back. Users, groups, the role tree and
 * actor roles come as typed DTO queries; posts, the photo and deputy posts come as untyped
 * IDbQuery. CED_SetSSOGuidToUser is the only method here that runs a command at once, and it
 * returns nothing.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the org structure as the SSO model reads and marks it: users, roles (groups), the tree of units
    /// and posts, the roles of a user or a post, a user's posts and photo, a post's deputy posts, a user's SSO guid.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// idActor defaults to null and is bound as it is; the method adds no filtering of its own,
        /// so any narrowing to one actor happens in the procedure.
        /// </summary>
        public static T CVI_GetUsers<T>(this DbSession db, int? idActor = null, Func<IDbQuery<DtoCVI_GetUsers>, T> result = null)
        {
            const string MSSQL = "exec dbo.prGetUsers @p_idActor = :idActor:";
            const string PGSQL = "exec md_types.prGetUsers(p_idActor => :idActor:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor }
            };
            return result(db.CreateQuery<DtoCVI_GetUsers>(nameof(CVI_GetUsers), MSSQL, PGSQL, parameters));
        }

        public static T CVI_GetGroups<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetGroups>, T> result)
        {
            const string MSSQL = "exec dbo.prGetGroups";
            const string PGSQL = "exec md_types.prGetGroups(cr => :pCr:);";
            return result(db.CreateQuery<DtoCVI_GetGroups>(nameof(CVI_GetGroups), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// The value of parentId is sent under the key mode to the procedure's p_mode argument, so
        /// the name in the set and the :mode: placeholder must stay paired.
        /// </summary>
        public static T WFV_GetRoleTree<T>(this DbSession db, int parentId, Func<IDbQuery<DtoWFV_GetRoleTree>, T> result)
        {
            const string MSSQL = "exec dbo.prGetRoleTree @p_mode = :mode:";
            const string PGSQL = "exec md_types.prGetRoleTree(p_mode => :mode:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "mode", DbType.Int32, parentId }
            };
            return result(db.CreateQuery<DtoWFV_GetRoleTree>(nameof(WFV_GetRoleTree), MSSQL, PGSQL, parameters));
        }

        public static T CVI_GetActorRoles<T>(this DbSession db, int idActor, int actorType, Func<IDbQuery<DtoCVI_GetActorRoles>, T> result)
        {
            // Both placeholders, :idActor: and :actorType:, must match the two keys added below in
            // both texts.
            const string MSSQL = "exec dbo.prGetActorRoles @p_idActor = :idActor:, @p_actorType = :actorType:";
            const string PGSQL = "exec md_types.prGetActorRoles(p_idActor => :idActor:, p_actorType => :actorType:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor },
                { "actorType", DbType.Int32, actorType }
            };
            return result(db.CreateQuery<DtoCVI_GetActorRoles>(nameof(CVI_GetActorRoles), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Unlike the typed readers above, this one gives the caller an untyped IDbQuery, and the
        /// caller's function must read the result columns itself.
        /// </summary>
        public static T CVI_GetUserPositions<T>(this DbSession db, int idActor, Func<IDbQuery, T> result)
        {
            const string MSSQL = "exec dbo.prGetUserPositions @p_idActor = :idActor:";
            const string PGSQL = "exec md_types.prGetUserPositions(p_idActor => :idActor:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor }
            };
            return result(db.CreateQuery(nameof(CVI_GetUserPositions), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The photo comes back through an untyped query; how its data is read is left entirely to
        /// the caller's function.
        /// </summary>
        public static T WFV_GetUserPicture<T>(this DbSession db, int idActor, Func<IDbQuery, T> result)
        {
            const string MSSQL = "exec dbo.prGetUserPicture @p_idActor = :idActor:";
            const string PGSQL = "exec md_types.prGetUserPicture(p_idActor => :idActor:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor }
            };
            return result(db.CreateQuery(nameof(WFV_GetUserPicture), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// idRole is bound under the key idRole to p_idRole, and the returned rows are read by the
        /// caller through an untyped query.
        /// </summary>
        public static T WFV_GetReplRoles<T>(this DbSession db, int idRole, Func<IDbQuery, T> result)
        {
            const string MSSQL = "exec dbo.prGetReplRoles @p_idRole = :idRole:";
            const string PGSQL = "exec md_types.prGetReplRoles(p_idRole => :idRole:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idRole", DbType.Int32, idRole }
            };
            return result(db.CreateQuery(nameof(WFV_GetReplRoles), MSSQL, PGSQL, parameters));
        }

        public static void CED_SetSSOGuidToUser(this DbSession db, string login, Guid? ssoGuid)
        {
            const string MSSQL = "exec dbo.prSetSSOGuidToUser @p_login = :login:, @p_ssoGuid = :ssoGuid:";
            const string PGSQL = "exec md_types.prSetSSOGuidToUser(p_login => :login:, p_ssoGuid => :ssoGuid:);";
            var parameters = new QueryParameters
            {
                { "login", DbType.String, login },
                { "ssoGuid", DbType.String, ssoGuid?.ToString() }
            };
            db.ExecuteCommand(nameof(CED_SetSSOGuidToUser), MSSQL, PGSQL, parameters);
        }
    }
}
