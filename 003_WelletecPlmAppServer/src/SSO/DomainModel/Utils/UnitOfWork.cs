/*
 * Answers existence checks for users, roles, units and posts against the database through one
 * shared session. The Session property opens an authorization session from the provider on first
 * use and keeps it, so every later query runs on that same session. Users, Roles, Units and Posts
 * each run a fresh DbLoodsmanSession query on every read and copy the rows into a new list;
 * nothing is cached. Units and Posts come from the same role-tree query and differ only in the
 * Type filter. Each CheckExist method reads one of these lists, searches it for the id, and
 * reports the outcome as a Result rather than throwing.
 */
using Welletec.Plm.AppServer.Contracts;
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
using RoleDao = Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO.RoleDao;
using UnitOrPostDAO = Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO.UnitOrPostDao;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Utils
{
    /// <summary>
    /// Unit of Work
    /// </summary>
    public sealed class UnitOfWork
    {
        #region Поля

        /// <summary>
        /// Stays null when the object is built from an existing session; Session never reaches the
        /// provider in that case because _session is already set.
        /// </summary>
        private readonly DbSessionProvider _dbSessionProvider;
        /// <summary>
        /// Created lazily on first access to Session, then shared by all queries for the lifetime
        /// of this object.
        /// </summary>
        private DbSession _session;

        #endregion

        #region Свойства

        /// <summary>
        /// Built in both constructors; the MethodResult helpers use it to turn a query's reader
        /// into a TableResult.
        /// </summary>
        Welletec.Plm.AppServer.DbAccess.MethodResultSerializer MethodResultSerializer { get; }

        /// <summary>
        /// Serializes with default options; Roles passes this overload as a method group to
        /// CVI_GetGroups.
        /// </summary>
        Welletec.Plm.AppServer.Contracts.TableResult MethodResult(Welletec.Plm.DbAccess.IDbQuery q)
        {
            return q.ExecuteReader<Welletec.Plm.AppServer.Contracts.TableResult>(MethodResultSerializer.SerializeReader);
        }

        /// <summary>
        /// Wraps the builder options in a delegate, so serialization can be configured per query
        /// and run later, when the query executes.
        /// </summary>
        System.Func<Welletec.Plm.DbAccess.IDbQuery, Welletec.Plm.AppServer.Contracts.TableResult> MethodResult(MethodSerializerOptionsBuilderDelegate optionsBuilderDelegate)
            => q => q.ExecuteReader(reader => this.MethodResultSerializer.SerializeReader(reader, optionsBuilderDelegate));

        /// <summary>
        /// Marks a single named column as long before serializing; Units and Posts use it for
        /// "_DESCRIPTION".
        /// </summary>
        System.Func<Welletec.Plm.DbAccess.IDbQuery, Welletec.Plm.AppServer.Contracts.TableResult> MethodResultLongColumns(string column1)
            => this.MethodResult(builder => builder
                .SetLong(column1)
            );

        /// <summary>
        /// The first read asks the provider for an auth session; every later read returns that same
        /// instance.
        /// </summary>
        public DbSession Session
        {
            get
            {
                if (_session == null)
                    _session = _dbSessionProvider.GetAuthDbSession();
                return _session;
            }
        }

        /// <summary>
        /// Every access runs the query again, so reading this property twice costs two database
        /// calls.
        /// </summary>
        public IReadOnlyList<UserDao> Users
        {
            get
            {
                return DbLoodsmanSession
                    .CVI_GetUsers(Session, default, Welletec.Plm.DbAccess.Result.Table)
                    .ReadToEnumerable<UserDao>(true)
                    .ToList();
            }
        }

        public IReadOnlyList<RoleDao> Roles
        {
            get
            {
                return DbLoodsmanSession
                    .CVI_GetGroups(Session, MethodResult)
                    .ReadToEnumerable<RoleDao>()
                    .ToList();
            }
        }

        public IReadOnlyList<UnitOrPostDAO> Units
        {
            get
            {
                // Keeps only rows whose Type is 2 or 3; Posts keeps Type 1 rows from the same tree
                // query.
                return DbLoodsmanSession
                    .WFV_GetRoleTree(Session, 2, MethodResultLongColumns("_DESCRIPTION"))
                    .ReadToEnumerable<UnitOrPostDAO>()
                    .Where(x => x.Type == 2 || x.Type == 3)
                    .ToList();
            }
        }

        public IReadOnlyList<UnitOrPostDAO> Posts
        {
            get
            {
                // Issues its own role-tree query rather than sharing the result with Units.
                return DbLoodsmanSession
                    .WFV_GetRoleTree(Session, 2, MethodResultLongColumns("_DESCRIPTION"))
                    .ReadToEnumerable<UnitOrPostDAO>()
                    .Where(x => x.Type == 1)
                    .ToList();
            }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// MethodResultSerializer must be created here, because the query properties dereference
        /// it.
        /// </summary>
        public UnitOfWork(DbSessionProvider dbSessionProvider)
        {
            _dbSessionProvider = dbSessionProvider ?? throw new ArgumentNullException(nameof(dbSessionProvider));
            MethodResultSerializer = new Welletec.Plm.AppServer.DbAccess.MethodResultSerializer();
        }

        /// <summary>
        /// Uses the given session as is, so the provider is never consulted.
        /// </summary>
        internal UnitOfWork(DbSession session)
        {
            _session = session ?? throw new ArgumentNullException(nameof(session));
            MethodResultSerializer = new Welletec.Plm.AppServer.DbAccess.MethodResultSerializer();
        }

        #endregion

        /// <summary>
        /// Проверяет, есть ли в базе пользователь с указанным id
        /// </summary>
        /// <param name="id">Проверяемый id</param>
        /// <returns>Если есть Ok, иначе Fail></returns>
        public Result CheckExistUserById(int id)
        {
            // Loads the entire user list and scans it linearly, so the cost of this check grows
            // with the number of users.
            UserDao user = Users.FirstOrDefault(x => x.Id == id);
            if (user == null)
                return Result.Failure($"Пользователь с Id = {id} не существует");
            return Result.Success();
        }

        /// <summary>
        /// Проверяет, есть ли в базе роль с указанным id
        /// </summary>
        /// <param name="id">Проверяемый id</param>
        /// <returns>Если есть Ok, иначе Fail></returns>
        public Result CheckExistRoleById(int id)
        {
            RoleDao role = Roles.FirstOrDefault(x => x.Id == id);
            if (role == null)
                return Result.Failure($"Роль с Id = {id} не существует");
            return Result.Success();
        }

        /// <summary>
        /// Проверяет, есть ли в базе подразделение с указанным id
        /// </summary>
        /// <param name="id">Проверяемый id</param>
        /// <returns>Если есть Ok, иначе Fail></returns>
        public Result CheckExistUnitById(int id)
        {
            // Only Type 2 or 3 rows are searched, so a post id returns Failure here.
            UnitOrPostDAO unitOrPost = Units.FirstOrDefault(x => x.Id == id);
            if (unitOrPost == null)
                return Result.Failure($"Подразделение с Id = {id} не существует");
            return Result.Success();
        }

        /// <summary>
        /// Проверяет, есть ли в базе должность с указанным id
        /// </summary>
        /// <param name="id">Проверяемый id</param>
        /// <returns>Если есть Ok, иначе Fail></returns>
        public Result CheckExistPostById(int id)
        {
            // Only Type 1 rows are searched, so a unit id returns Failure here.
            UnitOrPostDAO unitOrPost = Posts.FirstOrDefault(x => x.Id == id);
            if (unitOrPost == null)
                return Result.Failure($"Должность с Id = {id} не существует");
            return Result.Success();
        }
    }
}
