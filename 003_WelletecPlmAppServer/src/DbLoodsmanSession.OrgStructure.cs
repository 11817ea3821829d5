/*
 * Builds the SQL Server and PostgreSQL calls that change the org structure and read roles,
 * facsimiles and role members. Change methods run at once through ExecuteCommand, and the two that
 * create something (a user, a role) read the new id from the pResult output after the command
 * returns. Read methods build a query and return what the caller's result callback makes of it.
 * Users and roles are addressed by name in most changes and by id in reads and field changes,
 * while posts are always given by id. Every flag goes to the procedures as Int32 1 or 0, and no
 * string is coalesced, so a null arrives as null.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the org structure's changes and of the rest of its reads (ConfigServer/OrgStructureSystem.cs):
    /// users, roles (user groups), units and posts, their members and deputies.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        public static int CED_CreateUser(this DbSession db, string name, string fullName, string userDir, string fileDir, string email, int osUser, byte[] authData)
        {
            // The SQL Server text marks pResult with out, while the PostgreSQL text binds it as a
            // plain named argument. Both are read back under the same key.
            const string MSSQL = "exec dbo.prCreateUser @p_name = :name:, @p_fullName = :fullName:, @p_userDir = :userDir:, @p_fileDir = :fileDir:, @p_email = :email:, @p_osUser = :osUser:, @p_authData = :authData:, @p_result = :pResult: out";
            const string PGSQL = "exec md_types.prCreateUser(p_name => :name:, p_fullName => :fullName:, p_userDir => :userDir:, p_fileDir => :fileDir:, p_email => :email:, p_osUser => :osUser:, p_authData => :authData:, p_result => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "fullName", DbType.String, fullName },
                { "userDir", DbType.String, userDir },
                { "fileDir", DbType.String, fileDir },
                { "email", DbType.String, email },
                { "osUser", DbType.Int32, osUser },
                { "authData", DbType.Binary, authData },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            // GetOutputParameter<int> is called on what ExecuteCommand returns; the new user's id
            // is taken from there and from nothing else in this method.
            return db.ExecuteCommand(nameof(CED_CreateUser), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void CED_UpdateUserFull(this DbSession db, string name, string newName, byte[] authData, string fullName, string userDir, string fileDir, string email, int osUser)
        {
            // Sends the user found by name together with newName, authData, fullName, the two
            // directories, email and osUser in one call. Unlike CED_UpdUser, it carries authData
            // but none of the contact fields or profile. Every value is sent as given, so a null
            // string or authData goes to the procedure as null.
            const string MSSQL = "exec dbo.prUpdateUserFull @p_name = :name:, @p_newName = :newName:, @p_authData = :authData:, @p_fullName = :fullName:, @p_userDir = :userDir:, @p_fileDir = :fileDir:, @p_email = :email:, @p_osUser = :osUser:";
            const string PGSQL = "exec md_types.prUpdateUserFull(p_name => :name:, p_newName => :newName:, p_authData => :authData:, p_fullName => :fullName:, p_userDir => :userDir:, p_fileDir => :fileDir:, p_email => :email:, p_osUser => :osUser:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName },
                { "authData", DbType.Binary, authData },
                { "fullName", DbType.String, fullName },
                { "userDir", DbType.String, userDir },
                { "fileDir", DbType.String, fileDir },
                { "email", DbType.String, email },
                { "osUser", DbType.Int32, osUser }
            };
            db.ExecuteCommand(nameof(CED_UpdateUserFull), MSSQL, PGSQL, parameters);
        }

        public static void CED_UpdUser(this DbSession db, string name, string newName, string fullName, string userDir, string fileDir, string email, int osUser,
            string phone, string skype, string im, string webPage, string note, string profile)
        {
            // Carries the contact fields (phone, skype, im, webPage, note) and profile besides
            // name, newName and the common fields, but not authData. All thirteen values are sent
            // as given, without coalescing.
            const string MSSQL = "exec dbo.prUpdUser @p_name = :name:, @p_newName = :newName:, @p_fullName = :fullName:, @p_userDir = :userDir:, @p_fileDir = :fileDir:, @p_email = :email:, @p_osUser = :osUser:, @p_phone = :phone:, @p_skype = :skype:, @p_im = :im:, @p_webPage = :webPage:, @p_note = :note:, @p_profile = :profile:";
            const string PGSQL = "exec md_types.prUpdUser(p_name => :name:, p_newName => :newName:, p_fullName => :fullName:, p_userDir => :userDir:, p_fileDir => :fileDir:, p_email => :email:, p_osUser => :osUser:, p_phone => :phone:, p_skype => :skype:, p_im => :im:, p_webPage => :webPage:, p_note => :note:, p_profile => :profile:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName },
                { "fullName", DbType.String, fullName },
                { "userDir", DbType.String, userDir },
                { "fileDir", DbType.String, fileDir },
                { "email", DbType.String, email },
                { "osUser", DbType.Int32, osUser },
                { "phone", DbType.String, phone },
                { "skype", DbType.String, skype },
                { "im", DbType.String, im },
                { "webPage", DbType.String, webPage },
                { "note", DbType.String, note },
                { "profile", DbType.String, profile }
            };
            db.ExecuteCommand(nameof(CED_UpdUser), MSSQL, PGSQL, parameters);
        }

        public static void CED_UpdateUser(this DbSession db, string name, string fullName, string email, string profile)
        {
            // This is the narrowest user update. The user is found by name and has no newName
            // here, so it cannot be renamed by this call. Only fullName, email and profile go with
            // it.
            const string MSSQL = "exec dbo.prUpdateUser @p_name = :name:, @p_fullName = :fullName:, @p_email = :email:, @p_profile = :profile:";
            const string PGSQL = "exec md_types.prUpdateUser(p_name => :name:, p_fullName => :fullName:, p_email => :email:, p_profile => :profile:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "fullName", DbType.String, fullName },
                { "email", DbType.String, email },
                { "profile", DbType.String, profile }
            };
            db.ExecuteCommand(nameof(CED_UpdateUser), MSSQL, PGSQL, parameters);
        }

        public static void CED_DropUser(this DbSession db, string name)
        {
            // The user is found by name alone; no id or other key is sent.
            const string MSSQL = "exec dbo.prDropUser @p_name = :name:";
            const string PGSQL = "exec md_types.prDropUser(p_name => :name:);";
            db.ExecuteCommand(nameof(CED_DropUser), MSSQL, PGSQL, new QueryParameters { { "name", DbType.String, name } });
        }

        /// <summary> Sets one field of a user, named by field: main (the main post) or facsimile. </summary>
        public static void CED_SetUserField(this DbSession db, int idActor, string field, int? mainPosition = null, byte[] facsimile = null)
        {
            const string MSSQL = "exec dbo.prSetUserFields @p_idActor = :idActor:, @p_mainPosition = :mainPosition:, @p_facsimile = :facsimile:, @p_set = :set:";
            const string PGSQL = "exec md_types.prSetUserFields(p_idActor => :idActor:, p_mainPosition => :mainPosition:, p_facsimile => :facsimile:, p_set => :set:);";
            // Both mainPosition and facsimile are always sent, and the one that field does not
            // name stays at its null default. For example, (5, "main", mainPosition: 12) sends
            // idActor 5, mainPosition 12, facsimile null and set "main".
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor },
                { "mainPosition", DbType.Int32, mainPosition },
                { "facsimile", DbType.Binary, facsimile },
                { "set", DbType.String, field }
            };
            db.ExecuteCommand(nameof(CED_SetUserField), MSSQL, PGSQL, parameters);
        }

        public static void CED_UpdateUserAuthData(this DbSession db, string name, int osUser, byte[] authData)
        {
            // Sends only name, osUser and authData, the two values that CED_UpdateUser and
            // CED_UpdUser leave out or, in the case of osUser, carry among many others.
            const string MSSQL = "exec dbo.prUpdateUserAuthData @p_name = :name:, @p_osUser = :osUser:, @p_authData = :authData:";
            const string PGSQL = "exec md_types.prUpdateUserAuthData(p_name => :name:, p_osUser => :osUser:, p_authData => :authData:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "osUser", DbType.Int32, osUser },
                { "authData", DbType.Binary, authData }
            };
            db.ExecuteCommand(nameof(CED_UpdateUserAuthData), MSSQL, PGSQL, parameters);
        }

        public static T CVI_GetUserFacsimile<T>(this DbSession db, int idActor, Func<IDbQuery, T> result)
        {
            const string MSSQL = "exec dbo.prGetUserFacsimile @p_idActor = :idActor:";
            // The reads in this class add a cr argument bound to :pCr: to the PostgreSQL text,
            // which the commands above do not have. The facsimile is read by the same actor id
            // that CED_SetUserField takes.
            const string PGSQL = "exec md_types.prGetUserFacsimile(p_idActor => :idActor:, cr => :pCr:);";
            return result(db.CreateQuery(nameof(CVI_GetUserFacsimile), MSSQL, PGSQL, new QueryParameters { { "idActor", DbType.Int32, idActor } }));
        }

        public static void CED_SetCanCreateRepl(this DbSession db, int idPosition, bool canCreateRepl)
        {
            const string MSSQL = "exec dbo.prSetCanCreateRepl @p_idPosition = :idPosition:, @p_canCreateRepl = :canCreateRepl:";
            const string PGSQL = "exec md_types.prSetCanCreateRepl(p_idPosition => :idPosition:, p_canCreateRepl => :canCreateRepl:);";
            // The bool becomes Int32 1 or 0, so true is sent as 1. The post is given by id.
            var parameters = new QueryParameters
            {
                { "idPosition", DbType.Int32, idPosition },
                { "canCreateRepl", DbType.Int32, canCreateRepl ? 1 : 0 }
            };
            db.ExecuteCommand(nameof(CED_SetCanCreateRepl), MSSQL, PGSQL, parameters);
        }

        public static int CED_NewGroup(this DbSession db, string name, string fullName, bool isAdmin)
        {
            const string MSSQL = "exec dbo.prNewGroup @p_name = :name:, @p_fullName = :fullName:, @p_isAdmin = :isAdmin:, @p_result = :pResult: out";
            const string PGSQL = "exec md_types.prNewGroup(p_name => :name:, p_fullName => :fullName:, p_isAdmin => :isAdmin:, p_result => :pResult:);";
            // Creates a role and returns its id from pResult. isAdmin goes as 1 or 0. Later
            // changes address the role by name, while CVI_GetRoleActors takes this id.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "fullName", DbType.String, fullName },
                { "isAdmin", DbType.Int32, isAdmin ? 1 : 0 },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CED_NewGroup), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void CED_UpdateGroup(this DbSession db, string name, string newName, string fullName, bool isAdmin)
        {
            const string MSSQL = "exec dbo.prUpdateGroup @p_name = :name:, @p_newName = :newName:, @p_fullName = :fullName:, @p_isAdmin = :isAdmin:";
            const string PGSQL = "exec md_types.prUpdateGroup(p_name => :name:, p_newName => :newName:, p_fullName => :fullName:, p_isAdmin => :isAdmin:);";
            // The role is found by name and can be renamed to newName in the same call. isAdmin is
            // a plain bool, so every call sends 1 or 0 and none can leave it unspecified.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "newName", DbType.String, newName },
                { "fullName", DbType.String, fullName },
                { "isAdmin", DbType.Int32, isAdmin ? 1 : 0 }
            };
            db.ExecuteCommand(nameof(CED_UpdateGroup), MSSQL, PGSQL, parameters);
        }

        public static void CED_DelGroup(this DbSession db, string name)
        {
            const string MSSQL = "exec dbo.prDelGroup @p_name = :name:";
            const string PGSQL = "exec md_types.prDelGroup(p_name => :name:);";
            // The role is found by name alone.
            db.ExecuteCommand(nameof(CED_DelGroup), MSSQL, PGSQL, new QueryParameters { { "name", DbType.String, name } });
        }

        /// <summary> Gives a user a role (add) or takes it back. </summary>
        public static void CED_SetGroupUser(this DbSession db, string group, string user, bool add)
        {
            const string MSSQL = "exec dbo.prSetGroupUser @p_group = :group:, @p_user = :user:, @p_add = :add:";
            const string PGSQL = "exec md_types.prSetGroupUser(p_group => :group:, p_user => :user:, p_add => :add:);";
            // Both the role and the user are given by name. add true sends 1 and false sends 0, so
            // one method covers both directions.
            var parameters = new QueryParameters
            {
                { "group", DbType.String, group },
                { "user", DbType.String, user },
                { "add", DbType.Int32, add ? 1 : 0 }
            };
            db.ExecuteCommand(nameof(CED_SetGroupUser), MSSQL, PGSQL, parameters);
        }

        /// <summary> Gives a post a role (add) or takes it back. </summary>
        public static void CED_SetPositionGroup(this DbSession db, int idPosition, string group, bool add)
        {
            const string MSSQL = "exec dbo.prSetPositionGroup @p_idPosition = :idPosition:, @p_group = :group:, @p_add = :add:";
            const string PGSQL = "exec md_types.prSetPositionGroup(p_idPosition => :idPosition:, p_group => :group:, p_add => :add:);";
            // Unlike CED_SetGroupUser, the post is given by id while the role is still given by
            // name.
            var parameters = new QueryParameters
            {
                { "idPosition", DbType.Int32, idPosition },
                { "group", DbType.String, group },
                { "add", DbType.Int32, add ? 1 : 0 }
            };
            db.ExecuteCommand(nameof(CED_SetPositionGroup), MSSQL, PGSQL, parameters);
        }

        /// <summary> Makes a post a deputy of another (add) or no longer. </summary>
        public static void CED_SetReplPosition(this DbSession db, int idPosition, int idReplPosition, bool add)
        {
            const string MSSQL = "exec dbo.prSetReplPosition @p_idPosition = :idPosition:, @p_idReplPosition = :idReplPosition:, @p_add = :add:";
            const string PGSQL = "exec md_types.prSetReplPosition(p_idPosition => :idPosition:, p_idReplPosition => :idReplPosition:, p_add => :add:);";
            // Both posts are given by id and sent in the order passed; the method does not compare
            // them. add is sent as 1 or 0.
            var parameters = new QueryParameters
            {
                { "idPosition", DbType.Int32, idPosition },
                { "idReplPosition", DbType.Int32, idReplPosition },
                { "add", DbType.Int32, add ? 1 : 0 }
            };
            db.ExecuteCommand(nameof(CED_SetReplPosition), MSSQL, PGSQL, parameters);
        }

        /// <summary> The users (and, unless usersOnly, the posts) that have a role. </summary>
        public static T CVI_GetRoleActors<T>(this DbSession db, int idGroup, bool usersOnly, Func<IDbQuery<DtoCVI_GetGroupUsers>, T> result)
        {
            const string MSSQL = "exec dbo.prGetRoleActors @p_idGroup = :idGroup:, @p_usersOnly = :usersOnly:";
            const string PGSQL = "exec md_types.prGetRoleActors(p_idGroup => :idGroup:, p_usersOnly => :usersOnly:, cr => :pCr:);";
            // usersOnly becomes 1 or 0. The callback gets a query typed as DtoCVI_GetGroupUsers
            // whatever its value.
            var parameters = new QueryParameters
            {
                { "idGroup", DbType.Int32, idGroup },
                { "usersOnly", DbType.Int32, usersOnly ? 1 : 0 }
            };
            return result(db.CreateQuery<DtoCVI_GetGroupUsers>(nameof(CVI_GetRoleActors), MSSQL, PGSQL, parameters));
        }

        public static T CVI_GetUserGroups<T>(this DbSession db, int idActor, int actorType, Func<IDbQuery, T> result)
        {
            const string MSSQL = "exec dbo.prGetUserGroups @p_idActor = :idActor:, @p_actorType = :actorType:";
            const string PGSQL = "exec md_types.prGetUserGroups(p_idActor => :idActor:, p_actorType => :actorType:, cr => :pCr:);";
            // actorType is passed through as a plain number with no check here, and the callback
            // gets an untyped query.
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor },
                { "actorType", DbType.Int32, actorType }
            };
            return result(db.CreateQuery(nameof(CVI_GetUserGroups), MSSQL, PGSQL, parameters));
        }

        /// <summary> Sets the SSO guid of a role (kind "role") or of a unit or post ("unit"). </summary>
        public static void CED_SetOrgSSOGuid(this DbSession db, string kind, int id, Guid? ssoGuid)
        {
            const string MSSQL = "exec dbo.prSetOrgSSOGuid @p_kind = :kind:, @p_id = :id:, @p_ssoGuid = :ssoGuid:";
            const string PGSQL = "exec md_types.prSetOrgSSOGuid(p_kind => :kind:, p_id => :id:, p_ssoGuid => :ssoGuid:);";
            // A null ssoGuid is sent as a null string. Any other value goes as Guid.ToString()
            // text: 36 characters, with 32 lowercase hex digits in groups of 8, 4, 4, 4 and 12
            // joined by hyphens. kind is sent as given and is not checked against "role" or
            // "unit".
            var parameters = new QueryParameters
            {
                { "kind", DbType.String, kind },
                { "id", DbType.Int32, id },
                { "ssoGuid", DbType.String, ssoGuid?.ToString() }
            };
            db.ExecuteCommand(nameof(CED_SetOrgSSOGuid), MSSQL, PGSQL, parameters);
        }

        public static void CED_DetachFromSSO(this DbSession db)
        {
            const string MSSQL = "exec dbo.prDetachFromSSO";
            const string PGSQL = "exec md_types.prDetachFromSSO();";
            // Takes no arguments, so an empty QueryParameters is passed rather than null. The call
            // has no effect on any single user or role named here.
            db.ExecuteCommand(nameof(CED_DetachFromSSO), MSSQL, PGSQL, new QueryParameters());
        }
    }
}
