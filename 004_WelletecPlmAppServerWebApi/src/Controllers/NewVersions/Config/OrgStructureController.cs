using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Configuration;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.Config
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiController]
    [Asp.Versioning.ApiVersion("2.0")]
    public sealed class OrgStructureController : Controllers.ServiceContracts.ConfigServer.OrgStructureController
    {
        public OrgStructureController(
            IOrgStructureContract orgStructureSystem,
            IDisplayOptionsContract displayOptionsSystem,
            IMainAccessSSO mainAccessSSOSystem,
            IAccessSSOUser accessSSOUserSystem, 
            IAccessSSORole accessSSORoleSystem,
            IAccessSSOPost accessSSOPostSystem,
            IAccessSSOUnit accessSSOUnitSystem)
            : base(
                  orgStructureSystem, 
                  displayOptionsSystem,
                  mainAccessSSOSystem,
                  accessSSOUserSystem,
                  accessSSORoleSystem,
                  accessSSOPostSystem,
                  accessSSOUnitSystem)
        {
        }

        #region Пользователь
        /// <summary>
        /// <para>Получить статус пользователя с Id = <paramref name="id"/>.<br/>
        /// Статусы: Задействован = 0, Заблокирован = 2</para>
        /// </summary>
        /// <param name="id"></param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Пользователь с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(UserStatuses), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("users/{id:int}/status")]
        public ActionResult<UserStatuses> GetUserStatus(int id)
        {
            // Missing users give 404. Users are looked up through the base controller's helper.
            var userDao = GetUserDaoById(id);

            if (userDao is null)
            {
                return NotFound($"Пользователь с Id = {id} не существует");
            }

            // The stored integer status is cast to UserStatuses without range checks. Any stored
            // value outside the enum is passed through as it is.
            return Ok((UserStatuses)userDao.Status);
        }

        /// <summary>
        /// <para>Установить аватар (смайлик)</para>
        /// <para>Допустимый формат аватара = jpeg, jpg</para>
        /// </summary>
        /// <param name="id">ID пользователя</param>
        /// <param name="item">Данные об обновляемом аватаре</param>
        /// <response code="200">Аватар успешно обновлён</response>
        /// <response code="400">Параметр "NewAvatar" в теле запроса не является корректным. Допустимые форматы: jpg, jpeg</response>
        /// <response code="403">К данному пользователю нельзя подключиться</response>
        /// <response code="404">Пользователь с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpPut("users/{id:int}/avatar")]
        public IActionResult SetUserAvatar(int id, [FromForm] SetUserAvatarDto item)
        {
            // The file is read and its format checked before the user is looked up. A bad file
            // gives 400 even for an unknown user id.
            var helper = new FileHelper();
            var bytes = helper.ReadFromFormFile(item.NewAvatar);

            // The content bytes are checked rather than the file name or content type, so a
            // renamed non-JPEG file is rejected.
            if (!helper.IsValidJpegImage(bytes))
            {
                return BadRequest($"Параметр \"{nameof(SetUserAvatarDto.NewAvatar)}\" в теле запроса не является корректным.\r\n\r\nДопустимые форматы: jpg, jpeg.");
            }

            var user = GetUserDaoById(id);

            if (user is null)
            {
                return NotFound($"Пользователь с Id = {id} не существует");
            }

            // This runs only after the user is known to exist, so an unknown id gives 404 instead
            // of a sign-on error. If the user's record is managed by single sign-on
            // synchronisation, the change is refused with 403 and the check's own message.
            var checkSSO = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);

            if (checkSSO.IsFailure)
            {
                return StatusCode(403, checkSSO.Error);
            }

            _orgStructureSystem.SetUserAvatar(id, bytes);
            return Ok();
        }

        /// <summary>
        /// <para>Выгрузить аватар пользователя.</para>
        /// <para>Возвращается файл формата .jpeg</para>
        /// </summary>
        /// <param name="id">ID пользователя</param>
        /// <response code="200">Аватар успешно выгружен</response>
        /// <response code="404">Пользователь с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(FileContentResult), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("users/{id:int}/avatar")]
        public IActionResult GetUserAvatar(int id)
        {
            var user = GetUserDaoById(id);

            if (user is null)
            {
                return NotFound($"Пользователь с Id = {id} не существует");
            }

            // Assumes the avatar query returns at least one row for an existing user. First throws
            // if it returns none. The file is always named .jpeg, whatever bytes are stored.
            var dao = (_orgStructureSystem.GetUserAvatar(id) as TableResult)
                                         .ReadToEnumerable<UserAvatarDao>()
                                         .First();

            return File(dao.Avatar, "application/octet-stream", $"{user.Login}-Avatar.jpeg");
        }

        /// <summary>
        /// <para>Установить факсимиле</para>
        /// <para>Допустимые форматы факсимиле = jpeg, jpg, bmp, png</para>
        /// </summary>
        /// <param name="id">ID пользователя</param>
        /// <param name="item">Данные об обновляемом факсимиле</param>
        /// <response code="200">Факсимиле успешно обновлёно</response>
        /// <response code="400">Параметр "NewFacsimile" в теле запроса не является корректным. Допустимые форматы: jpg, jpeg, bmp, png</response>
        /// <response code="403">К данному пользователю нельзя подключиться</response>
        /// <response code="404">Пользователь с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpPut("users/{id:int}/facsimile")]
        public IActionResult SetUserFacsimile(int id, [FromForm] SetUserFacsimileDto item)
        {
            var helper = new FileHelper();
            var bytes = helper.ReadFromFormFile(item.NewFacsimile);

            // A facsimile may be JPEG, BMP or PNG, while an avatar allows JPEG only.
            if (!helper.IsValidJpegImage(bytes) && !helper.IsValidBmpImage(bytes) && !helper.IsValidPngImage(bytes))
            {
                return BadRequest($"Параметр \"{nameof(SetUserFacsimileDto.NewFacsimile)}\" в теле запроса не является корректным.\r\n\r\nДопустимые форматы: jpg, jpeg, bmp, png.");
            }

            var user = GetUserDaoById(id);

            if (user is null)
            {
                return NotFound($"Пользователь с Id = {id} не существует");
            }

            var checkSSO = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);

            if (checkSSO.IsFailure)
            {
                return StatusCode(403, checkSSO.Error);
            }

            _orgStructureSystem.SetUserFacsimile(id, bytes);
            return Ok();
        }

        /// <summary>
        /// <para>Выгрузить факсимиле пользователя.</para>
        /// <para>Возвращается файл формата .jpeg</para>
        /// </summary>
        /// <param name="id">ID пользователя</param>
        /// <response code="200">Факесимиле успешно выгружено</response>
        /// <response code="404">Пользователь с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(FileContentResult), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("users/{id:int}/facsimile")]
        public IActionResult GetUserFacsimile(int id)
        {
            var user = GetUserDaoById(id);

            if (user is null)
            {
                return NotFound($"Пользователь с Id = {id} не существует");
            }

            // Like the avatar read, this throws if no row is returned. The download is always
            // named .jpeg, even when a BMP or PNG was uploaded.
            var dao = _orgStructureSystem.GetUserFacsimile(id)
                                         .ReadToEnumerable<UserFacsimileDao>()
                                         .First();

            return File(dao.Facsimile, "application/octet-stream", $"{user.Login}-Facsimile.jpeg");
        }

        /// <summary>
        /// Назначить должность пользователю
        /// </summary>
        /// <param name="userId">Id пользователя</param>
        /// <param name="postId">Id должности</param>
        /// <response code="200">Должность успешно назначена пользователю</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанным пользователем, либо с указанной должностью</response>
        /// <response code="404">Пользователя или должности с таким Id не существует</response>
        /// <response code="409">Данная должность уже назначена пользователю</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("users/{userId:int}/posts/{postId:int}/assign")]
        public IActionResult AssignPostToUser(int userId, int postId)
        {
            // The checks run in a fixed order: user exists, user not locked by sign-on, post
            // exists, post not locked, then the membership check. The first failure decides the
            // status code.
            var user = GetUserDaoById(userId);

            if (user is null)
            {
                return NotFound($"Пользователь с Id = {userId} не существует");
            }

            var checkSSOUser = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);

            if (checkSSOUser.IsFailure)
            {
                return StatusCode(403, checkSSOUser.Error);
            }

            var post = GetPostDaoById(postId);

            if (post is null)
            {
                return NotFound($"Должность с Id = {postId} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            // Assigning twice gives 409 instead of a second membership row.
            var currentPostsId = GetPostDaosFromUserById(userId).Select(x => x.Id).ToList();

            if (currentPostsId.Contains(postId))
            {
                return Conflict($"Должность с Id = {postId} уже назначена пользователю с Id = {userId}");
            }

            _orgStructureSystem.AddPostMember(userId, postId);
            return Ok();
        }

        /// <summary>
        /// Отменить назначенную должность у пользователя
        /// </summary>
        /// <param name="userId">Id пользователя</param>
        /// <param name="postId">Id должности</param>
        /// <response code="200">Должность успешно отменена у пользователя</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанным пользователем, либо с указанной должностью</response>
        /// <response code="404">Пользователя или должности с таким Id не существует, либо данная должность не назначена пользователю</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpDelete("users/{userId:int}/posts/{postId:int}/cancel")]
        public IActionResult CancelPostFromUser(int userId, int postId)
        {
            var user = GetUserDaoById(userId);

            if (user is null)
            {
                return NotFound($"Пользователь с Id = {userId} не существует");
            }

            var checkSSOUser = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);

            if (checkSSOUser.IsFailure)
            {
                return StatusCode(403, checkSSOUser.Error);
            }

            var post = GetPostDaoById(postId);

            if (post is null)
            {
                return NotFound($"Должность с Id = {postId} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            // Removing a post the user does not hold gives 404 rather than a silent no-op.
            var currentPostsId = GetPostDaosFromUserById(userId).Select(x => x.Id).ToList();

            if (!currentPostsId.Contains(postId))
            {
                return NotFound($"Должность с Id = {postId} не назначена пользователю с Id = {userId}");
            }

            _orgStructureSystem.DropPostMember(userId, postId);
            return Ok();
        }

        /// <summary>
        /// Сделать указанную должность основной у пользователя
        /// </summary>
        /// <param name="userId">Id пользователя</param>
        /// <param name="postId">Id должности</param>
        /// <response code="200">Операция выполнена успешно</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанным пользователем, либо с указанной должностью</response>
        /// <response code="404">Пользователя, должности, либо связи этих двух объектов с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpPut("users/{userId:int}/posts/{postId:int}/set-main")]
        public IActionResult SetMainPostToUser(int userId, int postId)
        {
            var user = GetUserDaoById(userId);

            if (user is null)
            {
                return NotFound($"Пользователь с Id = {userId} не существует");
            }

            var checkSSOUser = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);

            if (checkSSOUser.IsFailure)
            {
                return StatusCode(403, checkSSOUser.Error);
            }

            var post = GetPostDaoById(postId);

            if (post is null)
            {
                return NotFound($"Должность с Id = {postId} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            // Only a post the user already holds can become the main one.
            var currentPostsId = GetPostDaosFromUserById(userId).Select(x => x.Id).ToList();

            if (!currentPostsId.Contains(postId))
            {
                return NotFound($"Должность с Id = {postId} не назначена пользователю с Id = {userId}");
            }

            _orgStructureSystem.SetUserMainPosition(userId, postId);
            return Ok();
        }

        /// <summary>
        /// Получить должности, которые назначены указанному пользователю
        /// </summary>
        /// <param name="id">Id пользователя</param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Пользователь с указанным Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(IEnumerable<PostFromUserDto>), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("users/{id:int}/posts")]
        public ActionResult<IEnumerable<PostFromUserDto>> GetUserPosts(int id)
        {
            if (GetUserDaoById(id) is null)
            {
                return NotFound($"Пользователь с Id = {id} не существует");
            }

            var posts = GetPostDaosFromUserById(id).Select(MapPostDaoFromUserToDto);
            return Ok(posts);
        }

        /// <summary>
        /// Lists the posts currently held by the user. Assign, cancel and set-main use it to check
        /// membership before changing anything.
        /// </summary>
        private List<PostDaoFromUser> GetPostDaosFromUserById(int id)
        {
            return _orgStructureSystem.GetUserPositions(id).ReadToEnumerable<PostDaoFromUser>().ToList();
        }

        /// <summary>
        /// IsMain and IsDeputyPost come as integers, where 1 means true and any other value means
        /// false.
        /// </summary>
        private static PostFromUserDto MapPostDaoFromUserToDto(PostDaoFromUser dao)
        {
            return new PostFromUserDto()
            {
                Id = dao.Id,
                IsMain = dao.IsMain == 1,
                IsDeputyPost = dao.IsDeputyPost == 1
            };
        }

        /// <summary>
        /// Получить пользователей, которые назначены указанной роли
        /// </summary>
        /// <param name="id">Id роли</param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Роль с указанным Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(IEnumerable<UserFromRoleDto>), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("roles/{id:int}/users")]
        public ActionResult<IEnumerable<UserFromRoleDto>> GetRoleUsers(int id)
        {
            if (GetRoleDaoById(id) is null)
            {
                return NotFound($"Роль с Id = {id} не существует");
            }
            
            // The role member list mixes users (Type 0) and posts (Type 1). Only the users are
            // returned here. The query runs lazily when the result is serialised.
            var users = _orgStructureSystem.GetGroupUsers(id)
                                           .ReadToEnumerable<GetGroupUsersDao>()
                                           .Where(x => x.Type == 0) //Выбираем только пользователей
                                           .Select(MapUserFromRoleDaoToDto);

            return Ok(users);
        }

        #endregion

        #region Должность

        /// <summary>
        /// Получить должности, которые назначены указанной роли
        /// </summary>
        /// <param name="id">Id роли</param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Роль с указанным Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(IEnumerable<PostFromRoleDto>), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("roles/{id:int}/posts")]
        public ActionResult<IEnumerable<PostFromRoleDto>> GetRolePosts(int id)
        {
            if (GetRoleDaoById(id) is null)
            {
                return NotFound($"Роль с Id = {id} не существует");
            }
            
            // Same member list as GetRoleUsers, but only post rows are kept.
            var users = _orgStructureSystem.GetGroupUsers(id)
                                           .ReadToEnumerable<GetGroupUsersDao>()
                                           .Where(x => x.Type == 1) //Выбираем только должности
                                           .Select(MapPostFromRoleDaoToDto);

            return Ok(users);
        }

        /// <summary>
        /// Accepts only Type 0 (user) rows from the role member list. GetRoleUsers filters on Type
        /// 0 before mapping, so this throw is reached only if that filter and this mapping fall out
        /// of step.
        /// </summary>
        private static UserFromRoleDto MapUserFromRoleDaoToDto(GetGroupUsersDao dao)
        {
            if (dao.Type != 0)
            {
                throw new InvalidOperationException("Ошибка маппинга: Нельзя преобразовать данные должности в UserFromRoleDto");
            }

            return new UserFromRoleDto()
            {
                Id = dao.Id,
                Login = dao.Name,
                FullName = dao.Description
            };
        }

        /// <summary>
        /// Accepts only Type 1 (post) rows, matching the filter in GetRolePosts.
        /// </summary>
        private static PostFromRoleDto MapPostFromRoleDaoToDto(GetGroupUsersDao dao)
        {
            if (dao.Type != 1)
            {
                throw new InvalidOperationException("Ошибка маппинга: Нельзя преобразовать данные пользователя в PostFromRoleDto");
            }

            return new PostFromRoleDto()
            {
                Id = dao.Id,
                Name = dao.Name,
                Description = dao.Description
            };
        }
        #endregion
        #region Подразделение

        /// <summary>
        /// Зарегистрировать подразделение
        /// </summary>
        /// <param name="item">Данные для создания подразделения</param>
        /// <response code="200">Подразделение успешно создано</response>
        /// <response code="403">В данной базе нельзя вносить изменения с данными подразделениями или из сервера приложений нельзя подключиться к головному серверу</response>
        /// <response code="404">Подразделения с таким родительским Id не существует</response>
        /// <response code="409">Подразделение с таким именем в название, либо с таким именем и таким родительским Id уже существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("units/register")]
        public ActionResult<int> RegisterUnit(RegisterUnitDto item)
        {
            // Creating a unit first needs the database and the application server to allow changes
            // outside sign-on synchronisation. Both checks run before any input is looked at, so
            // they can return 403 even for a request that would otherwise give 404.
            var checkDB = _mainAccessSSOSystem.CheckDoNotSyncSSOByDatabase();

            if (checkDB.IsFailure)
            {
                return StatusCode(403, checkDB.Error);
            }

            var checkAS = _mainAccessSSOSystem.CheckDoNotSyncSSOByAppServer();

            if (checkAS.IsFailure)
            {
                return StatusCode(403, checkAS.Error);
            }

            // A null parent creates a head unit. A given parent must exist and accept children not
            // managed by sign-on.
            if (item.ParentUnitId is not null)
            {
                if (GetUnitDaoById(item.ParentUnitId.Value) is null)
                {
                    return NotFound($"Родительское подразделение с Id = {item.ParentUnitId.Value} не существует");
                }

                var checkParentUnit = _accessSSOUnitSystem.CheckDoNotSyncSSOByParentUnit(item.ParentUnitId.Value);

                if (checkParentUnit.IsFailure)
                {
                    return StatusCode(403, checkParentUnit.Error);
                }
            }

            // Unit names must be unique among siblings, and among head units when there is no
            // parent.
            if (GetUnitDaoByNameAndParentUnitId(item.Name, item.ParentUnitId) is not null)
            {
                var message = item.ParentUnitId is not null
                            ? $"Подразделение с {nameof(item.Name)} = {item.Name} уже существует в подразделении с Id = {item.ParentUnitId}"
                            : $"Головное подразделение с {nameof(item.Name)} = {item.Name} уже существует";

                return Conflict(message);
            }

            // Starts as null so that InsUpdDepartment inserts a new unit. The new id is written
            // back through ref and returned.
            object? resultId = null;

            _orgStructureSystem.InsUpdDepartment(item.Name,
                                                 item.ParentUnitId,
                                                 item.Description,
                                                 item.Code,
                                                 item.Phone,
                                                 item.WebPage,
                                                 ref resultId);
            return Ok(resultId);
        }

        /// <summary>
        /// Удалить подразделение
        /// </summary>
        /// <param name="id">Id подразделения</param>
        /// <response code="200">Подразделение успешно удалено. Удаление осуществляется только для подразделений, у которых нет дочерних объектов (подразделений и должностей)</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанным подразделением</response>
        /// <response code="404">Подразделения с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpDelete("units/{id:int}/abolition")]
        public IActionResult AbolitionUnit(int id)
        {
            // Deletion is refused only if the unit is missing or locked by sign-on. Whether the
            // unit has children is left to DelDepartment.
            if (GetUnitDaoById(id) is null)
            {
                return NotFound($"Подразделение с Id = {id} не существует");
            }

            var checkSSOUnit = _accessSSOUnitSystem.CheckDoNotSyncSSOByUnit(id);

            if (checkSSOUnit.IsFailure)
            {
                return StatusCode(403, checkSSOUnit.Error);
            }

            _orgStructureSystem.DelDepartment(id);
            return Ok();
        }

        /// <summary>
        /// Обновить данные подразделения
        /// </summary>
        /// <param name="id">Id обновляемого подразделения</param>
        /// <param name="item">Обновлённые данные подразделения</param>
        /// <response code="200">Данные подразделения были успешно обновлены</response>
        /// <response code="403">В данной базе нельзя вносить изменения с обновляемым подразделением</response>
        /// <response code="404">Подразделения или родительского подразделения с таким Id не существует</response>
        /// <response code="409">Подразделение с таким именем в название, либо с таким именем и таким родительским Id уже существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPut("units/{id:int}/update-data")]
        public IActionResult UpdateUnitData(int id, UpdateUnitDataDto item)
        {
            if (GetUnitDaoById(id) is null)
            {
                return NotFound($"Подразделение с Id = {id} не существует");
            }

            var checkSSOUnit = _accessSSOUnitSystem.CheckDoNotSyncSSOByUnit(id);

            if (checkSSOUnit.IsFailure)
            {
                return StatusCode(403, checkSSOUnit.Error);
            }

            // A null new parent turns the unit into a head unit. The duplicate check below then
            // compares against head units.
            if (item.NewParentUnitId is not null)
            {
                if (GetUnitDaoById(item.NewParentUnitId.Value) is null)
                {
                    return NotFound($"Родительское подразделение с Id = {item.NewParentUnitId.Value} не существует");
                }

                var checkNewParentUnit = _accessSSOUnitSystem.CheckDoNotSyncSSOByParentUnit(item.NewParentUnitId.Value);

                if (checkNewParentUnit.IsFailure)
                {
                    return StatusCode(403, checkNewParentUnit.Error);
                }
            }

            var daoByNameAndParentId = GetUnitDaoByNameAndParentUnitId(item.NewName, item.NewParentUnitId);

            // A name match with this same unit is allowed, so saving a unit without renaming it
            // does not give 409.
            if (daoByNameAndParentId is not null && daoByNameAndParentId.Id != id)
            {
                var message = item.NewParentUnitId is not null
                            ? $"Подразделение с {nameof(item.NewName)} = {item.NewName} уже существует в подразделении с Id = {item.NewParentUnitId.Value}"
                            : $"Головное подразделение с {nameof(item.NewName)} = {item.NewName} уже существует";

                return Conflict(message);
            }

            // Passing the existing id through ref makes InsUpdDepartment update this unit instead
            // of inserting a new one.
            object resultId = id;

            _orgStructureSystem.InsUpdDepartment(item.NewName,
                                                 item.NewParentUnitId,
                                                 item.Description,
                                                 item.Code,
                                                 item.Phone,
                                                 item.WebPage,
                                                 ref resultId);
            return Ok();
        }

        /// <summary>
        /// <para>Получить все подразделения из системы</para>
        /// <para>Подразделения, в которых СУБД сервера не совпадает с СУБД сервера приложений, не выгружаются</para>
        /// </summary>
        /// <response code="200">Успешный запрос</response>
        [TestCoverage]
        [ProducesResponseType(typeof(IEnumerable<UnitDto>), 200)]
        [HttpGet("units")]
        public ActionResult<IEnumerable<UnitDto>> GetUnits()
        {
            var units = GetAllUnitDaos().Select(MapUnitDaoToDto);
            return Ok(units);
        }

        /// <summary>
        /// <para>Получить подразделение с Id = <paramref name="id"/></para>
        /// <para>Подразделения, в которых СУБД сервера не совпадает с СУБД сервера приложений, не выгружаются</para>
        /// </summary>
        /// <param name="id"></param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Подразделение с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(UnitDto), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("units/{id:int}")]
        public ActionResult<UnitDto> GetUnit(int id)
        {
            var dao = GetUnitDaoById(id);

            if (dao is null)
            {
                return NotFound($"Подразделение с Id = {id} не существует");
            }

            return Ok(MapUnitDaoToDto(dao));
        }

        /// <summary>
        /// Builds a UnitDto from a tree row. Type 0 (user) and Type 1 (post) rows are rejected so
        /// that a wrong filter fails loudly instead of giving a unit with post fields. Type 3 marks
        /// a head unit, and ParentUnitId is filled only for Type 2. For example, a head unit with
        /// DepartmentParentId 0 is returned with ParentUnitId null, not 0.
        /// </summary>
        private static UnitDto MapUnitDaoToDto(UnitOrPostDao dao)
        {
            if (dao.Type == 0)
            {
                throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные пользователя в UnitDto");
            }

            if (dao.Type == 1)
            {
                throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные должности в UnitDto");
            }            

            return new UnitDto()
            {
                Id = dao.Id,
                Name = dao.Name,
                IsHeaderUnit = dao.Type == 3,
                ParentUnitId = dao.Type == 2 ? dao.DepartmentParentId : null,
                Phone = dao.Phone,
                WebPage = dao.WebPage,
                Code = dao.Code,
                Description = dao.Description,
                SSOGuid = dao.SSOGuid
            };
        }

        /// <summary>
        /// Reads the department tree with argument 2 and keeps rows of Type 2 (unit) and 3 (head
        /// unit) only. Every unit lookup in this controller goes through this list, so a unit
        /// missing from it is reported as not existing.
        /// </summary>
        private List<UnitOrPostDao> GetAllUnitDaos()
        {
            return _orgStructureSystem.GetDepartmentTree(2)
                                       .ReadToEnumerable<UnitOrPostDao>()
                                       .Where(x => x.Type is 2 or 3) //Выбираем только подразделения и руководящие подразделения
                                       .ToList();
        }

        private UnitOrPostDao? GetUnitDaoById(int id)
        {
            // The whole tree is reloaded on every call. A request that checks both a unit and its
            // parent reads it twice.
            var daos = GetAllUnitDaos();
            return daos.FirstOrDefault(x => x.Id == id);
        }

        private UnitOrPostDao? GetUnitDaoByNameAndParentUnitId(string name, int? parentUnitId)
        {
            // Matches the unit whose name and parent equal the given pair. A null parent stands
            // for a head unit and is compared as parent id 0, so for name "Sales" with parent null
            // only a head unit called "Sales" whose DepartmentParentId is 0 counts as a duplicate.
            var daos = GetAllUnitDaos();
            // Null becomes 0 because head units come back with DepartmentParentId 0. Without this,
            // comparing an int to null never matches, and duplicate head units would get through.
            parentUnitId ??= 0;
            return daos.FirstOrDefault(x => x.Name == name && x.DepartmentParentId == parentUnitId);
        }

        #endregion
        #region Должность

        /// <summary>
        /// Зарегистрировать должность
        /// </summary>
        /// <param name="item">Данные для создания должности</param>
        /// <response code="200">Должность успешно создана</response>
        /// <response code="400">Руководящая должность всегда должна иметь возможность назначать должности-заместители</response>
        /// <response code="403">В данной базе нельзя вносить изменения с подразделением, в котором должна располагаться должность, или из сервера приложений нельзя подключиться к головному серверу</response>
        /// <response code="404">Подразделения, в котором должна быть размещена должность, не существует</response>
        /// <response code="409">Должность с таким именем и таким родительским Id уже существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("posts/register")]
        public ActionResult<int> RegisterPost(RegisterPostDto item)
        {
            // This rule is checked before any lookup, so an invalid flag pair gives 400 even when
            // the unit or post does not exist.
            if (item.IsManager && !item.CanHaveDeputies)
            {
                return BadRequest("Руководящая должность всегда должна иметь возможность назначать должности-заместители");
            }

            var checkDB = _mainAccessSSOSystem.CheckDoNotSyncSSOByDatabase();

            if (checkDB.IsFailure)
            {
                return StatusCode(403, checkDB.Error);
            }

            var checkAS = _mainAccessSSOSystem.CheckDoNotSyncSSOByAppServer();

            if (checkAS.IsFailure)
            {
                return StatusCode(403, checkAS.Error);
            }

            if (GetUnitDaoById(item.UnitId) is null)
            {
                return NotFound($"Подразделение с Id = {item.UnitId} не существует");
            }

            // The target unit must accept new children outside sign-on synchronisation, so this is
            // the parent-unit check and not the unit's own lock.
            var checkSSOUnit = _accessSSOUnitSystem.CheckDoNotSyncSSOByParentUnit(item.UnitId);

            if (checkSSOUnit.IsFailure)
            {
                return StatusCode(403, checkSSOUnit.Error);
            }

            if (GetPostDaoByNameAndParentUnitId(item.Name, item.UnitId) is not null)
            {
                return Conflict($"Должность с {nameof(item.Name)} = {item.Name} уже существует в подразделении с Id = {item.UnitId}");
            }

            // Null means insert. The new post id comes back through ref.
            object? resultId = null;

            _orgStructureSystem.InsUpdPosition2(item.Name,
                                                item.Description,
                                                item.UnitId,
                                                item.Code,
                                                item.IsManager ? 1 : 0,
                                                item.CanHaveDeputies,
                                                ref resultId);
            return Ok(resultId);
        }

        /// <summary>
        /// Удалить должность
        /// </summary>
        /// <param name="id">Id должности</param>
        /// <response code="200">Должность успешно удалена</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанной должностью</response>
        /// <response code="404">Должности с таким Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpDelete("posts/{id:int}/abolition")]
        public IActionResult AbolitionPost(int id)
        {
            if (GetPostDaoById(id) is null)
            {
                return NotFound($"Должность с Id = {id} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(id);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            // The post is deleted through DelRole with the post id.
            _orgStructureSystem.DelRole(id);
            return Ok();
        }

        /// <summary>
        /// Обновить данные должности
        /// </summary>
        /// <param name="id">Id обновляемой должности</param>
        /// <param name="item">Обновлённые данные должности</param>
        /// <response code="200">Данные должности были успешно обновлены</response>
        /// <response code="400">Руководящая должность всегда должна иметь возможность назначать должности-заместители</response>
        /// <response code="403">В данной базе нельзя вносить изменения с обновляемой должностью или с подразделением, в котором должна размещаться должность</response>
        /// <response code="404">Должности или подразделения с таким Id не существует</response>
        /// <response code="409">Должность с таким именем и таким родительским Id уже существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPut("posts/{id:int}/update-data")]
        public IActionResult UpdatePostData(int id, UpdatePostDataDto item)
        {            
            if (item.IsManager && !item.CanHaveDeputies)
            {
                return BadRequest("Руководящая должность всегда должна иметь возможность назначать должности-заместители");
            }

            if (GetPostDaoById(id) is null)
            {
                return NotFound($"Должность с Id = {id} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(id);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            if (GetUnitDaoById(item.NewUnitId) is null)
            {
                return NotFound($"Подразделение с Id = {item.NewUnitId} не существует");
            }

            var checkSSOUnit = _accessSSOUnitSystem.CheckDoNotSyncSSOByParentUnit(item.NewUnitId);

            if (checkSSOUnit.IsFailure)
            {
                return StatusCode(403, checkSSOUnit.Error);
            }

            var daoByNameAndUnitId = GetPostDaoByNameAndParentUnitId(item.NewName, item.NewUnitId);

            // A name match with the post being updated is allowed, so an unchanged name or unit
            // does not give 409.
            if (daoByNameAndUnitId is not null && daoByNameAndUnitId.Id != id)
            {
                return Conflict($"Должность с {nameof(item.NewName)} = {item.NewName} уже существует в подразделении с Id = {item.NewUnitId}");
            }

            // Passing the existing id makes InsUpdPosition2 update this post.
            object resultId = id;

            _orgStructureSystem.InsUpdPosition2(item.NewName,
                                                item.Description,
                                                item.NewUnitId,
                                                item.Code,
                                                item.IsManager ? 1 : 0,
                                                item.CanHaveDeputies,
                                                ref resultId);
            return Ok();
        }

        /// <summary>
        /// <para>Получить все должности пользователей</para>
        /// <para>Должности, в которых СУБД сервера не совпадает с СУБД сервера приложений, не выгружаются</para>
        /// </summary>
        /// <response code="200">Успешный запрос</response>
        [TestCoverage]
        [ProducesResponseType(typeof(IEnumerable<PostDto>), 200)]
        [HttpGet("posts")]
        public ActionResult<IEnumerable<PostDto>> GetPosts()
        {
            var posts = GetAllPostDaos().Select(MapPostDaoToDto);
            return Ok(posts);
        }

        /// <summary>
        /// <para>Получить должность с Id = <paramref name="id"/></para>
        /// <para>Должности, в которых СУБД сервера не совпадает с СУБД сервера приложений, не выгружаются</para>
        /// </summary>
        /// <param name="id"></param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Должность с указанным Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(PostDto), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("posts/{id:int}")]
        public ActionResult<PostDto> GetPost(int id)
        {
            var dao = GetPostDaoById(id);

            if (dao is null)
            {
                return NotFound($"Должность с Id = {id} не существует");
            }

            return Ok(MapPostDaoToDto(dao));
        }

        /// <summary>
        /// Назначить роль за должностью
        /// </summary>
        /// <param name="postId">Id должности</param>
        /// <param name="roleId">Id роли</param>
        /// <response code="200">Роль успешно назначена должности</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанной должностью, либо с указанной ролью</response>
        /// <response code="404">Должности или роли с таким Id не существует</response>
        /// <response code="409">Данная роль уже назначена должности</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("posts/{postId:int}/roles/{roleId:int}/assign")]
        public IActionResult AssignRoleToPost(int postId, int roleId)
        {
            var post = GetPostDaoById(postId);

            if (post is null)
            {
                return NotFound($"Должность с Id = {postId} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            var role = GetRoleDaoById(roleId);

            if (role is null)
            {
                return NotFound($"Роль с Id = {roleId} не существует");
            }

            var checkSSORole = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(roleId);

            if (checkSSORole.IsFailure)
            {
                return StatusCode(403, checkSSORole.Error);
            }

            // Roles are compared by id, but AddRoleToPost and DelPostRole take the role name, so
            // the role row looked up above is required.
            var currentRolesId = GetRoleDaosFromPostById(postId).Select(x => x.Id).ToList();

            if (currentRolesId.Contains(roleId))
            {
                return Conflict($"Роль с Id = {roleId} уже назначена должности с Id = {postId}");
            }

            // Links the role by name, not by id.
            _orgStructureSystem.AddRoleToPost(postId, role.Name);
            return Ok();
        }

        /// <summary>
        /// Отменить назначенную роль у должности
        /// </summary>
        /// <param name="postId">Id должности</param>
        /// <param name="roleId">Id роли</param>
        /// <response code="200">Роль успешно отменена у должности</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанной должностью, либо с указанной ролью</response>
        /// <response code="404">Должности или роли с таким Id не существует, либо указанная роль не назначена должности</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpDelete("posts/{postId:int}/roles/{roleId:int}/cancel")]
        public IActionResult CancelRoleFromPost(int postId, int roleId)
        {
            var post = GetPostDaoById(postId);

            if (post is null)
            {
                return NotFound($"Должность с Id = {postId} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            var role = GetRoleDaoById(roleId);

            if (role is null)
            {
                return NotFound($"Роль с Id = {roleId} не существует");
            }

            var checkSSORole = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(roleId);

            if (checkSSORole.IsFailure)
            {
                return StatusCode(403, checkSSORole.Error);
            }

            var currentRolesId = GetRoleDaosFromPostById(postId).Select(x => x.Id).ToList();

            if (!currentRolesId.Contains(roleId))
            {
                return NotFound($"Роль с Id = {roleId} не назначена должности с Id = {postId}");
            }

            // Unlinks the role by name, as the assignment did.
            _orgStructureSystem.DelPostRole(postId, role.Name);
            return Ok();
        }

        /// <summary>
        /// Получить роли, которые назначены указанной должности
        /// </summary>
        /// <param name="id">Id должности</param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Должность с указанным Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(IEnumerable<RoleFromPostDto>), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("posts/{id:int}/roles")]
        public ActionResult<IEnumerable<RoleFromPostDto>> GetPostRoles(int id)
        {
            if (GetPostDaoById(id) is null)
            {
                return NotFound($"Должность с Id = {id} не существует");
            }

            var roles = GetRoleDaosFromPostById(id).Select(MapRoleDaoFromPostToDto);

            return Ok(roles);
        }

        /// <summary>
        /// Builds a PostDto from a tree row. Rows of Type 0 and Types 2 or 3 are rejected. The post
        /// flags come as integers, where 1 means true and any other value means false.
        /// </summary>
        private PostDto MapPostDaoToDto(UnitOrPostDao dao)
        {
            if (dao.Type == 0)
            {
                throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные пользователя в PostDto");
            }

            if (dao.Type is 2 or 3)
            {
                throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные подразделения в PostDto");
            }            

            return new PostDto()
            {
                Id = dao.Id,
                Name = dao.Name,
                UnitId = dao.DepartmentParentId,
                Code = dao.Code,
                Description = dao.Description,
                IsManager = dao.PostIsManager == 1,
                FullPathToPost = dao.FullPathToPost,
                CanHaveDeputies = dao.PostCanHaveDeputies == 1,
                SSOGuid = dao.SSOGuid
            };
        }

        /// <summary>
        /// Reads the department tree with argument 5 and keeps rows of Type 1 (post) only. Every
        /// post lookup goes through this list, including existence checks before assigning,
        /// cancelling or deleting.
        /// </summary>
        private List<UnitOrPostDao> GetAllPostDaos()
        {
            return _orgStructureSystem.GetDepartmentTree(5)
                                       .ReadToEnumerable<UnitOrPostDao>()
                                       .Where(x => x.Type == 1) //Выбираем только должности
                                       .ToList();
        }

        private UnitOrPostDao? GetPostDaoById(int id)
        {
            var daos = GetAllPostDaos();
            return daos.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Matches a post by name and unit id. Unlike units, the parent is never null here, so no 0
        /// substitution is needed.
        /// </summary>
        private UnitOrPostDao? GetPostDaoByNameAndParentUnitId(string name, int parentUnitId)
        {
            var daos = GetAllPostDaos();
            return daos.FirstOrDefault(x => x.Name == name && x.DepartmentParentId == parentUnitId);
        }

        /// <summary>
        /// Lists the roles held by a post. The second argument, 1, selects post-held roles from
        /// GetUserGroups.
        /// </summary>
        private List<RoleDaoFromPost> GetRoleDaosFromPostById(int id)
        {
            return _orgStructureSystem.GetUserGroups(id, 1).ReadToEnumerable<RoleDaoFromPost>().ToList();
        }

        /// <summary>
        /// IsDeputyRole comes as an integer, where 1 means true. IsAdmin and IsSystem are copied as
        /// they are.
        /// </summary>
        private static RoleFromPostDto MapRoleDaoFromPostToDto(RoleDaoFromPost dao)
        {
            return new RoleFromPostDto()
            {
                Id = dao.Id,
                Name = dao.Name,
                IsAdmin = dao.IsAdmin,
                IsSystem = dao.IsSystem,
                IsDeputyRole = dao.IsDeputyRole == 1
            };
        }


        /// <summary>
        /// Назначить указанную должность-замещение за текущей должностью
        /// </summary>
        /// <param name="postId">Id назначаемой должности</param>
        /// <param name="deputyPostId">Id должности-замещения</param>
        /// <response code="200">Должность-замещение успешно назначена заменяемой должности</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанной должностью, либо с должностью-замещением</response>
        /// <response code="404">Должности (с таким Id) не существует</response>
        /// <response code="409">Данная должность-замещение уже назначена должности</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("posts/{postId:int}/deputy-posts/{deputyPostId:int}/assign")]
        public IActionResult AssignDeputyPostToPost(int postId, int deputyPostId)
        {
            var post = GetPostDaoById(postId);

            if (post is null)
            {
                return NotFound($"Должность с Id = {postId} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            var deputyPost = GetPostDaoById(deputyPostId);

            if (deputyPost is null)
            {
                return NotFound($"Замещающая должность с Id = {deputyPostId} не существует");
            }

            var checkSSODeputyPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(deputyPostId);

            if (checkSSODeputyPost.IsFailure)
            {
                return StatusCode(403, checkSSODeputyPost.Error);
            }

            // Only the post's current deputy links are checked. Nothing here stops a post being
            // made its own deputy when postId equals deputyPostId.
            var currentDeputyPostsId = GetDeputyPostDaosFromPostById(postId).Select(x => x.Id).ToList();

            if (currentDeputyPostsId.Contains(deputyPostId))
            {
                return Conflict($"Замещающая должность с Id = {deputyPostId} уже назначена должности с Id = {postId}");
            }

            _orgStructureSystem.AddReplRole(postId, deputyPostId);
            return Ok();
        }

        /// <summary>
        /// Отменить указанную должность-замещение текущей должности
        /// </summary>
        /// <param name="postId">Id назначаемой должности (заменяемой)</param>
        /// <param name="deputyPostId">Id отменяемой должности-замещения</param>
        /// <response code="200">Должность-замещение успешно отменена у заменяемой должности</response>
        /// <response code="403">В данной базе нельзя вносить изменения с указанной должностью, либо с должностью-замещением</response>
        /// <response code="404">Должности (с таким Id) не существует, либо данная должность-замещение изначально не была назначена должности</response>
        [TestCoverage]
        [ProducesResponseType(typeof(string), 403)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpDelete("posts/{postId:int}/deputy-posts/{deputyPostId:int}/cancel")]
        public IActionResult CancelDeputyPostFromPost(int postId, int deputyPostId)
        {
            var post = GetPostDaoById(postId);

            if (post is null)
            {
                return NotFound($"Должность с Id = {postId} не существует");
            }

            var checkSSOPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);

            if (checkSSOPost.IsFailure)
            {
                return StatusCode(403, checkSSOPost.Error);
            }

            // The deputy post must still exist before it can be unlinked. A link to a deleted post
            // cannot be removed through this endpoint.
            if (GetPostDaoById(deputyPostId) is null)
            {
                return NotFound($"Замещающая должность с Id = {deputyPostId} не существует");
            }

            var checkSSODeputyPost = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(deputyPostId);

            if (checkSSODeputyPost.IsFailure)
            {
                return StatusCode(403, checkSSODeputyPost.Error);
            }

            var currentDeputyPostsId = GetDeputyPostDaosFromPostById(postId).Select(x => x.Id).ToList();

            // Cancelling a link that is not there gives 404.
            if (!currentDeputyPostsId.Contains(deputyPostId))
            {
                return NotFound($"Замещающая должность с Id = {deputyPostId} не назначена должности с Id = {postId}");
            }

            _orgStructureSystem.DelReplRole(postId, deputyPostId);
            return Ok();
        }

        /// <summary>
        /// Получить должности-замещения, которые назначены указанной должности
        /// </summary>
        /// <param name="id">Id должности</param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Должность с указанным Id не существует</response>
        [TestCoverage]
        [ProducesResponseType(typeof(IEnumerable<DeputyPostDto>), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("posts/{id:int}/deputy-posts")]
        public ActionResult<IEnumerable<DeputyPostDto>> GetDeputyPostsFromPost(int id)
        {
            if (GetPostDaoById(id) is null)
            {
                return NotFound($"Должность с Id = {id} не существует");
            }

            var deputyPosts = GetDeputyPostDaosFromPostById(id).Select(MapDeputyPostDaoToDto);

            return Ok(deputyPosts);
        }

        /// <summary>
        /// Lists the deputy posts assigned to a post. The assign and cancel endpoints use it to
        /// detect duplicates and missing links.
        /// </summary>
        private List<DeputyPostDao> GetDeputyPostDaosFromPostById(int id)
        {
            return _orgStructureSystem.GetReplRoles(id).ReadToEnumerable<DeputyPostDao>().ToList();
        }

        /// <summary>
        /// IsManager comes as an integer, where 1 means true. Path becomes FullPathToDeputyPost.
        /// </summary>
        private static DeputyPostDto MapDeputyPostDaoToDto(DeputyPostDao dao)
        {
            return new DeputyPostDto()
            {
                Id = dao.Id,
                Name = dao.Name,
                FullPathToDeputyPost = dao.Path,
                IsManager = dao.IsManager == 1
            };
        }
        #endregion
    }
}
