/*
 * Serves org-structure requests for departments, roles, users and role membership. Each call goes
 * either to the configuration-side org structure component or to a WFV_ database routine through
 * the session in db. Query results come back as TableResult built with MethodResult, except
 * GetUser, which returns a raw DataTable. Updates of existing departments and roles first read the
 * stored unit properties, so fields the contract does not expose are written back unchanged.
 */
using Welletec.Plm.AppServer.ConfigServer;

namespace Welletec.Plm.AppServer.WorkFlow;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Contracts.WorkFlow.Settings;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

using Welletec.Plm.DbAccess;

internal class OrgStructureSystem : ServiceComponentBase, IOrgStructureContract
{
	private ConfigServer.OrgStructureSystem ConfigOrgStructure { get; }
	private SuprSystem WFSupr { get; }

	/// <summary>
	/// Both collaborators are required, and a null one fails here, so later calls never reach a
	/// null dependency.
	/// </summary>
	public OrgStructureSystem(DbSessionProvider dbSessionProvider, ConfigServer.OrgStructureSystem configOrgStructureSystem, SuprSystem suprSystem)
		: base(dbSessionProvider)
	{
		ConfigOrgStructure = configOrgStructureSystem ?? throw new ArgumentNullException(nameof(configOrgStructureSystem));
		WFSupr = suprSystem ?? throw new ArgumentNullException(nameof(suprSystem));
	}

	public void AddRoleMember(int inId_User, int inId_Role, object? dtDateStart, object? dtDateEnd)
	{
		// The dates arrive untyped and are converted to nullable dates, so a null start or end
		// stays null. The contract's role is the configuration's post.
		ConfigOrgStructure.AddPostMember(inId_User, inId_Role, ConvertEx.CheckNullableDateParameter(dtDateStart, nameof(dtDateStart)), ConvertEx.CheckNullableDateParameter(dtDateEnd, nameof(dtDateEnd)));
	}
	public void DelDepartment(int inId_Dep)
	{
		ConfigOrgStructure.DelDepartment(inId_Dep);
	}
	public void DelRole(int inIdRole)
	{
		ConfigOrgStructure.DelRole(inIdRole);
	}
	public void DropRoleMember(int inId_User, int inId_Role)
	{
		ConfigOrgStructure.DropPostMember(inId_User, inId_Role);
	}
	public TableResult GetAddressBookTree(int inParent, int inMode, int inIdSignRole)
	{
		// A sign role id of zero or less means none, so 0 becomes null while 5 is passed as 5.
		return DbLoodsmanSession.WFV_GetAddressBookTree(db, inParent, inMode, inIdSignRole > 0 ? inIdSignRole : (int?)null, MethodResult);
	}
	public TableResult GetUsersRoleInfo(int[] userIds)
	{
		// WFV_GetUsersRoleInfo takes no user list, and the ids reach it only through this load, so
		// the load must run first.
		WFSupr.LoadSuprIdTable(userIds);
		return DbLoodsmanSession.WFV_GetUsersRoleInfo(db, MethodResult);
	}
	public TableResult GetRoleListForUser(int inIdUser)
	{
		return DbLoodsmanSession.WFV_GetRoleListForUser(db, inIdUser, MethodResult);
	}
	public TableResult GetRoleSignByUser(object? inIdRole, object? inIdUser)
	{
		return DbLoodsmanSession.WFV_GetRoleSignRoles(db, ConvertEx.CheckNullableIntParameter(inIdRole, nameof(inIdRole)), ConvertEx.CheckNullableIntParameter(inIdUser, nameof(inIdUser)), MethodResult);
	}
	public TableResult GetRoleTree(int inMode)
	{
		return ConfigOrgStructure.GetDepartmentTree((short)inMode);
	}

