using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.OrgStructure
{
    [Route("api/OrgStructure")]
    [ApiController]
    [ApiVersion("1.0")]
    public class WorkFlowOrgStructureControllerV1 : ApiController
    {
        protected readonly IOrgStructureContract _orgStructureSystem;

        public WorkFlowOrgStructureControllerV1(IOrgStructureContract orgStructureSystem)
        {
            _orgStructureSystem = orgStructureSystem;
        }

        [HttpPost]
        [Route("get-users-role-info")]
        public IActionResult GetUsersRoleInfo(GetUsersRoleInfoInputDto objectParams)
        {
            if (objectParams.UserIds.Length == 0)
            {
                return BadRequest();
            }
            var table = _orgStructureSystem.GetUsersRoleInfo(objectParams.UserIds);

            var res = table.ReadToEnumerable<GetUsersRoleInfoOutputDto>();
            return Ok(res);
        }

        [HttpPost]
        [Route("get-users-role-info-2")]
        public IActionResult GetUsersRoleInfoMode2(GetUsersRoleInfoInputDto objectParams)
        {
            if (objectParams.UserIds.Length == 0)
            {
                return BadRequest();
            }
            var table = _orgStructureSystem.GetUsersRoleInfo(objectParams.UserIds);

            var res = table
                .ReadToEnumerable<GetUsersRoleInfoOutputDto>()
                .ToList()
                .Select(dto => new GetUsersRoleInfoMode2OutputDto
                {
                    UserId = dto.UserId,
                    UnitName = dto.UnitName,
                    UnitId = dto.UnitId,
                    PostName = dto.PostName,
                    PostId = dto.PostId,
                    DefaultPost = dto.DefaultPost == 1,
                    IsLeader = dto.IsLeader == 1,
                    IsReplPosition = dto.IsReplPosition == 1,
                });
            return Ok(res);
        }


        /// <summary>
        /// Получить ролевую структуру, может использоваться для управления итерацией на клиенте
        /// </summary>
        /// <param name="mode">
        /// Каждый бит определяет флаг строки ответа:
        /// 1-й бит (0x0001) - отбирать только должности пользователя, по умолчанию отбираются все должности;
        /// 2-й бит (0x0002) - включать в строки результата должности;
        /// 3-й бит (0x0004) - включать в строки результата код должности;
        /// 4-й бит (0x0008) - включать в строки результата группы ролей;
        /// 5-й бит (0x0010) - включать в строки результата код группы ролей.
        /// </param>
        [HttpGet]
        [Route("get-role-tree")]
        [ProducesResponseType(typeof(List<GetRoleTreeOutputDto>), 200)]
        public IActionResult GetRoleTree(int mode)
        {
            if(mode < 0 || mode > 0x1F)
            {
                 return BadRequest(); 
            }

            var table = _orgStructureSystem.GetRoleTree(mode);

            var res = table.ReadToEnumerable<GetRoleTreeOutputDto>().ToList();
            return Ok(res);
        }

        /// <summary>
        /// Изменить свойства пользователя.
        /// Один из параметров должен быть определён
        /// </summary>
        /// <param name="status">
        /// 1 - Доступен,
        /// 2 - Недоступен, 
        /// 3 - Работает дома,
        /// 4 - На важном совещании,
        /// 5- Занят, «Обедаю».
        /// </param>
        /// <param name="notes">
        /// Комментарий пользователя к своему статусу, например, «Буду через час»
        /// </param>
        [HttpPost]
        [Route("set-user-properties")]
        public IActionResult SetUserProperties(SetUserPropertiesInputDto inDto)
        {
            _orgStructureSystem.SetUserProperties(inDto.UserId, inDto.Status, inDto.Phone, inDto.Skype, inDto.ImNumber, inDto.WebPage, inDto.Notes);
            return Ok();
        }

        /// <summary>
        /// Получить свойства пользователя
        /// </summary>
        [HttpGet]
        [Route("get-user-properties")]
        [ProducesResponseType(typeof(List<GetUserPropertiesOutputDto>), 200)]
        public IActionResult GetUserProperties(int userId)
        {
            var table = _orgStructureSystem.GetUserProperties(userId);

            var res = table.ReadToEnumerable<GetUserPropertiesOutputDto>().ToList();
            return Ok(res);
        }

        /// <summary>
        /// Получить изображение пользователя
        /// </summary>
        [HttpGet]
        [Route("get-user-picture")]
        [ProducesResponseType(typeof(List<GetUserPictureOutputDto>), 200)]
        public IActionResult GetUserPicture(int userId)
        {
            var table = _orgStructureSystem.GetUserPicture(userId);

            var res = table.ReadToEnumerable<GetUserPictureOutputDto>().ToList();
            return Ok(res);
        }


        /// <summary>
        /// Изменить изображение пользователя
        /// </summary>
        [HttpPost]
        [Route("set-user-picture")]
        public async Task<IActionResult> SetUserPicture([FromForm] SetUserPictureInputDto inDto)
        {
            using var ms = new MemoryStream();
            await inDto.PictureData.CopyToAsync(ms);
            var picture = ms.ToArray();
            _orgStructureSystem.SetUserPicture(inDto.UserId, picture);
            return Ok();
        }


        /// <summary>
        /// Изменить статус пользователя
        /// </summary>
        /// <param name="status">
        /// 1 - Доступен,
        /// 2 - Недоступен, 
        /// 3 - Работает дома,
        /// 4 - На важном совещании,
        /// 5- Занят, «Обедаю».
        /// </param>
        [HttpPost]
        [Route("set-user-status")]
        public IActionResult SetUserStatus(SetUserStatusInputDto inDto)
        {
            _orgStructureSystem.SetUserStatus(inDto.UserId, inDto.Status);
            return Ok();
        }


        /// <summary>
        /// Получение свойств организационной единицы, mode - ноль
        /// </summary>
        [HttpGet]
        [Route("get-unit-properties-mode-0")]
        [ProducesResponseType(typeof(List<GetUnitPropertiesMode0OutputDto>), 200)]
        public IActionResult GetUnitPropertiesMode0(int unitId)
        {
            var table = _orgStructureSystem.GetUnitProperties(unitId, 0);

            var res = table.ReadToEnumerable<GetUnitPropertiesMode0OutputDto>().ToList();
            return Ok(res);
        }


        /// <summary>
        /// Получение свойств организационной единицы, mode - единица
        /// </summary>
        [HttpGet]
        [Route("get-unit-properties-mode-1")]
        [ProducesResponseType(typeof(List<GetUnitPropertiesMode1OutputDto>), 200)]
        public IActionResult GetUnitPropertiesMode1(int unitId)
        {
            var table = _orgStructureSystem.GetUnitProperties(unitId, 1);

            var res = table.ReadToEnumerable<GetUnitPropertiesMode1OutputDto>().ToList();
            return Ok(res);
        }

        /// <summary>
        /// Определить свойства подразделения организации.
        /// Один из параметров должен быть определён
        /// </summary>
        [HttpPost]
        [Route("set-unit-properties")]
        public IActionResult SetUnitProperties(SetUnitPropertiesInputDto inDto)
        {
            _orgStructureSystem.SetUnitProperties(inDto.UnitId, inDto.Phone, inDto.WebPage, inDto.Notes);
            return Ok();
        }

    }
}
