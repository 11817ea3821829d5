/*
 * Gathers users, groups, org units and positions from the auth database session into cached lists,
 * then maps those lists onto an SSOMigrationModel. LoadOrgStructure must run first: it queries the
 * database per user and per tree node and fills the four private lists. FillMigrationModel only
 * projects those lists, overwriting the model's attribute, user, role, unit and post collections.
 * Links between records are carried as external id strings, while the Guid parent references stay
 * empty. Calling FillMigrationModel before any load hits null lists.
 */
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Welletec.Plm.AppServer.SSO.Migration
{
    public class SSOMigrationDataProvider : ISSOMigrationDataProvider
    {
        /// <summary>
        /// Users whose _NAME is in this list are skipped by LoadOrgStructure, so they appear
        /// nowhere in the migration.
        /// </summary>
        private static readonly List<string> _notMigratedLoodsmanUserLogins = new()
        {
            "SUPR_OWNER",
            "Администратор системы аутентификации"
        };

        /// <summary>
        /// Applicability value given to each of the three attribute definitions.
        /// </summary>
        private const byte ONLY_USER_ATTR_APP = 8;
        private readonly DbSessionProvider _dbSessionProvider;

        /// <summary>
        /// One entry per migrated user: the user row, auth data, photo as Base64, roles, and
        /// position rows sorted so the highest _MAIN comes first.
        /// </summary>
        private List<(DtoCVI_GetUsers, DtoCOMM_GetUserAuthData, String, List<DtoCVI_GetActorRoles>, List<DataRow>)> _users;
        private List<DtoCVI_GetGroups> _roles;
        private List<DtoWFV_GetRoleTree> _units;
        /// <summary>
        /// One entry per tree node of type 1: the node, its roles and its replacement rows.
        /// </summary>
        private List<(DtoWFV_GetRoleTree, List<DtoCVI_GetActorRoles>, List<DataRow>)> _posts;

        private DbSession Db => _dbSessionProvider.GetAuthDbSession();

        public SSOMigrationDataProvider(DbSessionProvider dbSessionProvider)
        {
            _dbSessionProvider = dbSessionProvider;
        }

        public void LoadOrgStructure()
        {
            // Replacing the lists here means a repeated load drops earlier results instead of
            // appending to them.
            _users = new();
            var users = Db.CVI_GetUsers(result: Result.List<DtoCVI_GetUsers>).Where(x => !_notMigratedLoodsmanUserLogins.Contains(x._NAME));
            foreach (var user in users)
            {
                var userAuthData = Db.COMM_GetUserAuthData(user._NAME, Result.Single<DtoCOMM_GetUserAuthData>);
                // First() throws if the picture table is empty, and the cast below expects the
                // column to hold a byte array whenever it is not DBNull.
                object photoRow = Db.WFV_GetUserPicture(user._IDACTOR, Result.Table).AsEnumerable().First()["_PHOTO"];
                // A missing photo becomes an empty array, which Convert.ToBase64String turns into
                // an empty string.
                if (photoRow is DBNull)
                    photoRow = Array.Empty<byte>();
                var userRoles = Db.CVI_GetActorRoles(user._IDACTOR, 0, Result.List<DtoCVI_GetActorRoles>);
                // Sorting descending by _MAIN puts, for example, a row with 1 ahead of rows with
                // 0, and PostsIds keeps this order.
                var userPosts = Db.CVI_GetUserPositions(user._IDACTOR, Result.Table).AsEnumerable().OrderByDescending(row => Convert.ToByte(row["_MAIN"])).ToList();
                _users.Add((user, userAuthData, Convert.ToBase64String((byte[])photoRow), userRoles, userPosts));
            }

            _roles = Db.CVI_GetGroups(result: Result.List<DtoCVI_GetGroups>);

            _units = new();
            _posts = new();
            // Nodes of type 1 become posts and nodes of type 2 or 3 become units; any other type
            // is dropped.
            var orgUnits = Db.WFV_GetRoleTree(parentId: 2, result: Result.List<DtoWFV_GetRoleTree>);
            foreach (var orgUnit in orgUnits)
            {
                if (orgUnit._TYPE == 1)
                {
                    var postRoles = Db.CVI_GetActorRoles(orgUnit._ID, 1, Result.List<DtoCVI_GetActorRoles>);
                    var postDeputies = Db.WFV_GetReplRoles(orgUnit._ID, Result.Table).AsEnumerable().ToList();
                    _posts.Add((orgUnit, postRoles, postDeputies));
                }

                if (orgUnit._TYPE == 2 || orgUnit._TYPE == 3)
                    _units.Add(orgUnit);
            }
        }

        public void FillMigrationModel(SSOMigrationModel migration)
        {
            // Each user's Attributes below reuse these three names verbatim, one value per
            // definition.
            migration.AttributesInfo = new List<SSOMigrationModel.AttributeInfo>
            {
                new SSOMigrationModel.AttributeInfo
                {
                    Name = "Адрес Skype",
                    Description = "",
                    Applicability = ONLY_USER_ATTR_APP
                },
                new SSOMigrationModel.AttributeInfo
                {
                    Name = "Служба мгновенных сообщений",
                    Description = "",
                    Applicability = ONLY_USER_ATTR_APP
                },
                new SSOMigrationModel.AttributeInfo
                {
                    Name = "Веб-страница",
                    Description = "",
                    Applicability = ONLY_USER_ATTR_APP
                }
            };

            // A null or unparsable _SSO_GUID, such as an empty string, gives Guid.Empty. The full
            // name goes to LastName with first and middle names blank, and null text fields become
            // empty strings. Password is the Base64 of GetUserAuthData's bytes, so a null auth
            // data entry makes that call throw.
            migration.Users = _users.Select(user => new SSOMigrationModel.User
                {
                    Id = Guid.TryParse(user.Item1._SSO_GUID, out Guid ssoGuid) ? ssoGuid : Guid.Empty,
                    ExternalId = user.Item1._ID.ToString(),
                    Login = user.Item1._NAME ?? "",
                    Password = Convert.ToBase64String(GetUserAuthData(user.Item2)),
                    PasswordData = null,
                    FirstName = "",
                    MiddleName = "", 
                    LastName = user.Item1._FULLNAME ?? "",
                    Description = user.Item1._NOTE ?? "",
                    Email = user.Item1._MAIL ?? "",
                    // Предустановленные администраторы системы не мигрируются, поэтому значения IsExternal и IsSystem не пересекаются
                    IsExternal = Convert.ToBoolean(user.Item1._WINUSER),
                    Phone = user.Item1._PHONE ?? "",
                    Photo = user.Item3,
                    Status = user.Item1._STATUS,
                    RolesIds = user.Item4.Select(usrRole => usrRole._ID.ToString()).ToList(),
                    PostsIds = user.Item5.Select(usrPost => Convert.ToInt32(usrPost["_ID_POSITION"]).ToString()).ToList(),
                    Attributes = new()
                    {
                        new()
                        {
                            // Attribute values line up with the definitions above by Name; a null
                            // field gives an empty value.
                            Name = "Адрес Skype",
                            Value = user.Item1._SKYPE ?? ""
                        },
                        new()
                        {
                            Name = "Служба мгновенных сообщений",
                            Value = user.Item1._IM ?? ""
                        },
                        new()
                        {
                            Name = "Веб-страница",
                            Value = user.Item1._WEBPAGE ?? ""
                        }
                    }
                }).ToList();

            // Roles take _SSO_GUID as is, with no parsing, and get no attributes.
            migration.Roles = _roles.Select(role => new SSOMigrationModel.Role
                {
                    Id = role._SSO_GUID,
                    ExternalId = role._ID.ToString(),
                    Name = role._NAME ?? "",
                    Description = role._FULLNAME ?? "",
                    Attributes = new()
                }).ToList();

            // Units leave ParentId as Guid.Empty and link through ExternalParentId, which is empty
            // when _PARENT equals its type's default value.
            migration.Units = _units.Select(unit => new SSOMigrationModel.Unit
                {
                    Id = unit._SSO_GUID,
                    ExternalId = unit._ID.ToString(),
                    ParentId = Guid.Empty,
                    ExternalParentId = unit._PARENT != default ? unit._PARENT.ToString() : "",
                    Name = unit._NAME ?? "",
                    Description = unit._DESCRIPTION ?? "",
                    Code = unit._CODE ?? "",
                    Phone = unit._PHONE ?? "",
                    WebPage = unit._WEBPAGE ?? "",
                    Attributes = new()
                }).ToList();

            // Posts link to units only through ExternalOrgUnitId, which is always the _PARENT
            // text. A null _LEADER counts as not managerial, and deputies come from the _ID column
            // of the replacement rows.
            migration.Posts = _posts.Select(post => new SSOMigrationModel.Post
                {
                    Id = post.Item1._SSO_GUID,
                    ExternalId = post.Item1._ID.ToString(),
                    OrgUnitId = Guid.Empty,
                    ExternalOrgUnitId = post.Item1._PARENT.ToString(),
                    Name = post.Item1._NAME ?? "",
                    Description = post.Item1._DESCRIPTION ?? "",
                    Code = post.Item1._CODE ?? "",
                    IsManagerial = Convert.ToBoolean(post.Item1._LEADER.GetValueOrDefault()),
                    CanHaveDeputies = Convert.ToBoolean(post.Item1._CAN_CREATE_REPL),
                    RolesIds = post.Item2.Select(postRole => postRole._ID.ToString()).ToList(),
                    DeputiesPostsIds = post.Item3.Select(postDeputy => Convert.ToInt32(postDeputy["_ID"]).ToString()).ToList(),
                    Attributes = new()
                }).ToList();
        }

        /// <summary>
        /// Returns the stored auth bytes, unwrapped when they start with a four-byte little-endian
        /// int equal to 3 followed by at least 32 bytes: a 40-byte array led by 3 yields bytes 4 to
        /// 35. Null data gives an empty array, and fewer than four bytes or any other leading value
        /// returns the array unchanged.
        /// </summary>
        private static byte[] GetUserAuthData(DtoCOMM_GetUserAuthData userAuthData)
        {
            if (userAuthData is null)
                throw new ArgumentNullException(nameof(userAuthData));
            if (userAuthData._AUTH_DATA is null)
                return Array.Empty<byte>();
            if (userAuthData._AUTH_DATA.Length < sizeof(int))
                return userAuthData._AUTH_DATA;
            using var ms = new MemoryStream(userAuthData._AUTH_DATA, false);
            using var reader = new BinaryReader(ms);
            var sign = reader.ReadInt32();
            if (sign != 3 || sizeof(byte) * (sizeof(int) + 32) > userAuthData._AUTH_DATA.Length)
                return userAuthData._AUTH_DATA;
            return reader.ReadBytes(32);
        }
    }
}