	public TableResult GetUnitProperties(int inUnitId, int inMode)
	{
		// Mode 0 reads a department and mode 1 a position. Any other value, such as 2, raises
		// NotSupportedModeException naming GetUnitProperties.
		switch (inMode)
		{
			case 0:
				return ConfigOrgStructure.GetInfoAboutDepartment(inUnitId);
			case 1:
				return ConfigOrgStructure.GetInfoAboutPosition(inUnitId);
			default:
				throw new NotSupportedModeException(inMode);
		}
	}
	public TableResult GetUserListForRole(int inIdRole)
	{
		return DbLoodsmanSession.WFV_GetUserListForRole(db, inIdRole, MethodResult);
	}
	public TableResult GetUserPicture(int inUserId)
	{
		return DbLoodsmanSession.WFV_GetUserPicture(db, inUserId, MethodResult);
	}
	public TableResult GetUserProperties(int inUserId)
	{
		// Reuses GetUser and serializes its DataTable. The null-forgiving operator only silences
		// the nullable warning.
		return MethodResultSerializer.SerializeTable(GetUser(inUserId))!;
	}
	public DataTable GetUser(int id)
	{
		return DbLoodsmanSession.WFV_GetUserProperties(db, id, Result.Table);
	}
	public TableResult GetUserStatus(int inUserId)
	{
		return ConfigOrgStructure.GetUserStatus(inUserId);
	}
	public TableResult GetUserList()
	{
		// Only users of the general type are listed; the enum is converted to its SQL parameter
		// form first.
		return DbLoodsmanSession.WFV_GetUserList(db, ADOHelper.ConvertToSqlType(UserType.General), MethodResult);
	}
	public void InsUpdDepartment(string stName, object? inID_Parent, ref object? vaId_Dep)
	{
		int? nullableIntParameter = ConvertEx.CheckNullableIntParameter(inID_Parent, nameof(inID_Parent));
		// A parent id of 0 means no parent, so 0 becomes null, 7 stays 7, and null stays null.
		if (nullableIntParameter.GetValueOrDefault() == 0 && nullableIntParameter.HasValue)
		{
			nullableIntParameter = null;
		}
		// A null id means create: the new department gets an empty description, code, phone and
		// web page. vaId_Dep goes by ref so the call can write back an id.
		if (vaId_Dep == null)
		{
			ConfigOrgStructure.InsUpdDepartment(stName, nullableIntParameter, "", "", "", "", ref vaId_Dep);
			return;
		}
		int idDep = ConvertEx.CheckIntParameter(vaId_Dep, nameof(vaId_Dep));
		// For an existing department, the stored description, code, phone and web page are passed
		// back, so only the name and parent change.
		var dtWFV_GetUnitProperties = DbLoodsmanSession.WFV_GetUnitProperties_0(db, idDep, Result.Single);
		ConfigOrgStructure.InsUpdDepartment(stName, nullableIntParameter, dtWFV_GetUnitProperties._DESCRIPTION, dtWFV_GetUnitProperties._CODE, dtWFV_GetUnitProperties._PHONE, dtWFV_GetUnitProperties._WEBPAGE, ref vaId_Dep);
	}
	public void InsUpdRole(string stRoleName, string stDescr, int inIdDep, ref object? vaIdRole)
	{
		// Same create-or-update split as for departments: a new position gets an empty code and is
		// not a leader, while an update keeps the stored code and leader flag.
		if (vaIdRole == null)
		{
			ConfigOrgStructure.InsUpdPosition(stRoleName, stDescr, inIdDep, "", false, ref vaIdRole);
			return;
		}
		int idRole = ConvertEx.CheckIntParameter(vaIdRole, nameof(vaIdRole));
		var dtWFV_GetUnitProperties = DbLoodsmanSession.WFV_GetUnitProperties_1(db, idRole, Result.Single);
		ConfigOrgStructure.InsUpdPosition(stRoleName, stDescr, inIdDep, dtWFV_GetUnitProperties._CODE, dtWFV_GetUnitProperties._LEADER, ref vaIdRole);
	}
	public TableResult IsLeaderOfUnit(int inIdActor, int inIdDepartment)
	{
		return DbLoodsmanSession.WFV_IsLeaderOfUnit(db, inIdActor, inIdDepartment, MethodResult);
	}
	public TableResult IsLeaderOfUser(int inIDChief, int inIdActor)
	{
		return DbLoodsmanSession.WFV_IsLeaderOfUser(db, inIDChief, inIdActor, MethodResult);
	}
	public void SetUnitProperties(int inUnitId, string stPhone, string stWebPage, string Notes)
	{
		DbLoodsmanSession.WFV_SetUnitProperties(db, inUnitId, stPhone, stWebPage, Notes);
	}
	public void SetUserPicture(int inUserId, object Profile)
	{
		// Profile must be a byte array; any other type fails with InvalidCastException at this
		// cast.
		ConfigOrgStructure.SetUserAvatar(inUserId, (byte[])Profile);
	}
	public void SetUserProperties(int inUserId, int inStatus, string stPhone, string stSkype, string stImNumber, string stWebPage, string Notes)
	{
		DbLoodsmanSession.WFV_SetUserProperties(db, inUserId, inStatus, stPhone, stSkype, stImNumber, stWebPage, Notes);
	}
	public void SetUserStatus(int inUserId, int inStatus)
	{
		ConfigOrgStructure.SetUserStatus(inUserId, inStatus);
	}
}
