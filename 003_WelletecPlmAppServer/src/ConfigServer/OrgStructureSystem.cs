/*
 * Administers users, roles, organisational units, posts, post membership and deputy posts through
 * CED_, CVI_ and WFV_ calls on the database session. Every change except the facsimile write first
 * calls CheckDoNotSyncSSO, which throws unless both the database-level and app-server-level SSO
 * checks succeed. DisableSSOCheck turns that guard off for the rest of the instance's life.
 * Passwords are hashed here through PasswordHash before they are stored, except in
 * UpdateUserAuthData, which takes a ready hash. The SSO region also produces the migration package
 * and reports the SSO service address.
 */
using System;
using System.Data;
using System.Text.Json;
using Welletec.Plm.AppServer.Authentication;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.Migration;
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer
{
   /// <summary>
   /// The organisation structure: users, roles (user groups), units and posts, their members and deputies. While
   /// the database or the app server follows the SSO service, the SSO service owns the structure and a change made
   /// here is refused, unless the SSO synchronisation itself makes it (DisableSSOCheck). The workflow's
   /// OrgStructureSystem hands its changes on to it.
   /// </summary>
   internal class OrgStructureSystem : ServiceComponentBase, IOrgStructureContract
   {
      /// <summary>
      /// Source of the two SSO checks that CheckDoNotSyncSSO combines.
      /// </summary>
      private readonly IMainAccessSSO _mainAccessSSO;
      private readonly ISSOMigrationService _migrationService;
      private readonly SSOServiceOptions _ssoServiceOptions;
      /// <summary>
      /// Starts false. Only DisableSSOCheck sets it, and nothing here clears it again, so once set
      /// every later change on this instance skips the SSO guard.
      /// </summary>
      private bool _ssoCheckDisabled;

      public OrgStructureSystem(DbSessionProvider dbSessionProvider, IMainAccessSSO mainAccessSSO, ISSOMigrationService migrationService,
         SSOServiceOptions ssoServiceOptions) : base(dbSessionProvider)
      {
         _mainAccessSSO = mainAccessSSO ?? throw new ArgumentNullException(nameof(mainAccessSSO));
         _migrationService = migrationService ?? throw new ArgumentNullException(nameof(migrationService));
         // Unlike the two services above, the options are not checked for null; GetSSOServiceUrl
         // handles a null value itself.
         _ssoServiceOptions = ssoServiceOptions;
      }

      private void CheckDoNotSyncSSO()
      {
         if (_ssoCheckDisabled)
            return;
         // Result.Combine fails if either check fails and merges their errors, so one
         // InvalidOperationException reports both reasons. It is thrown before any database write.
         var check = CSharpFunctionalExtensions.Result.Combine(_mainAccessSSO.CheckDoNotSyncSSOByDatabase(), _mainAccessSSO.CheckDoNotSyncSSOByAppServer());
         if (check.IsFailure)
            throw new InvalidOperationException(check.Error);
      }

      /// <summary>
      /// A null password gives a null hash, which the update methods take as "no new password". Any
      /// other string, including an empty one, is hashed.
      /// </summary>
      private static byte[] AuthData(string password) => password == null ? null : PasswordHash.CreateFromPassword(password).ComputeHash();

      #region Users

      /// <summary>
      /// The out codes are always 0 and empty, because failures surface only as exceptions from the
      /// guard or the database call.
      /// </summary>
      public object CreateUser(out object inReturnCode, out object stErrorMessage, string UserName, string Pwd, string FullName, string UserDir,
         string FileDir, string EMail, int OSUser)
      {
         CheckDoNotSyncSSO();
         var id = db.CED_CreateUser(UserName, FullName, UserDir, FileDir, EMail, OSUser, AuthData(Pwd));
         inReturnCode = 0;
         stErrorMessage = string.Empty;
         return id;
      }

      /// <summary>
      /// A null NewPwd passes a null hash through AuthData to the update call.
      /// </summary>
      public object UpdateUserFull(out object inReturnCode, out object stErrorMessage, string UserName, string NewName, string NewPwd,
         string FullName, string UserDir, string FileDir, string EMail, int OSUser)
      {
         CheckDoNotSyncSSO();
         db.CED_UpdateUserFull(UserName, NewName, AuthData(NewPwd), FullName, UserDir, FileDir, EMail, OSUser);
         inReturnCode = 0;
         stErrorMessage = string.Empty;
         return null;
      }

      public object DropUser(out object inReturnCode, out object stErrorMessage, string UserName)
      {
         CheckDoNotSyncSSO();
         db.CED_DropUser(UserName);
         inReturnCode = 0;
         stErrorMessage = string.Empty;
         return null;
      }

      /// <summary>
      /// Updates only the full name, email and profile of the named user.
      /// </summary>
      public object UpdateUser(string stName, string stFullName, string stEmail, string stProfile)
      {
         CheckDoNotSyncSSO();
         db.CED_UpdateUser(stName, stFullName, stEmail, stProfile);
         return null;
      }

      public void UpdUser(string USER_NAME, string NEW_USER_NAME, string NEW_IDENT, string FULL_NAME, string USER_DIR, string FILE_DIR,
         string EMail, int OSUser, string Phone, string SKYPE, string IM, string WebPage, string NOTE, string PROFILE)
      {
         CheckDoNotSyncSSO();
         // This call does the rename first. That is why the password update below looks the user
         // up by NEW_USER_NAME, falling back to USER_NAME when there is no rename, and passes
         // OSUser as the account-kind flag.
         db.CED_UpdUser(USER_NAME, NEW_USER_NAME, FULL_NAME, USER_DIR, FILE_DIR, EMail, OSUser, Phone, SKYPE, IM, WebPage, NOTE, PROFILE);
         // NEW_IDENT is a new password; none keeps the stored one.
         if (NEW_IDENT != null)
            db.CED_UpdateUserAuthData(NEW_USER_NAME ?? USER_NAME, OSUser, AuthData(NEW_IDENT));
      }

      public void UpdateUserAuthData(string userLogin, bool isNtUser, byte[] passwordHash)
      {
         CheckDoNotSyncSSO();
         // The hash is stored as given, not computed here; the bool becomes 1 or 0 for the
         // database.
         db.CED_UpdateUserAuthData(userLogin, isNtUser ? 1 : 0, passwordHash);
      }

      /// <summary>
      /// A null inIdActor passes null to CVI_GetUsers, as the parameterless GetUsers below does.
      /// </summary>
      public TableResult GetUsers(object inIdActor) =>
         db.CVI_GetUsers(ConvertEx.CheckNullableIntParameter(inIdActor, nameof(inIdActor)), MethodResult);

      /// <summary>
      /// Same query as the TableResult form, returned as a DataTable through Result.Table for
      /// callers inside the server.
      /// </summary>
      public DataTable GetUsers() => db.CVI_GetUsers(null, Result.Table);

      public DataTable GetUser(object id) => db.CVI_GetUsers(ConvertEx.CheckNullableIntParameter(id, nameof(id)), Result.Table);

      public TableResult GetUserStatus(int ACTOR_ID) => db.CVI_GetUserStatus(ACTOR_ID, MethodResult);

      public void SetUserStatus(int ACTOR_ID, int status)
      {
         CheckDoNotSyncSSO();
         db.CVI_SetUserStatus(ACTOR_ID, status);
      }

      public void SetUserMainPosition(int ACTOR_ID, int position)
      {
         CheckDoNotSyncSSO();
         // CED_SetUserField writes the one field named by its second argument; only the matching
         // named argument is supplied.
         db.CED_SetUserField(ACTOR_ID, "main", mainPosition: position);
      }

      public object GetUserAvatar(int ACTOR_ID) => db.WFV_GetUserPicture(ACTOR_ID, MethodResult);

      public void SetUserAvatar(int ACTOR_ID, byte[] photo)
      {
         CheckDoNotSyncSSO();
         db.CVI_SetUserAvatar(ACTOR_ID, photo);
      }

      public TableResult GetUserFacsimile(int actorId) => db.CVI_GetUserFacsimile(actorId, MethodResult);

      /// <summary>
      /// Uses the same single-field write, with the "facsimile" field.
      /// </summary>
      public void SetUserFacsimile(int actorId, byte[] facsimile) => db.CED_SetUserField(actorId, "facsimile", facsimile: facsimile);

      #endregion

      #region Roles

      public object NewGroup(string stName, string stFullName, bool biAdmin)
      {
         CheckDoNotSyncSSO();
         return db.CED_NewGroup(stName, stFullName, biAdmin);
      }

      public object UpdateGroup(string stName, string stNewName, string stFullName, bool biAdmin)
      {
         CheckDoNotSyncSSO();
         db.CED_UpdateGroup(stName, stNewName, stFullName, biAdmin);
         return null;
      }

      public object DelGroup(string stName)
      {
         CheckDoNotSyncSSO();
         db.CED_DelGroup(stName);
         return null;
      }

      public object AddUserToGroup(string stGroup, string stUser)
      {
         CheckDoNotSyncSSO();
         // The same call adds the user to the group with true and removes it with false, as
         // DelUserFromGroup does.
         db.CED_SetGroupUser(stGroup, stUser, true);
         return null;
      }

      public object DelUserFromGroup(string stGroup, string stUser)
      {
         CheckDoNotSyncSSO();
         db.CED_SetGroupUser(stGroup, stUser, false);
         return null;
      }

      /// <summary>
      /// Reorders the arguments to group-first for AddUserToGroup, which applies the SSO guard.
      /// </summary>
      public void AddRoleToActor(string USER_NAME, string GROUP_NAME, string CURR_USER) => AddUserToGroup(GROUP_NAME, USER_NAME);

      public void DelActorRole(string USER_NAME, string GROUP_NAME, string CURR_USER) => DelUserFromGroup(GROUP_NAME, USER_NAME);

      public void AddRoleToPost(int ACTOR_ID, string GROUP_NAME)
      {
         CheckDoNotSyncSSO();
         // Post-to-role counterpart of CED_SetGroupUser, with the same true-adds, false-removes
         // flag.
         db.CED_SetPositionGroup(ACTOR_ID, GROUP_NAME, true);
      }

      public void DelPostRole(int ACTOR_ID, string GROUP_NAME)
      {
         CheckDoNotSyncSSO();
         db.CED_SetPositionGroup(ACTOR_ID, GROUP_NAME, false);
      }

      public TableResult GetGroups() => db.CVI_GetGroups(MethodResult);

      /// <summary>
      /// GetGroupUsers and GetRoleActors share the query and differ only in this flag.
      /// </summary>
      public TableResult GetGroupUsers(int inIdGroup) => db.CVI_GetRoleActors(inIdGroup, true, MethodResult);

      public TableResult GetRoleActors(int inIdGroup) => db.CVI_GetRoleActors(inIdGroup, false, MethodResult);

      public TableResult GetActorRoles(int inIdActor, int ActorType) => db.CVI_GetActorRoles(inIdActor, ActorType, MethodResult);

      public TableResult GetUserGroups(int inIdActor, int ActorType) => db.CVI_GetUserGroups(inIdActor, ActorType, MethodResult);

      #endregion

      #region Units and posts

      /// <summary>
      /// The tree of units, posts and users; each bit of ret_mode sets what it holds (see md_types.prGetDepartmentTree).
      /// </summary>
      public TableResult GetDepartmentTree(int ret_mode)
      {
         return db.CVI_GetDepartmentTree(ret_mode, MethodResult);
      }

      public TableResult GetInfoAboutDepartment(int id_dep)
      {
         // The unit's properties are read through a reader and serialized directly into the method
         // result; GetInfoAboutPosition does the same for a post.
         return db.WFV_GetUnitProperties_0(id_dep).ExecuteReader(MethodResultSerializer.SerializeReader);
      }

      public TableResult GetInfoAboutPosition(int role_id)
      {
         return db.WFV_GetUnitProperties_1(role_id).ExecuteReader(MethodResultSerializer.SerializeReader);
      }

      /// <summary>
      /// Creates a unit (dep_id null) or updates it; dep_id then holds its id. A unit without a parent is a head unit.
      /// </summary>
      public void InsUpdDepartment(string name, int? parentdep_id, string stDescription, string Code, string Phone, string WebPage, ref object dep_id)
      {
         CheckDoNotSyncSSO();
         // A null dep_id creates the unit; otherwise the id is checked as an int and the unit
         // updated. The kind code is 3 without a parent and 2 with one, and 0 is passed as the
         // parent when there is none. For example, a call with no parent and no id creates a head
         // unit and writes the new id back into dep_id.
         dep_id = db.CVI_InsUpdOrgUnit(dep_id == null ? null : ConvertEx.CheckIntParameter(dep_id, nameof(dep_id)),
            parentdep_id == null ? 3 : 2, name, parentdep_id ?? 0, stDescription, Code, Phone, WebPage, null);
      }

      /// <summary>
      /// Interface form that receives the parent as an object and converts it to int? before
      /// delegating.
      /// </summary>
      void IOrgStructureContract.InsUpdDepartment(string name, object parentdep_id, string stDescription, string Code, string Phone, string WebPage, ref object dep_id) =>
         InsUpdDepartment(name, ConvertEx.CheckNullableIntParameter(parentdep_id, nameof(parentdep_id)), stDescription, Code, Phone, WebPage, ref dep_id);

      /// <summary>
      /// Creates a post of the unit (role_id null) or updates it; role_id then holds its id.
      /// </summary>
      public void InsUpdPosition(string name, string descr, int dep_id, string Code, int Leader, ref object role_id)
      {
         CheckDoNotSyncSSO();
         // Posts share the org-unit call with kind 1, have a unit as parent and carry the Leader
         // value; phone and web page are always null.
         role_id = db.CVI_InsUpdOrgUnit(role_id == null ? null : ConvertEx.CheckIntParameter(role_id, nameof(role_id)),
            1, name, dep_id, descr, Code, null, null, Leader);
      }

      void IOrgStructureContract.InsUpdPosition(string name, string descr, object dep_id, string Code, int Leader, ref object role_id) =>
         InsUpdPosition(name, descr, ConvertEx.CheckIntParameter(dep_id, nameof(dep_id)), Code, Leader, ref role_id);

      /// <summary> As InsUpdPosition, and whether the post may have deputy posts. </summary>
      public void InsUpdPosition2(string name, string descr, object dep_id, string Code, int Leader, bool canCreateRepl, ref object role_id)
      {
         InsUpdPosition(name, descr, ConvertEx.CheckIntParameter(dep_id, nameof(dep_id)), Code, Leader, ref role_id);
         // InsUpdPosition has applied the SSO guard and stored the id in role_id, which must unbox
         // as an int here. A refused change therefore throws before either write.
         db.CED_SetCanCreateRepl((int)role_id, canCreateRepl);
      }

      /// <summary>
      /// Deletes the unit with its posts and sub-units.
      /// </summary>
      public void DelDepartment(int inId_Dep)
      {
         CheckDoNotSyncSSO();
         // DelRole below uses the same call, since units and posts are rows of one org-unit
         // structure.
         db.CVI_DelOrgUnit(inId_Dep);
      }

      public void DelRole(int inIdRole)
      {
         CheckDoNotSyncSSO();
         db.CVI_DelOrgUnit(inIdRole);
      }

      /// <summary>
      /// Makes the user a member of the post, for the given period (open when a date is null).
      /// </summary>
      public void AddPostMember(int UID, int role_id, DateTime? dateStart, DateTime? dateEnd)
      {
         CheckDoNotSyncSSO();
         db.CVI_AddPostMember(UID, role_id, dateStart, dateEnd);
      }

      /// <summary>
      /// Membership with no start or end date, which means an open period.
      /// </summary>
      public void AddPostMember(int UID, int role_id) => AddPostMember(UID, role_id, null, null);

      public void DropPostMember(int UID, int role_id)
      {
         CheckDoNotSyncSSO();
         db.CVI_DropPostMember(UID, role_id);
      }

      public TableResult GetUserPositions(int ACTOR_ID) => db.CVI_GetUserPositions(ACTOR_ID, MethodResult);

      public void AddReplRole(int roleId, int altRoleId)
      {
         CheckDoNotSyncSSO();
         // Links a deputy post to the post; DelReplRole passes false to remove the link.
         db.CED_SetReplPosition(roleId, altRoleId, true);
      }

      public void DelReplRole(int roleId, int altRoleId)
      {
         CheckDoNotSyncSSO();
         db.CED_SetReplPosition(roleId, altRoleId, false);
      }

      public TableResult GetReplRoles(int roleId) => db.WFV_GetReplRoles(roleId, MethodResult);

      #endregion

      #region SSO

      /// <summary> The package that moves the org structure to the SSO service (JSON); null when only generated. </summary>
      public string GenerateSSOMigration(bool returnMigration)
      {
         // The migration is always generated. It is serialized with the web JSON defaults only
         // when the caller asks for it back.
         var migration = _migrationService.GenerateMigration();
         return returnMigration ? JsonSerializer.Serialize(migration, new JsonSerializerOptions(JsonSerializerDefaults.Web)) : null;
      }

      public string GetSSOServiceUrl()
      {
         // A missing options object and an empty URL both fail with the same error naming the
         // configuration key.
         var url = _ssoServiceOptions?.SSO_SERVICE_URL;
         if (string.IsNullOrEmpty(url))
            throw new InvalidOperationException($"Не задан адрес сервиса ОСА ({SSOServiceOptions.SECTION_NAME}:SSO_SERVICE_URL)");
         return url;
      }

      /// <summary>
      /// Affects only this instance, and the shown code never reverses it.
      /// </summary>
      public void DisableSSOCheck() => _ssoCheckDisabled = true;

      /// <summary>
      /// Calls the database directly, with no SSO guard before it.
      /// </summary>
      public void DetachFromSSO() => db.CED_DetachFromSSO();

      #endregion
   }
}
