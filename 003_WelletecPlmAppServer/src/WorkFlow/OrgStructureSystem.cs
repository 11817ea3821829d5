/*
 * Serves the organization structure part of the workflow contract: departments, positions (called
 * roles in the contract), their members, and user properties, pictures and status. Reads go either
 * through WFV_ queries on db, which are serialized with MethodResult, or through the injected
 * org-structure config. Writes go mostly through the config, and some properties are written
 * straight to db. Insert-or-update calls treat a null id as "create", and fetch the stored unit
 * first as "update". GetUsersRoleInfo relies on the SuprSystem id table being loaded before its
 * query runs.
 */
using Welletec.Plm.AppServer.Common;
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using static Welletec.Plm.AppServer.Service.ServiceHelper;
using Welletec.Plm.AppServer.Contracts;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WorkFlow
{
    /// <summary>
    /// Методы "Структура организации и участники процессов"
    /// </summary>
    internal partial class OrgStructureSystem : ServiceComponentBase, IOrgStructureContract
    {
        /// <summary>
        /// Both injected components are required; a null throws ArgumentNullException here rather
        /// than later on first use.
        /// </summary>
        public OrgStructureSystem(DbSessionProvider dbSessionProvider, ConfigServer.OrgStructureSystem configOrgStructureSystem, SuprSystem suprSystem, IHttpContextAccessor httpContextAccessor) : base(dbSessionProvider, httpContextAccessor)
        {
            this.ConfigOrgStructure = configOrgStructureSystem ?? throw new ArgumentNullException(nameof(configOrgStructureSystem));
            this.WFSupr = suprSystem ?? throw new ArgumentNullException(nameof(suprSystem));
        }

        private ConfigServer.OrgStructureSystem ConfigOrgStructure { get; }
        private SuprSystem WFSupr { get; }

        /// <summary>
        /// The contract's role id is passed on as a position id. The dates arrive as object so a
        /// caller may omit them, and each one is checked and converted under its own parameter
        /// name.
        /// </summary>
        public void AddRoleMember(int inId_User, int inId_Role, object dtDateStart, object dtDateEnd)
        {
            this.ConfigOrgStructure
                .AddPostMember(inId_User, inId_Role, dtDateStart.CheckNullableDateParameter("dtDateStart"),
                    dtDateEnd.CheckNullableDateParameter("dtDateEnd"));
        }

        public void DelDepartment(int inId_Dep)
        {
            this.ConfigOrgStructure.DelDepartment(inId_Dep);
        }

        public void DelRole(int inIdRole)
        {
            this.ConfigOrgStructure.DelRole(inIdRole);
        }

        public void DropRoleMember(int inId_User, int inId_Role)
        {
            this.ConfigOrgStructure.DropPostMember(inId_User, inId_Role);
        }

        /// <summary>
        /// Mode 2 treats inParent as the parent of the tree and every other mode as a department
        /// id, leaving the other value at -1. For example, inMode=2 and inParent=5 give
        /// GetAddressBook(-1, 2, sign, 5, 0), where the 5 lands in positionId and 0 becomes a null
        /// group.
        /// </summary>
        public TableResult GetAddressBookTree(int inParent, int inMode, int inIdSignRole)
        {
            int departmentId = -1, TreeParentDep = -1;
            if (inMode == 2)
            {
                TreeParentDep = inParent;
            }
            else
            {
                departmentId = inParent;
            }

            return this.GetAddressBook(departmentId, inMode, inIdSignRole, TreeParentDep, 0);
        }

        public TableResult GetUsersRoleInfo(int[] userIds)
        {
            // The query call passes no ids; the list reaches it only through this preceding load,
            // so the two lines must stay in this order.
            this.WFSupr.LoadSuprIdTable(userIds);
            return db.WFV_GetUsersRoleInfo(MethodResult);
        }

        public TableResult GetRoleListForUser(int inIdUser)
        {
            return db.WFV_GetRoleListForUser(inIdUser, MethodResult);
        }

        public TableResult GetRoleSignByUser(object inIdRole, object inIdUser)
        {
            return db.WFV_GetRoleSignRoles(inIdRole.CheckNullableIntParameter("inIdRole"),
                inIdUser.CheckNullableIntParameter("inIdUser"), MethodResult);
        }

        public TableResult GetRoleTree(int inMode)
        {
            return this.ConfigOrgStructure.GetDepartmentTree((short) inMode);
        }

        public TableResult GetUnitProperties(int inUnitId, int inMode)
        {
            // Only the department and position modes are answered, and any other value throws
            // NotSupportedModeException carrying that mode.
            switch (inMode)
            {
                    case (int) Mode.Departament:
                        return this.ConfigOrgStructure.GetInfoAboutDepartment(inUnitId);
                    case (int) Mode.Position:
                        return this.ConfigOrgStructure.GetInfoAboutPosition(inUnitId);
                    default:
                        throw new NotSupportedModeException(inMode);
            }
        }

        public TableResult GetUserListForRole(int inIdRole)
        {
            return db.WFV_GetUserListForRole(inIdRole, MethodResult);
        }

        public TableResult GetUserPicture(int inUserId)
        {
            return db.WFV_GetUserPicture(inUserId, MethodResult);
        }

        public TableResult GetUserProperties(int inUserId)
        {
            // Reuses GetUser's raw DataTable and serializes it here, passing null as the second
            // argument.
            return MethodResultSerializer.SerializeTable(this.GetUser(inUserId), null);
        }

        public DataTable GetUser(int id)
        {
            return this.db.WFV_GetUserProperties<DataTable>(id, Result.Table);
        }

        public TableResult GetUserStatus(int inUserId)
        {
            return this.ConfigOrgStructure.GetUserStatus(inUserId);
        }

        public TableResult GetUserList()
        {
            return db.WFV_GetUserList(1, MethodResult);
        }

        public void InsUpdDepartment(string stName, object inID_Parent, ref object vaId_Dep)
        {
            var parentId = inID_Parent.CheckNullableIntParameter("inID_Parent");
            // A parent of 0 is treated like a missing parent, so both become null before reaching
            // the config.
            parentId = parentId == 0 ? null : parentId;

            // A null id means a new department, which gets empty description, code, phone and web
            // page. The id is passed by ref so the callee can write it back.
            if (vaId_Dep == null)
            {
                this.ConfigOrgStructure.InsUpdDepartment(stName, parentId, "", "", "", "", ref vaId_Dep);
                return;
            }

            // For an existing department, the stored description, code, phone and web page are
            // read and passed back unchanged, so only the name and parent are altered by this
            // call.
            var unitId = vaId_Dep.CheckIntParameter("vaId_Dep");
            //Данные о подразделении
            var departmentProperties = this.db.WFV_GetUnitProperties_0(unitId)
                .Execute(Result.Single<DtoWFV_GetUnitProperties_0>);
            this.ConfigOrgStructure.InsUpdDepartment(stName, parentId, departmentProperties._DESCRIPTION,
                departmentProperties._CODE, departmentProperties._PHONE,
                departmentProperties._WEBPAGE, ref vaId_Dep);
        }

        public void InsUpdRole(string stRoleName, string stDescr, int inIdDep, ref object vaIdRole)
        {
            // Mirrors InsUpdDepartment: a new position gets an empty code and 0 for leader.
            if (vaIdRole == null)
            {
                this.ConfigOrgStructure.InsUpdPosition(stRoleName, stDescr, inIdDep, "", 0, ref vaIdRole);
                return;
            }

            // For an existing position, its current code and leader value are kept while the name,
            // description and department are replaced.
            var unitId = vaIdRole.CheckIntParameter("vaIdRole");
            //Данные о должности
            var positionProperties = this.db.WFV_GetUnitProperties_1(unitId)
                .Execute(Result.Single<DtoWFV_GetUnitProperties_1>);
            this.ConfigOrgStructure.InsUpdPosition(stRoleName, stDescr, inIdDep,
                positionProperties._CODE, positionProperties._LEADER, ref vaIdRole);
        }


        public TableResult IsLeaderOfUnit(int inIdActor, int inIdDepartment)
        {
            return db.WFV_IsLeaderOfUnit(inIdActor, inIdDepartment, MethodResult);
        }

        public TableResult IsLeaderOfUser(int inIDChief, int inIdActor)
        {
            return db.WFV_IsLeaderOfUser(inIDChief, inIdActor, MethodResult);
        }

        public void SetUnitProperties(int inUnitId, string stPhone, string stWebPage, string Notes)
        {
            this.db.WFV_SetUnitProperties(inUnitId, stPhone, stWebPage, Notes);
        }

        public void SetUserPicture(int inUserId, object Profile)
        {
            //Конвертация аватара
            var profile = (byte[]) Profile;
            //Созранение аватара
            this.ConfigOrgStructure.SetUserAvatar(inUserId, profile);
        }

        public void SetUserProperties(int inUserId, int inStatus, string stPhone, string stSkype, string stImNumber,
            string stWebPage, string Notes)
        {
            this.db.WFV_SetUserProperties(inUserId, inStatus, stPhone, stSkype, stImNumber, stWebPage, Notes);
        }

        public void SetUserStatus(int inUserId, int inStatus)
        {
            //Установка статуса пользователя
            this.ConfigOrgStructure.SetUserStatus(inUserId, inStatus);
        }

        public TableResult GetAddressBook(int departmentId, int mode, int signRoleId, int positionId, int userGroupId)
        {
            // Sign role, position and group ids of zero or below become null, while departmentId
            // and mode pass unchanged. For example, (7, 1, 0, -1, 3) reaches the query as 7, 1,
            // null, null, 3.
            return db.WFV_GetAddressBookTree(departmentId, mode, signRoleId <= 0 ? null : signRoleId,
                positionId <= 0 ? null : positionId, userGroupId <= 0 ? null : userGroupId, MethodResult);
        }
    }

    /// <summary>
    /// Raised for an unhandled mode value. CallerMemberName fills in the throwing method's name,
    /// such as GetUnitProperties, so the message names both the method and the rejected mode.
    /// </summary>
    internal class NotSupportedModeException : Exception
    {
        public NotSupportedModeException(int mode, [System.Runtime.CompilerServices.CallerMemberName] string method = null) : base($"Метод {method} не поддерживает режим {mode}") { }
    }
}
