/*
 * Declares the WCF contract for maintaining users, groups, departments and positions, along with
 * user avatars, facsimiles and SSO settings. CreateUser, UpdateUserFull and DropUser each return
 * an object and also report a return code and message through out parameters named in
 * ComExportErrorParameters. The department and position insert-or-update calls take their id as a
 * ref object, so it is sent in the request and returned in the reply. Some members carry
 * NotSupportedInWebApi or ComExportIgnore markers.
 */
using System.ServiceModel;
using System.Data;
using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Attributes;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface IOrgStructureContract
    {

        /// <summary>
        /// WCF returns inReturnCode and stErrorMessage in the reply next to the object result.
        /// ComExportErrorParameters names these two parameters by string, so renaming either
        /// parameter leaves the strings stale.
        /// </summary>
        [OperationContract]
        [ComExportErrorParameters("inReturnCode", "stErrorMessage")]
        object CreateUser(
            out object inReturnCode,
            out object stErrorMessage,
            string UserName,
            string Pwd,
            string FullName,
            string UserDir,
            string FileDir,
            string EMail,
            int OSUser);

        [OperationContract]
        [NotSupportedInWebApi]
        [ComExportErrorParameters("inReturnCode", "stErrorMessage")]
        object UpdateUserFull(
            out object inReturnCode,
            out object stErrorMessage,
            string UserName,
            string NewName,
            string NewPwd,
            string FullName,
            string UserDir,
            string FileDir,
            string EMail,
            int OSUser);

        [OperationContract]
        [ComExportErrorParameters("inReturnCode", "stErrorMessage")]
        object DropUser(
            out object inReturnCode,
            out object stErrorMessage,
            string UserName);

        /// <summary>
        /// Name sets the operation's wire name to Config_DelDepartment. Clients bind by that name,
        /// so changing it breaks existing callers even though the C# method name stays the same.
        /// </summary>
        [OperationContract(Name = "Config_DelDepartment")]
        void DelDepartment(int inId_Dep);

        [OperationContract(Name = "Config_DelRole")]
        void DelRole(int inIdRole);

        [OperationContract]
        object NewGroup(string stName, string stFullName, bool biAdmin);

        [OperationContract]
        object DelGroup(string stName);

        [OperationContract]
        object AddUserToGroup(string stGroup, string stUser);

        [OperationContract]
        object DelUserFromGroup(string stGroup, string stUser);

        [OperationContract]
        [NotSupportedInWebApi]
        TableResult GetActorRoles(int inIdActor, int ActorType);

        [OperationContract]
        TableResult GetDepartmentTree(int ret_mode);

        [OperationContract]
        TableResult GetGroups();

        [OperationContract]
        TableResult GetGroupUsers(int inIdGroup);

        [OperationContract]
        [NotSupportedInWebApi]
        TableResult GetInfoAboutDepartment(int id_dep);

        [OperationContract]
        [NotSupportedInWebApi]
        TableResult GetInfoAboutPosition(int role_id);

        [OperationContract]
        [NotSupportedInWebApi]
        TableResult GetRoleActors(int inIdGroup);

        [OperationContract]
        TableResult GetUserGroups(int inIdActor, int ActorType);

        [OperationContract]
        TableResult GetUserPositions(int ACTOR_ID);

        [OperationContract]
        [NotSupportedInWebApi]
        TableResult GetUsers(object inIdActor);

        /// <summary>
        /// WCF forbids two operations with one name in a contract. This parameterless GetUsers
        /// overload therefore gets the wire name Config_GetUsers, which keeps it apart from
        /// GetUsers(object) above. It also returns a raw DataTable instead of a TableResult.
        /// </summary>
        [OperationContract(Name = "Config_GetUsers")]
        [ComExportIgnore]
        DataTable GetUsers();

        [OperationContract(Name = "Config_GetUser")]
        [NotSupportedInWebApi]
        [ComExportIgnore]
        DataTable GetUser(object id);

        [OperationContract(Name = "Config_GetUserStatus")]
        TableResult GetUserStatus(int ACTOR_ID);

        /// <summary>
        /// parentdep_id and dep_id are typed object, so the contract does not fix their type.
        /// Because dep_id is ref, its value goes out in the request and comes back in the reply.
        /// </summary>
        [OperationContract(Name = "Config_InsUpdDepartment")]
        void InsUpdDepartment(string name, object parentdep_id, string stDescription,
            string Code, string Phone, string WebPage, ref object dep_id);

        [OperationContract]
        [NotSupportedInWebApi]
        void InsUpdPosition(string name, string descr, object dep_id,
            string Code, int Leader, ref object role_id);

        /// <summary>
        /// Differs from InsUpdPosition only by the added canCreateRepl flag. It also lacks the
        /// NotSupportedInWebApi marker.
        /// </summary>
        [OperationContract]
        void InsUpdPosition2(string name, string descr, object dep_id,
            string Code, int Leader, bool canCreateRepl, ref object role_id);

        [OperationContract]
        [NotSupportedInWebApi]
        void AddRoleToActor(string USER_NAME, string GROUP_NAME, string CURR_USER);

        /// <summary>
        /// Takes the actor as an int id, where AddRoleToActor takes a user name plus CURR_USER. The
        /// id form is the one without NotSupportedInWebApi, and the same holds for DelPostRole
        /// against DelActorRole.
        /// </summary>
        [OperationContract]
        void AddRoleToPost(int ACTOR_ID, string GROUP_NAME);

        [OperationContract]
        [NotSupportedInWebApi]
        object UpdateUser(
            string stName,
            string stFullName,
            string stEmail,
            string stProfile);

        [OperationContract]
        object UpdateGroup(string stName, string stNewName, string stFullName, bool biAdmin);

        [OperationContract]
        void AddPostMember(int UID, int role_id);

        [OperationContract]
        [NotSupportedInWebApi]
        void DelActorRole(string USER_NAME, string GROUP_NAME, string CURR_USER);

        [OperationContract]
        void DelPostRole(int ACTOR_ID, string GROUP_NAME);

        [OperationContract]
        void DropPostMember(int UID, int role_id);

        [OperationContract(Name = "Config_SetUserStatus")]
        void SetUserStatus(int ACTOR_ID, int status);

        /// <summary>
        /// Takes fourteen positional parameters: thirteen strings and the int OSUser. Adjacent
        /// strings can be swapped without any type error, so argument order must be kept exact.
        /// </summary>
        [OperationContract]
        void UpdUser(
            string USER_NAME,
            string NEW_USER_NAME,
            string NEW_IDENT,
            string FULL_NAME,
            string USER_DIR,

            string FILE_DIR,
            string EMail,
            int OSUser,
            string Phone,

            string SKYPE,
            string IM,
            string WebPage,
            string NOTE,
            string PROFILE);

        [OperationContract]
        void SetUserMainPosition(int ACTOR_ID, int position);

        [OperationContract]
        void AddReplRole(int roleId, int altRoleId);

        [OperationContract]
        void DelReplRole(int roleId, int altRoleId);

        [OperationContract]
        TableResult GetReplRoles(int roleId);

        [OperationContract]
        object GetUserAvatar(int ACTOR_ID);

        /// <summary>
        /// The photo travels inside the message as a byte array, so its size counts against the
        /// binding's message size limits.
        /// </summary>
        [OperationContract]
        void SetUserAvatar(int ACTOR_ID, byte[] photo);

        /// <summary>
        /// Unlike GetUserAvatar, which returns an untyped object, this returns the facsimile
        /// wrapped in a TableResult.
        /// </summary>
        [OperationContract]
        TableResult GetUserFacsimile(int actorId);

        [OperationContract]
        void SetUserFacsimile(int actorId, byte[] facsimile);

        [OperationContract]
        string GenerateSSOMigration(bool returnMigration);

        [OperationContract]
        string GetSSOServiceUrl();

        [OperationContract]
        [ComExportIgnore]
        [NotSupportedInWebApi]
        void DisableSSOCheck();

        [OperationContract]
        void DetachFromSSO();

        [OperationContract]
        [ComExportIgnore]
        [NotSupportedInWebApi]
        void UpdateUserAuthData(string userLogin, bool isNtUser, byte[] passwordHash);

    }

}
