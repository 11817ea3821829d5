/*
 * Checks that users, roles, units and posts with a given id exist by reading the full list of each
 * from the database and searching it. The session is opened lazily through the provider on first
 * use, or is supplied ready-made to the internal constructor. Each list property runs its query
 * anew on every read, so nothing is cached between checks. The check methods return a successful
 * Result when the id is found and a failure carrying a message otherwise, and leave it to callers
 * to act on the result.
 */
using Welletec.Plm.AppServer.DbAccess;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.Roles;
using Welletec.Plm.AppServer.SSO.DomainModel.Units;
using Welletec.Plm.AppServer.SSO.DomainModel.Users;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.DbAccess;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Result = CSharpFunctionalExtensions.Result;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Utils
{
    /// <summary>
    /// Единица работы, проверяющая наличие объектов в БД
    /// </summary>
	public sealed class UnitOfWork
    {
        private readonly DbSessionProvider _dbSessionProvider;
        /// <summary>
        /// Filled on the first access to Session, or up front by the internal constructor.
        /// </summary>
        private DbSession _session;

        private MethodResultSerializer MethodResultSerializer { get; }
        /// <summary>
        /// Reads query results with the serializer's default options.
        /// </summary>
        private Contracts.TableResult MethodResult(IDbQuery q) => q.ExecuteReader(MethodResultSerializer.SerializeReader);
        /// <summary>
        /// Builds a reader callback that applies extra serializer options before reading the
        /// result.
        /// </summary>
        private Func<IDbQuery, Contracts.TableResult> MethodResult(MethodSerializerOptionsBuilderDelegate optionsBuilderDelegate)
            => q => q.ExecuteReader(reader => MethodResultSerializer.SerializeReader(reader, optionsBuilderDelegate));
        /// <summary>
        /// Marks the named column to be read with SetLong; Units and Posts use it for _DESCRIPTION.
        /// </summary>
        private Func<IDbQuery, Contracts.TableResult> MethodResultLongColumns(string column1) 
            => MethodResult(builder => builder.SetLong(column1));

        public DbSession Session
        {
            get
            {
                // The auth session is opened only once, and later reads reuse it.
                if (_session is null)
                {
                    _session = _dbSessionProvider.GetAuthDbSession();
                }

                return _session;
            }
        }

        /// <summary>
        /// Users are read as a DataTable rather than through the serializer callbacks that the
        /// other lists use.
        /// </summary>
        public IReadOnlyList<UserDao> Users => DbLoodsmanSession.CVI_GetUsers<DataTable>(Session, null, Welletec.Plm.DbAccess.Result.Table).ReadToEnumerable<UserDao>().ToList();

        public IReadOnlyList<UserProfileDao> UserProfiles => DbLoodsmanSession.CVI_GetProfiles(Session, MethodResult).ReadToEnumerable<UserProfileDao>().ToList();

        public IReadOnlyList<RoleDao> Roles => DbLoodsmanSession.CVI_GetGroups(Session, MethodResult).ReadToEnumerable<RoleDao>().ToList();

        public IReadOnlyList<UnitOrPostDAO> Units
        {
            get
            {
                // Units and Posts run the same role tree query and differ only in the Type filter:
                // Units keep types 2 and 3, and Posts keep type 1.
                return DbLoodsmanSession.WFV_GetRoleTree(Session, 2, MethodResultLongColumns("_DESCRIPTION"))
                            .ReadToEnumerable<UnitOrPostDAO>()
                            .Where(x => x.Type == 2 || x.Type == 3)
                            .ToList();
            }
        }

        public IReadOnlyList<UnitOrPostDAO> Posts
        {
            get
            {
                return DbLoodsmanSession.WFV_GetRoleTree(Session, 2, MethodResultLongColumns("_DESCRIPTION"))
                            .ReadToEnumerable<UnitOrPostDAO>()
                            .Where(x => x.Type == 1)
                            .ToList();
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public UnitOfWork(DbSessionProvider dbSessionProvider)
        {
            _dbSessionProvider = dbSessionProvider ?? throw new ArgumentNullException(nameof(dbSessionProvider));
            MethodResultSerializer = new MethodResultSerializer();
        }

        /// <summary>
        /// Leaves the provider null; Session never calls it because _session is already set.
        /// </summary>
        internal UnitOfWork(DbSession session)
        {
            _session = session ?? throw new ArgumentNullException(nameof(session));
            MethodResultSerializer = new MethodResultSerializer();
        }

        #region Methods

        /// <summary>
        /// Проверка существования пользователя
        /// </summary>
        public Result CheckExistUserById(int id)
        {
            // Loads every user and searches in memory; the failure message names the missing id.
            UserDao user = Users.FirstOrDefault(x => x.Id == id);

            return user is null 
                ? Result.Failure($"Пользователь с Id = {id} не существует") 
                : Result.Success();
        }

        /// <summary>
        /// Проверка существования роли
        /// </summary>
        public Result CheckExistRoleById(int id)
        {
            RoleDao role = Roles.FirstOrDefault(x => x.Id == id);

            return role is null 
                ? Result.Failure($"Роль с Id = {id} не существует") 
                : Result.Success();
        }

        /// <summary>
        /// Проверка существования подразделения
        /// </summary>
        public Result CheckExistUnitById(int id)
        {
            // Runs the whole role tree query for a single id lookup.
            UnitOrPostDAO unit = Units.FirstOrDefault(x => x.Id == id);

            return unit is null 
                ? Result.Failure($"Подразделение с Id = {id} не существует") 
                : Result.Success();
        }

        /// <summary>
        /// Проверка существования должности
        /// </summary>
        public Result CheckExistPostById(int id)
        {
            // Looks only among type 1 entries, so an id of a unit fails here even though it comes
            // from the same tree.
            UnitOrPostDAO post = Posts.FirstOrDefault(x => x.Id == id);

            return post is null 
                ? Result.Failure($"Должность с Id = {id} не существует") 
                : Result.Success();
        }

        #endregion
    }
}
