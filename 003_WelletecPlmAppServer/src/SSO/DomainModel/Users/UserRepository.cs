/*
 * Turns stored user rows plus org-structure lookups (avatar, profile, groups, positions, auth
 * data) into User objects, and writes User changes back through the org-structure contract. Each
 * write comes as a pair: a Can* method returns a Result, and the matching action throws
 * InvalidOperationException when that Result fails. Register creates the row, attaches the new id,
 * then hands off to UpdateData for every other field. UpdateData compares the incoming user with a
 * freshly loaded stored copy to choose which posts and roles to add or drop, then refreshes the
 * metadata cache.
 */
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.Roles;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using Result = CSharpFunctionalExtensions.Result;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    public sealed class UserRepository : Repository<User>
    {
        private readonly IOrgStructureContract _orgStructureSystem;
        private readonly UserProfileRepository _userProfileRepository;

        public UserRepository(IOrgStructureContract orgStructureSystem,
            UserProfileRepository userProfileRepository,
            UnitOfWork unitOfWork,
            MetaCacheSystem metaCache) : base(unitOfWork, metaCache)
        {
            _orgStructureSystem = orgStructureSystem ?? throw new ArgumentNullException(nameof(orgStructureSystem));
            // DisableSSOCheck is called once here, before any other call this repository makes
            // through the contract.
            _orgStructureSystem.DisableSSOCheck();
            _userProfileRepository = userProfileRepository ?? throw new ArgumentNullException(nameof(userProfileRepository)); ;
        }

        /// <summary>
        /// Users with these logins can be neither dismissed nor updated; matching uses
        /// List.Contains, so a login must match exactly.
        /// </summary>
        private static readonly List<string> _systemUserLogins = new()
        {
            "SUPR_OWNER",
            "Администратор системы аутентификации"
        };

        public IReadOnlyList<User> GetAll()
        {
            // Each row goes through MapToUser, which runs several lookups per user, so the cost
            // grows with the number of users.
            return _unitOfWork.Users.Select(x => MapToUser(x)).ToList();
        }

        public override User GetById(int id)
        {
            var userDao = _unitOfWork.Users.FirstOrDefault(x => x.Id == id);
            // MapToUser returns null for a missing row, so an unknown id gives null instead of an
            // exception.
            return MapToUser(userDao);
        }

        public User GetBySSOGuid(Guid ssoGuid)
        {
            var userDao = _unitOfWork.Users.FirstOrDefault(x => x.SSOGuid != null && new Guid(x.SSOGuid) == ssoGuid);
            return MapToUser(userDao);
        }

        public User GetByLogin(string login)
        {
            // Both sides are upper-cased, so "ivanov" finds a stored "IVANOV".
            var userDao = _unitOfWork.Users.FirstOrDefault(x => x.Login.ToUpper() == login.ToUpper());
            return MapToUser(userDao);
        }

        public Result CanRegister(User user)
        {
            if (user is null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // The SSO GUID is checked for uniqueness only when one is set; login uniqueness and
            // the OS-login format are checked every time, in that order.
            if (user.SSOGuid != null)
            {
                var existedUserBySsoGuid = GetBySSOGuid(user.SSOGuid.Value);
                if (!(existedUserBySsoGuid is null))
                {
                    return Result.Failure($"Пользователь с {nameof(User.SSOGuid)} = {user.SSOGuid.Value} уже существует");
                }
            }

            var existedUserByLogin = GetByLogin(user.Login);
            if (!(existedUserByLogin is null))
            {
                return Result.Failure($"Пользователь с {nameof(User.Login)} = {user.Login.Value} уже существует");
            }

            var validate = ValidateNtUserLogin(user);
            if (validate.IsFailure)
            {
                return validate;
            }

            return Result.Success();
        }

        public void Register(User user)
        {
            var canRegister = CanRegister(user);
            if (canRegister.IsFailure)
            {
                throw new InvalidOperationException(canRegister.Error);
            }

            // Both out values are discarded, and the return value cast to int becomes the new user
            // id.
            var newUserId = (int)_orgStructureSystem
                .CreateUser(
                    out _,
                    out _,
                    user.Login, // login
                    null, // password
                    user.FullName, // full_name
                    null, // user_directory
                    null, // file_directory
                    user.Email.GetValueOrDefault(null), // e_mail
                    user.IsOsUser ? 1 : 0); // is_os_user

            // The id has to be attached before UpdateData runs: CanUpdateData checks that the id
            // exists and skips the user's own id in the login-duplicate check, so the row just
            // created does not count as a clash.
            MapIdToEntity(newUserId, user);

            UpdateData(user);
        }

        public Result CanDismissUser(User user)
        {
            if (user is null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            if (_systemUserLogins.Contains(user.Login))
            {
                return Result.Failure($"Нельзя удалить системного пользователя {user.Login}");
            }

            var check = _unitOfWork.CheckExistUserById(user.Id);
            if (check.IsFailure)
            {
                return check;
            }

            return Result.Success();
        }

        public void DismissUser(User user)
        {
            var canDismiss = CanDismissUser(user);
            if (canDismiss.IsFailure)
            {
                throw new InvalidOperationException(canDismiss.Error);
            }

            _orgStructureSystem.DropUser(out _, out _, user.Login);
        }

        public Result CanUpdateData(User user)
        {
            if (user is null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // Both the incoming login and the stored login are checked, so renaming a system user
            // and renaming another user to a system login both fail.
            var storedUser = GetById(user.Id);
            if (_systemUserLogins.Contains(user.Login)
                || (!(storedUser is null) && _systemUserLogins.Contains(storedUser.Login)))
            {
                return Result.Failure($"Нельзя изменить данные для системного пользователя {user.Login}");
            }

            var check = _unitOfWork.CheckExistUserById(user.Id);
            if (check.IsFailure)
            {
                return check;
            }

            var validate = ValidateNtUserLogin(user);
            if (validate.IsFailure)
            {
                return validate;
            }

            var existedUserByLogin = GetByLogin(user.Login);
            if (!(existedUserByLogin is null) && existedUserByLogin.Id != user.Id)
            {
                return Result.Failure($"Пользователь с {nameof(User.Login)} = {user.Login.Value} уже существует");
            }

            // The main post, each post and each role are checked for existence in turn, and the
            // first failure is returned.
            if (user.MainPostId != null)
            {
                var checkMainPost = _unitOfWork.CheckExistPostById(user.MainPostId.Value);
                if (checkMainPost.IsFailure)
                {
                    return Result.Failure($"Ошибка с основной должностью пользователя: {checkMainPost.Error}");
                }
            }
            foreach (var assignedPostId in user.PostIds)
            {
                var checkAssignedPost = _unitOfWork.CheckExistPostById(assignedPostId);
                if (checkAssignedPost.IsFailure)
                {
                    return Result.Failure($"Ошибка в должности, назначенной пользователю: {checkAssignedPost.Error}");
                }
            }
            foreach (var assignedRoleId in user.RoleIds)
            {
                var checkAssignedRole = _unitOfWork.CheckExistRoleById(assignedRoleId);
                if (checkAssignedRole.IsFailure)
                {
                    return Result.Failure($"Ошибка в роли, назначенной пользователю: {checkAssignedRole.Error}");
                }
            }

            return Result.Success();
        }

        public void UpdateData(User user)
        {
            var canUpdateData = CanUpdateData(user);
            if (canUpdateData.IsFailure)
            {
                throw new InvalidOperationException(canUpdateData.Error);
            }

            // The stored login is passed as login_old, so a changed login is applied as a rename.
            var existedUserById = GetById(user.Id);

            _orgStructureSystem.UpdUser(
                existedUserById.Login, // login_old
                user.Login, // login_new
                null, // password
                user.FullName, // full_name
                user.UserDirectory.GetValueOrDefault(null), // user_directory
                user.FileDirectory.GetValueOrDefault(null), // file_directory
                user.Email.GetValueOrDefault(null), // e_mail
                user.IsOsUser ? 1 : 0, // is_os_user
                user.Phone.GetValueOrDefault(null), // phones
                user.Skype.GetValueOrDefault(null), // skype
                user.InstantMessagingService.GetValueOrDefault(null), // aim
                user.WebPage.GetValueOrDefault(null), // www
                user.Description.GetValueOrDefault(null), // description
                user.Profile.Name); // perprofile

            DbLoodsmanSession.CED_SetSSOGuidToUser(_unitOfWork.Session, user.Login, user.SSOGuid);

            _orgStructureSystem.SetUserStatus(user.Id, (int)user.Status);

            _orgStructureSystem.SetUserAvatar(user.Id, user.Photo.GetValueOrDefault(null));

            // The password is written only for non-OS users that carry a hash; when PasswordHash
            // is None the stored password stays as it is.
            if (!user.IsOsUser)
            {
                if (user.PasswordHash.HasValue)
                {
                    var oldPassword = CreateLoodsmanUserPasswordBySSOPasswordHash(user.PasswordHash.Value);
                    _orgStructureSystem.UpdateUserAuthData(user.Login, false, oldPassword);
                }
            }

            // Each diff reloads the stored user. Adding posts before computing the cancelled ids
            // is harmless, because the added ids are in user.PostIds and so are never selected for
            // removal.
            var assignedPostIds = GetAssignedPostIds(user);
            foreach (var assignedPostId in assignedPostIds)
            {
                _orgStructureSystem.AddPostMember(user.Id, assignedPostId);
            }
            var cancelledPostIds = GetCancelledPostIds(user);
            foreach (var cancelledPostId in cancelledPostIds)
            {
                _orgStructureSystem.DropPostMember(user.Id, cancelledPostId);
            }

            var assignedRoleIds = GetAssignedRoleIds(user);
            foreach (var assignedRoleId in assignedRoleIds)
            {
                // The group calls take a role name, so the name is looked up by id; First throws
                // if the id is missing, which CanUpdateData has already checked for every role.
                var assignedRoleDao = _unitOfWork.Roles.First(x => x.Id == assignedRoleId);
                _orgStructureSystem.AddUserToGroup(assignedRoleDao.Name, user.Login);
            }
            var cancelledRoleIds = GetCancelledRoleIds(user);
            foreach (var cancelledRoleId in cancelledRoleIds)
            {
                var cancelledRoleDao = _unitOfWork.Roles.First(x => x.Id == cancelledRoleId);
                _orgStructureSystem.DelUserFromGroup(cancelledRoleDao.Name, user.Login);
            }

            if (user.MainPostId.HasValue)
            {
                // The main position is set after post membership changes.
                _orgStructureSystem.SetUserMainPosition(user.Id, user.MainPostId.Value);
            }

            // The cache refresh is skipped when no cache was supplied.
            _metaCache?.UpdateCache();
        }

        private static byte[] CreateLoodsmanUserPasswordBySSOPasswordHash(byte[] ssoPasswordHash)
        {
            // The stored value is laid out as 4 bytes from the Int32, then the hash, then the
            // UTF-8 bytes of the constant; a 32-byte hash becomes 4 + 32 + suffix length bytes.
            var magicSuperLoodsmanConstant = BitConverter.GetBytes(3);
            var magicWelletecConstant = System.Text.Encoding.UTF8.GetBytes("__PASSWORD_SUFFIX_22__");
            var loodsmanUserPassword = magicSuperLoodsmanConstant
                .Concat(ssoPasswordHash)
                .Concat(magicWelletecConstant).ToArray();
            return loodsmanUserPassword;
        }

        private static Result ValidateNtUserLogin(User user)
        {
            if (user is null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // Only OS users have their login checked by NtUserValidator; other users pass.
            if (!user.IsOsUser)
            {
                return Result.Success();
            }
            return NtUserValidator.ValidateNtUserLogin(user.Login);
        }

        private List<int> GetAssignedPostIds(User user)
        {
            if (user is null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var existedUserById = GetById(user.Id);
            return GetAddedIds(existedUserById.PostIds, user.PostIds);
        }

        private List<int> GetCancelledPostIds(User user)
        {
            if (user is null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var existedUserById = GetById(user.Id);
            return GetDeletedIds(existedUserById.PostIds, user.PostIds);
        }

        private List<int> GetAssignedRoleIds(User user)
        {
            if (user is null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var existedUserById = GetById(user.Id);
            return GetAddedIds(existedUserById.RoleIds, user.RoleIds);
        }

        private List<int> GetCancelledRoleIds(User user)
        {
            if (user is null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var existedUserById = GetById(user.Id);
            return GetDeletedIds(existedUserById.RoleIds, user.RoleIds);
        }

        private List<RoleDaoFromUser> GetRoleDaosById(int id)
        {
            var userRolesTable = _orgStructureSystem.GetUserGroups(id, 0);
            return userRolesTable.ReadToEnumerable<RoleDaoFromUser>().ToList();
        }

        private List<PostDaoFromUser> GetPostDaosById(int id)
        {
            var userPostsTable = _orgStructureSystem.GetUserPositions(id);
            return userPostsTable.ReadToEnumerable<PostDaoFromUser>().ToList();
        }

        private byte[] GetUserPhotoById(int id)
        {
            var untypedResult = _orgStructureSystem.GetUserAvatar(id);
            if (!(untypedResult is TableResult userPhotoTable))
            {
                // Returns null when the avatar lookup is not a table or has no row.
                return null;
            }
            var userPhotoDao = userPhotoTable.ReadToEnumerable<UserPhotoDao>().FirstOrDefault();
            if (userPhotoDao is null)
            {
                return null;
            }
            return userPhotoDao.Value;
        }

        private User MapToUser(UserDao dao)
        {
            if (dao is null)
            {
                return null;
            }

            var photo = GetUserPhotoById(dao.ActorId);
            // A user whose profile cannot be found makes mapping throw instead of returning a
            // partial User.
            var profile = _userProfileRepository.GetById(dao.ProfileId).GetValueOrDefault();
            if (profile is null)
            {
                throw new InvalidOperationException($"Профиля с Id = {dao.ProfileId} не существует");
            }
            Guid? ssoGuid = null;
            if (dao.SSOGuid != null)
            {
                ssoGuid = new Guid(dao.SSOGuid);
            }
            // ActorId, not a separate user id, becomes the entity id, and that id drives the role
            // and post lookups below.
            var user = new User((UserLogin)dao.Login, (UserFullName)dao.FullName, dao.IsOsUser == 1, profile)
            {
                Description = dao.Description,
                Email = dao.Email,
                Phone = dao.Phone,
                Photo = photo,
                Skype = dao.Skype,
                WebPage = dao.WebPage,
                InstantMessagingService = dao.InstantMessagingService,
                UserDirectory = dao.WorkDirectory,
                FileDirectory = dao.FileDirectory,
                SSOGuid = ssoGuid
            }.SetStatus((UserStatuses)dao.Status);

            MapIdToEntity(dao.ActorId, user);
            SetPasswordHashFromDatabase(user);

            var roles = GetRoleDaosById(user.Id);
            foreach (var role in roles)
            {
                user.AssignRole(role.Id);
            }

            var posts = GetPostDaosById(user.Id);
            foreach (var post in posts)
            {
                user.AssignPost(post.Id);
            }

            // The main post is copied as stored, with no check that it is among the assigned
            // posts.
            user.MainPostId = dao.MainPostId;

            return user;
        }

        private void SetPasswordHashFromDatabase(User user)
        {
            var dtoCOMM_GetUserAuthData = DbLoodsmanSession.COMM_GetUserAuthData<DtoCOMM_GetUserAuthData>(
                _unitOfWork.Session, user.Login, Welletec.Plm.DbAccess.Result.Single);
            // These lengths reverse CreateLoodsmanUserPasswordBySSOPasswordHash: 4 is the byte
            // size of the Int32 prefix, and 22 must equal the byte length of its suffix constant.
            // For example, 58 stored bytes leave a 32-byte hash.
            var superLoodsmanPasswordPrefixLength = 4;
            var ascoPasswordSuffixLength = 22;
            var passwordHash = dtoCOMM_GetUserAuthData?._AUTH_DATA?
                .Skip(superLoodsmanPasswordPrefixLength)
                .SkipLast(ascoPasswordSuffixLength)
                .ToArray();
            // Without auth data the null-conditional chain gives null, and the user keeps no
            // password hash.
            if (passwordHash is null)
            {
                return;
            }
            var passwordHashBase64String = Convert.ToBase64String(passwordHash);
            user.SetPasswordHashFromBase64String(passwordHashBase64String);
        }
    }
}
