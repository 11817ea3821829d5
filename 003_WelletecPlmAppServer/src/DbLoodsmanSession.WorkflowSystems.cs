/*
 * Wraps the stored procedures behind workflow operation descriptions, user and post lookups and
 * the org structure in DbSession extension methods. Each method holds an SQL Server text in dbo
 * and a PostgreSQL text, in dt_wf for the WFV_ and su methods and in md_types for the CVI_ ones.
 * Both texts use :name: placeholders bound from one QueryParameters set. Writers call
 * ExecuteCommand and, for an inserted description or org unit, return the Output pResult. Readers
 * either pass the built query to the caller's executor or, for the two unit-property methods,
 * return it unexecuted. The id list that suLoadSuprIdTable fills lives in the session, so it has
 * to be loaded on the same DbSession before WFV_GetUsersRoleInfo.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the workflow systems (WorkFlow/AutoOperationSystem, OrgStructureSystem and ConfigServer/OrgStructureSystem):
    /// the descriptions of auto-operations and conditions, the org structure's departments, positions and their members.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        public static void WFV_AddOpDescrParams(this DbSession db, int idOper, string parameters)
        {
            const string MSSQL = "exec dbo.prAddOpDescrParams @p_inIdOper = :idOper:, @p_stParams = :params:";
            const string PGSQL = "exec dt_wf.prAddOpDescrParams(p_inIdOper => :idOper:, p_stParams => :params:);";
            // Named queryParameters because the method's own string argument already uses the name
            // parameters.
            var queryParameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper },
                { "params", DbType.String, parameters }
            };
            db.ExecuteCommand(nameof(WFV_AddOpDescrParams), MSSQL, PGSQL, queryParameters);
        }

        /// <summary>
        /// Takes just the operation id and returns nothing.
        /// </summary>
        public static void WFV_DelOpDescr(this DbSession db, int idOper)
        {
            const string MSSQL = "exec dbo.prDelOpDescr @p_inIdOper = :idOper:";
            const string PGSQL = "exec dt_wf.prDelOpDescr(p_inIdOper => :idOper:);";
            var parameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper }
            };
            db.ExecuteCommand(nameof(WFV_DelOpDescr), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The descriptions of one type: 0 the conditions, 1 the auto-operations.
        /// </summary>
        public static T WFV_GetAutoOperationList<T>(this DbSession db, short regime, Func<IDbQuery<DtoWFV_GetAutoOperationList>, T> executor)
        {
            // regime is a short and goes as DbType.Int16. The query is typed with
            // DtoWFV_GetAutoOperationList, so the executor receives an IDbQuery of that type
            // rather than an untyped one.
            const string MSSQL = "exec dbo.prGetAutoOperationList @p_inRegime = :regime:";
            const string PGSQL = "exec dt_wf.prGetAutoOperationList(p_inRegime => :regime:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "regime", DbType.Int16, regime }
            };
            return executor(db.CreateQuery<DtoWFV_GetAutoOperationList>(nameof(WFV_GetAutoOperationList), MSSQL, PGSQL, parameters));
        }

        public static int WFV_InsOpDescr(this DbSession db, string name, int type, bool isAccess, string script, Guid? handlerId)
        {
            const string MSSQL = "exec dbo.prInsOpDescr @p_stName = :name:, @p_inType = :type:, @p_biIsAccess = :isAccess:, @p_stScript = :script:, @p_guHandlerId = :handlerId:, @p_inIdOper = :pResult: out";
            const string PGSQL = "exec dt_wf.prInsOpDescr(p_stName => :name:, p_inType => :type:, p_biIsAccess => :isAccess:, p_stScript => :script:, p_guHandlerId => :handlerId:, p_inIdOper => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "type", DbType.Int32, type },
                { "isAccess", DbType.Boolean, isAccess },
                { "script", DbType.String, script },
                { "handlerId", DbType.Guid, handlerId },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(WFV_InsOpDescr), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Takes the same five fields as WFV_InsOpDescr plus idOper as an input, where the insert
        /// read that slot back as its output; returns nothing.
        /// </summary>
        public static void WFV_UpdOpDescr(this DbSession db, int idOper, string name, int type, bool isAccess, string script, Guid? handlerId)
        {
            const string MSSQL = "exec dbo.prUpdOpDescr @p_inIdOper = :idOper:, @p_stName = :name:, @p_inType = :type:, @p_biIsAccess = :isAccess:, @p_stScript = :script:, @p_guHandlerId = :handlerId:";
            const string PGSQL = "exec dt_wf.prUpdOpDescr(p_inIdOper => :idOper:, p_stName => :name:, p_inType => :type:, p_biIsAccess => :isAccess:, p_stScript => :script:, p_guHandlerId => :handlerId:);";
            var parameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper },
                { "name", DbType.String, name },
                { "type", DbType.Int32, type },
                { "isAccess", DbType.Boolean, isAccess },
                { "script", DbType.String, script },
                { "handlerId", DbType.Guid, handlerId }
            };
            db.ExecuteCommand(nameof(WFV_UpdOpDescr), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Sets one flag for one operation, sent as DbType.Boolean.
        /// </summary>
        public static void WFV_SetOperDescrIsFinishing(this DbSession db, int idOper, bool isFinishing)
        {
            const string MSSQL = "exec dbo.prSetOperDescrIsFinishing @p_inIdOper = :idOper:, @p_biIsFinishing = :isFinishing:";
            const string PGSQL = "exec dt_wf.prSetOperDescrIsFinishing(p_inIdOper => :idOper:, p_biIsFinishing => :isFinishing:);";
            var parameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper },
                { "isFinishing", DbType.Boolean, isFinishing }
            };
            db.ExecuteCommand(nameof(WFV_SetOperDescrIsFinishing), MSSQL, PGSQL, parameters);
        }

        public static void WFV_SetOperAccessible(this DbSession db, int idOper, short isAccess)
        {
            const string MSSQL = "exec dbo.prSetOperAccessible @p_inIdOper = :idOper:, @p_inIsAccess = :isAccess:";
            const string PGSQL = "exec dt_wf.prSetOperAccessible(p_inIdOper => :idOper:, p_inIsAccess => :isAccess:);";
            var parameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper },
                { "isAccess", DbType.Int16, isAccess }
            };
            db.ExecuteCommand(nameof(WFV_SetOperAccessible), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The typical routes whose stages run the auto-operation (columns _ID_ROUTE, _ROUTENAME, _WF_STATE).
        /// </summary>
        public static T WFV_GetOperDescrTBPList<T>(this DbSession db, int idOperDescr, Func<IDbQuery, T> executor)
        {
            // The id goes into @p_inIdOperDescr, which is a different procedure argument name from
            // the @p_inIdOper used by the other description methods.
            const string MSSQL = "exec dbo.prGetOperDescrTBPList @p_inIdOperDescr = :idOperDescr:";
            const string PGSQL = "exec dt_wf.prGetOperDescrTBPList(p_inIdOperDescr => :idOperDescr:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idOperDescr", DbType.Int32, idOperDescr }
            };
            return executor(db.CreateQuery(nameof(WFV_GetOperDescrTBPList), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Loads the session's list of ids (supr_ids) that the supervision queries read: the ids as four big-endian bytes each.
        /// </summary>
        public static void suLoadSuprIdTable(this DbSession db, byte[] ids)
        {
            // The bytes go as DbType.Binary and are not changed here. In the layout the summary
            // gives, ids 1 and 258 make the eight bytes 00 00 00 01 00 00 01 02, so the array
            // length is a multiple of four.
            const string MSSQL = "exec dbo.prLoadSuprIdTable @p_binIds = :ids:";
            const string PGSQL = "exec dt_wf.prLoadSuprIdTable(p_binIds => :ids:);";
            var parameters = new QueryParameters
            {
                { "ids", DbType.Binary, ids }
            };
            db.ExecuteCommand(nameof(suLoadSuprIdTable), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The posts of the users of the session's id list (suLoadSuprIdTable).
        /// </summary>
        public static T WFV_GetUsersRoleInfo<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            // Takes no arguments, so the parameter set is empty and the SQL Server text has no
            // placeholders; its input is only the list the session already holds.
            const string MSSQL = "exec dbo.prGetUsersRoleInfo";
            const string PGSQL = "exec dt_wf.prGetUsersRoleInfo(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery(nameof(WFV_GetUsersRoleInfo), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Keyed by one required user id; the rows go to the executor.
        /// </summary>
        public static T WFV_GetRoleListForUser<T>(this DbSession db, int idUser, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetRoleListForUser @p_inIdUser = :idUser:";
            const string PGSQL = "exec dt_wf.prGetRoleListForUser(p_inIdUser => :idUser:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idUser", DbType.Int32, idUser }
            };
            return executor(db.CreateQuery(nameof(WFV_GetRoleListForUser), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The sign roles of a post, or of the posts of a user.
        /// </summary>
        public static T WFV_GetRoleSignRoles<T>(this DbSession db, int? idRole, int? idUser, Func<IDbQuery, T> executor)
        {
            // Both ids are nullable, and a null is passed on unchanged for each; which one the
            // procedure uses when both or neither are set is up to the procedure.
            const string MSSQL = "exec dbo.prGetRoleSignRoles @p_inIdRole = :idRole:, @p_inIdUser = :idUser:";
            const string PGSQL = "exec dt_wf.prGetRoleSignRoles(p_inIdRole => :idRole:, p_inIdUser => :idUser:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idRole", DbType.Int32, idRole },
                { "idUser", DbType.Int32, idUser }
            };
            return executor(db.CreateQuery(nameof(WFV_GetRoleSignRoles), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Reads by one user id, the same kind of idUser that WFV_SetUserProperties writes under.
        /// </summary>
        public static T WFV_GetUserProperties<T>(this DbSession db, int idUser, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUserProperties @p_inIdUser = :idUser:";
            const string PGSQL = "exec dt_wf.prGetUserProperties(p_inIdUser => :idUser:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idUser", DbType.Int32, idUser }
            };
            return executor(db.CreateQuery(nameof(WFV_GetUserProperties), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// A unit (department); the caller executes the query.
        /// </summary>
        public static IDbQuery<DtoWFV_GetUnitProperties_0> WFV_GetUnitProperties_0(this DbSession db, int idUnit)
        {
            // No executor is involved: the query is returned as built, typed with
            // DtoWFV_GetUnitProperties_0, and is not run here, so running it is left to the
            // caller.
            const string MSSQL = "exec dbo.prGetUnitProperties_0 @p_inIdUnit = :idUnit:";
            const string PGSQL = "exec dt_wf.prGetUnitProperties_0(p_inIdUnit => :idUnit:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idUnit", DbType.Int32, idUnit }
            };
            return db.CreateQuery<DtoWFV_GetUnitProperties_0>(nameof(WFV_GetUnitProperties_0), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A post (position); the caller executes the query.
        /// </summary>
        public static IDbQuery<DtoWFV_GetUnitProperties_1> WFV_GetUnitProperties_1(this DbSession db, int idUnit)
        {
            // Same shape as WFV_GetUnitProperties_0, using the _1 procedure and DTO; both take the
            // id under the name idUnit.
            const string MSSQL = "exec dbo.prGetUnitProperties_1 @p_inIdUnit = :idUnit:";
            const string PGSQL = "exec dt_wf.prGetUnitProperties_1(p_inIdUnit => :idUnit:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idUnit", DbType.Int32, idUnit }
            };
            return db.CreateQuery<DtoWFV_GetUnitProperties_1>(nameof(WFV_GetUnitProperties_1), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The answer comes back as rows for the executor to read, not as a bool returned by this
        /// method.
        /// </summary>
        public static T WFV_IsLeaderOfUnit<T>(this DbSession db, int idActor, int idDepartment, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prIsLeaderOfUnit @p_inIdActor = :idActor:, @p_inIdDepartment = :idDepartment:";
            const string PGSQL = "exec dt_wf.prIsLeaderOfUnit(p_inIdActor => :idActor:, p_inIdDepartment => :idDepartment:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor },
                { "idDepartment", DbType.Int32, idDepartment }
            };
            return executor(db.CreateQuery(nameof(WFV_IsLeaderOfUnit), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The argument order is chief first, then actor, the reverse of the actor-first order in
        /// WFV_IsLeaderOfUnit; because the placeholders are named, swapped ints would still bind
        /// without an error.
        /// </summary>
        public static T WFV_IsLeaderOfUser<T>(this DbSession db, int idChief, int idActor, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prIsLeaderOfUser @p_inIdChief = :idChief:, @p_inIdActor = :idActor:";
            const string PGSQL = "exec dt_wf.prIsLeaderOfUser(p_inIdChief => :idChief:, p_inIdActor => :idActor:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idChief", DbType.Int32, idChief },
                { "idActor", DbType.Int32, idActor }
            };
            return executor(db.CreateQuery(nameof(WFV_IsLeaderOfUser), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Phone, web page and notes go as strings next to the unit id, and a null string is passed
        /// on unchanged.
        /// </summary>
        public static void WFV_SetUnitProperties(this DbSession db, int idUnit, string phone, string webPage, string notes)
        {
            const string MSSQL = "exec dbo.prSetUnitProperties @p_inIdUnit = :idUnit:, @p_stPhone = :phone:, @p_stWebPage = :webPage:, @p_stNotes = :notes:";
            const string PGSQL = "exec dt_wf.prSetUnitProperties(p_inIdUnit => :idUnit:, p_stPhone => :phone:, p_stWebPage => :webPage:, p_stNotes => :notes:);";
            var parameters = new QueryParameters
            {
                { "idUnit", DbType.Int32, idUnit },
                { "phone", DbType.String, phone },
                { "webPage", DbType.String, webPage },
                { "notes", DbType.String, notes }
            };
            db.ExecuteCommand(nameof(WFV_SetUnitProperties), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// status is an int next to five strings, and the user is the same kind of idUser that
        /// WFV_GetUserProperties reads by.
        /// </summary>
        public static void WFV_SetUserProperties(this DbSession db, int idUser, int status, string phone, string skype, string imNumber, string webPage, string notes)
        {
            const string MSSQL = "exec dbo.prSetUserProperties @p_inIdUser = :idUser:, @p_inStatus = :status:, @p_stPhone = :phone:, @p_stSkype = :skype:, @p_stImNumber = :imNumber:, @p_stWebPage = :webPage:, @p_stNotes = :notes:";
            const string PGSQL = "exec dt_wf.prSetUserProperties(p_inIdUser => :idUser:, p_inStatus => :status:, p_stPhone => :phone:, p_stSkype => :skype:, p_stImNumber => :imNumber:, p_stWebPage => :webPage:, p_stNotes => :notes:);";
            var parameters = new QueryParameters
            {
                { "idUser", DbType.Int32, idUser },
                { "status", DbType.Int32, status },
                { "phone", DbType.String, phone },
                { "skype", DbType.String, skype },
                { "imNumber", DbType.String, imNumber },
                { "webPage", DbType.String, webPage },
                { "notes", DbType.String, notes }
            };
            db.ExecuteCommand(nameof(WFV_SetUserProperties), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The address book: the members of a post (mode 2) or what is under a unit.
        /// </summary>
        public static T WFV_GetAddressBookTree<T>(this DbSession db, int idDepartment, int mode, int? idSignRole, int? idPosition, int? idUserGroup, Func<IDbQuery, T> executor)
        {
            // mode and the department id are required Int32s; the sign role, position and user
            // group filters are nullable Int32s that are passed on unchanged when null.
            const string MSSQL = "exec dbo.prGetAddressBookTree @p_inIdDepartment = :idDepartment:, @p_inMode = :mode:, @p_inIdSignRole = :idSignRole:, @p_inIdPosition = :idPosition:, @p_inIdUserGroup = :idUserGroup:";
            const string PGSQL = "exec dt_wf.prGetAddressBookTree(p_inIdDepartment => :idDepartment:, p_inMode => :mode:, p_inIdSignRole => :idSignRole:, p_inIdPosition => :idPosition:, p_inIdUserGroup => :idUserGroup:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idDepartment", DbType.Int32, idDepartment },
                { "mode", DbType.Int32, mode },
                { "idSignRole", DbType.Int32, idSignRole },
                { "idPosition", DbType.Int32, idPosition },
                { "idUserGroup", DbType.Int32, idUserGroup }
            };
            return executor(db.CreateQuery(nameof(WFV_GetAddressBookTree), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Both dates are nullable and go as DbType.DateTime2, so a time of day is kept rather than
        /// cut off to a date.
        /// </summary>
        public static void CVI_AddPostMember(this DbSession db, int idUser, int idPosition, DateTime? dateStart, DateTime? dateEnd)
        {
            const string MSSQL = "exec dbo.prAddPostMember @p_inIdUser = :idUser:, @p_inIdPosition = :idPosition:, @p_dtStart = :dateStart:, @p_dtEnd = :dateEnd:";
            const string PGSQL = "exec md_types.prAddPostMember(p_inIdUser => :idUser:, p_inIdPosition => :idPosition:, p_dtStart => :dateStart:, p_dtEnd => :dateEnd:);";
            var parameters = new QueryParameters
            {
                { "idUser", DbType.Int32, idUser },
                { "idPosition", DbType.Int32, idPosition },
                { "dateStart", DbType.DateTime2, dateStart },
                { "dateEnd", DbType.DateTime2, dateEnd }
            };
            db.ExecuteCommand(nameof(CVI_AddPostMember), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the same user and position pair as CVI_AddPostMember, without the dates.
        /// </summary>
        public static void CVI_DropPostMember(this DbSession db, int idUser, int idPosition)
        {
            const string MSSQL = "exec dbo.prDropPostMember @p_inIdUser = :idUser:, @p_inIdPosition = :idPosition:";
            const string PGSQL = "exec md_types.prDropPostMember(p_inIdUser => :idUser:, p_inIdPosition => :idPosition:);";
            var parameters = new QueryParameters
            {
                { "idUser", DbType.Int32, idUser },
                { "idPosition", DbType.Int32, idPosition }
            };
            db.ExecuteCommand(nameof(CVI_DropPostMember), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Deletes a unit or a post with everything under it.
        /// </summary>
        public static void CVI_DelOrgUnit(this DbSession db, int id)
        {
            // Takes a single id for either kind of org unit and returns nothing.
            const string MSSQL = "exec dbo.prDelOrgUnit @p_inId = :id:";
            const string PGSQL = "exec md_types.prDelOrgUnit(p_inId => :id:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CVI_DelOrgUnit), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Creates (id null) or updates a unit or post; its id.
        /// </summary>
        public static int CVI_InsUpdOrgUnit(this DbSession db, int? id, int type, string name, int idParent, string description, string code, string phone, string webPage, int? leader)
        {
            // The id goes in as nullable, and the procedure's @p_inResult / p_inResult output is
            // bound as pResult; the int it holds after the call is returned. idParent is required,
            // while leader may be null.
            const string MSSQL = "exec dbo.prInsUpdOrgUnit @p_inId = :id:, @p_inType = :type:, @p_stName = :name:, @p_inIdParent = :idParent:, @p_stDescription = :description:, @p_stCode = :code:, @p_stPhone = :phone:, @p_stWebPage = :webPage:, @p_inLeader = :leader:, @p_inResult = :pResult: out";
            const string PGSQL = "exec md_types.prInsUpdOrgUnit(p_inId => :id:, p_inType => :type:, p_stName => :name:, p_inIdParent => :idParent:, p_stDescription => :description:, p_stCode => :code:, p_stPhone => :phone:, p_stWebPage => :webPage:, p_inLeader => :leader:, p_inResult => :pResult:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "type", DbType.Int32, type },
                { "name", DbType.String, name },
                { "idParent", DbType.Int32, idParent },
                { "description", DbType.String, description },
                { "code", DbType.String, code },
                { "phone", DbType.String, phone },
                { "webPage", DbType.String, webPage },
                { "leader", DbType.Int32, leader },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CVI_InsUpdOrgUnit), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        /// <summary>
        /// Reads by idActor; the rows go to the executor.
        /// </summary>
        public static T CVI_GetUserStatus<T>(this DbSession db, int idActor, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUserStatus @p_inIdActor = :idActor:";
            const string PGSQL = "exec md_types.prGetUserStatus(p_inIdActor => :idActor:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor }
            };
            return executor(db.CreateQuery(nameof(CVI_GetUserStatus), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Sends status as an Int32 with the actor id only, without the other user properties that
        /// WFV_SetUserProperties writes alongside it.
        /// </summary>
        public static void CVI_SetUserStatus(this DbSession db, int idActor, int status)
        {
            const string MSSQL = "exec dbo.prSetUserStatus @p_inIdActor = :idActor:, @p_inStatus = :status:";
            const string PGSQL = "exec md_types.prSetUserStatus(p_inIdActor => :idActor:, p_inStatus => :status:);";
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor },
                { "status", DbType.Int32, status }
            };
            db.ExecuteCommand(nameof(CVI_SetUserStatus), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The photo bytes go as DbType.Binary and are not read or checked here.
        /// </summary>
        public static void CVI_SetUserAvatar(this DbSession db, int idActor, byte[] photo)
        {
            const string MSSQL = "exec dbo.prSetUserAvatar @p_inIdActor = :idActor:, @p_imPhoto = :photo:";
            const string PGSQL = "exec md_types.prSetUserAvatar(p_inIdActor => :idActor:, p_imPhoto => :photo:);";
            var parameters = new QueryParameters
            {
                { "idActor", DbType.Int32, idActor },
                { "photo", DbType.Binary, photo }
            };
            db.ExecuteCommand(nameof(CVI_SetUserAvatar), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The tree of units, posts and their members; the bits of mode say what it holds.
        /// </summary>
        public static T CVI_GetDepartmentTree<T>(this DbSession db, int mode, Func<IDbQuery<DtoWFV_GetRoleTree>, T> executor)
        {
            // mode goes as an Int32, and the query is typed with DtoWFV_GetRoleTree, so the
            // executor receives an IDbQuery of that type.
            const string MSSQL = "exec dbo.prGetDepartmentTree @p_inMode = :mode:";
            const string PGSQL = "exec md_types.prGetDepartmentTree(p_inMode => :mode:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "mode", DbType.Int32, mode }
            };
            return executor(db.CreateQuery<DtoWFV_GetRoleTree>(nameof(CVI_GetDepartmentTree), MSSQL, PGSQL, parameters));
        }
    }
}
