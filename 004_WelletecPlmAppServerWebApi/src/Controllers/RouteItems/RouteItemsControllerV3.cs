/*
 * Serves route-item endpoints for API versions 3.0 to 5.0, on top of the inherited stage-kinds
 * action. Reads go through two injected repositories, and variable writes go through the inherited
 * contract. Most actions first load the item, or the route, by id and turn a failed result into
 * 404 carrying its error text before doing any work. The variable endpoints check through the
 * repository whether a variable exists, then write through SetRouteItemVariable, which create,
 * update and delete all share. Actions with MapToApiVersion appear only in the versions listed
 * there; actions without it apply to every version the class declares.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.RouteItems
{
    [Tags("RouteItems")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class RouteItemsControllerV3 : RouteItemsControllerV2
    {
        /// <summary>
        /// Looks routes up by id and lists attached stages; used by the attached-to endpoints.
        /// </summary>
        private readonly RouteRepository _routeRepository;
        /// <summary>
        /// Supplies route-item info, operation info, neighbouring items and variable lookups. Every
        /// variable endpoint checks existence through it before writing.
        /// </summary>
        private readonly RouteItemRepository _routeItemRepository;

        /// <summary>
        /// Both repositories are required: a null one throws ArgumentNullException when the
        /// controller is constructed.
        /// </summary>
        public RouteItemsControllerV3(IRouteItemsContract routeItemsSystem, RouteRepository routeRepository, RouteItemRepository routeItemRepository) : base(routeItemsSystem)
        {
            _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeItemsSystem));
            _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        }

        /// <summary>
        /// Возвращает перечень стадий процесса, выполнение которых необходимо для перехода к работам по данному элементу маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        [Obsolete("Используй V4_GetAttachStagesIntoBProcess")]
        [IgnoreApiExceptVersionTo("3.0")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetAttachStagesIntoBProcessOutputDto>))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("{id:int}/attached-to")]
        public ActionResult<IEnumerable<GetAttachStagesIntoBProcessOutputDto>> GetAttachStagesIntoBProcess(
            int id)
        {
            // The id is checked as a route in the route repository, not as a route item. A failed
            // lookup returns 404 with the repository's error before the contract is queried.
            var checkRoute = _routeRepository.GetById(id);
            if (checkRoute.IsFailure)
                return NotFound(checkRoute.Error);
            // ToList materialises the sequence read from the contract before it is handed to Ok.
            var stages = _routeItemsSystem.GetAttachStagesIntoBProcess(id).ReadToEnumerable<GetAttachStagesIntoBProcessOutputDto>().ToList();
            return Ok(stages);
        }

        /// <summary>
        /// Возвращает перечень стадий процесса, выполнение которых необходимо для перехода к работам по данному элементу маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<V4_GetAttachStagesIntoBProcessOutputDto>))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("{id:int}/attached-to")]
        public IActionResult V4_GetAttachStagesIntoBProcess(
            int id)
        {
            // Same existence check as the version 3 action, but here the stage list then comes
            // from the route repository rather than the contract.
            var checkRoute = _routeRepository.GetById(id);
            if (checkRoute.IsFailure)
                return NotFound(checkRoute.Error);
            var stages = _routeRepository.GetAttachedToStages(id);
            return Ok(stages);
        }

        /// <summary>
        /// Возвращает информацию об элементе маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        [Obsolete("используй V4_GetInfoAboutItem")]
        [ProducesResponseType(200, Type = typeof(GetInfoAboutItemOutputDto))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("{id:int}")]
        public ActionResult<GetInfoAboutItemOutputDto> GetInfoAboutItem(
            int id)
        {
            // The repository's GetById value becomes the response body as-is. The version 4 action
            // reads GetRouteItemInfoById instead.
            var result = _routeItemRepository.GetById(id);

            if (result.IsFailure)
                return NotFound(result.Error);

            return Ok(result.Value);
        }

        /// <summary>
        /// Возвращает информацию об элементе маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(200, Type = typeof(V4_GetInfoAboutItemOutputDto))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("{id:int}")]
        public IActionResult V4_GetInfoAboutItem(
            int id)
        {
            // Serves versions 4.0 and 5.0. This is the same info lookup that the variable and
            // neighbour endpoints use to confirm the item exists.
            var result = _routeItemRepository.GetRouteItemInfoById(id);

            if (result.IsFailure)
                return NotFound(result.Error);

            return Ok(result.Value);
        }


        /// <summary>
        /// Устанавливает переменную в элементе маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        /// <param name="objectParams">Параметры, характеризующие добавляемую переменную</param>
        [ProducesResponseType(404, Type = typeof(string))]
        [ProducesResponseType(409, Type = typeof(string))]
        [HttpPost("{id:int}/variables")]
        public IActionResult CreateRouteItemVariable(int id, CreateRouteItemVariableInputDto objectParams)
        {
            // The info must be loaded first, because the variable lookup takes that info object
            // rather than the id. An unknown item gives 404.
            var info = _routeItemRepository.GetRouteItemInfoById(id);
            if (info.IsFailure)
                return NotFound(info.Error);

            // A successful lookup means the name is already taken, so creation answers 409 and
            // leaves the stored value untouched. Update and delete require the opposite result.
            if (_routeItemRepository.GetRouteItemVariableByName(info.Value, objectParams.Name).IsSuccess)
                return Conflict($"Переменная \"{objectParams.Name}\" уже существует для элемента маршрута с идентификатором \"{id}\".");

            // Runs only after both checks pass. This is the same contract call that update and
            // delete use, here with the name and value from the body.
            _routeItemsSystem.SetRouteItemVariable(id, objectParams.Name, objectParams.Value);
            return Ok();
        }

        /// <summary>
        /// Получает значение переменной в элементе маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        /// <param name="variableName">Имя переменной</param>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(200, Type = typeof(string))]
        [ProducesResponseType(400, Type = typeof(string))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("{id:int}/variables/{variableName}")]
        public IActionResult GetRouteItemVariable(int id, [FromRoute] string variableName)
        {
            // Whitespace-only names are rejected with 400 before any repository call.
            if (string.IsNullOrWhiteSpace(variableName))
                return BadRequest("Имя переменной не может быть пустым");

            var info = _routeItemRepository.GetRouteItemInfoById(id);
            if (info.IsFailure)
                return NotFound(info.Error);

            // A missing variable gives 404 with the lookup's own error, distinct from the 404 for
            // a missing item.
            var variable = _routeItemRepository.GetRouteItemVariableByName(info.Value, variableName);
            if (variable.IsFailure)
                return NotFound(variable.Error);

            // The first Value is the found variable and the second is its stored value, so the
            // body is only that value, not the whole variable.
            return Ok(variable.Value.Value);
        }

        /// <summary>
        /// Редактирует переменную в элементе маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        /// <param name="variableName">Имя переменной</param>
        /// <param name="objectParams">Параметры, характеризующие добавляемую переменную</param>
        [ProducesResponseType(400, Type = typeof(string))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpPut("{id:int}/variables/{variableName}")]
        public IActionResult UpdateRouteItemVariable(int id, [FromRoute] string variableName, UpdateRouteItemVariable objectParams)
        {
            // Same 400 guard as the read endpoint.
            if (string.IsNullOrWhiteSpace(variableName))
                return BadRequest("Имя переменной не может быть пустым");

            var info = _routeItemRepository.GetRouteItemInfoById(id);
            if (info.IsFailure)
                return NotFound(info.Error);

            // Update requires the variable to exist already; a missing name gives 404 rather than
            // creating it.
            var variable = _routeItemRepository.GetRouteItemVariableByName(info.Value, variableName);
            if (variable.IsFailure)
                return NotFound(variable.Error);

            // The name comes from the route, not from the body, so NewValue is the only field the
            // body contributes.
            _routeItemsSystem.SetRouteItemVariable(id, variableName, objectParams.NewValue);
            return Ok();
        }

        /// <summary>
        /// Удаляет переменную в элементе маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        /// <param name="variableName">Имя переменной</param>
        [ProducesResponseType(400, Type = typeof(string))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpDelete("{id:int}/variables/{variableName}")]
        public IActionResult DeleteRouteItemVariable(int id, [FromRoute] string variableName)
        {
            if (string.IsNullOrWhiteSpace(variableName))
                return BadRequest("Имя переменной не может быть пустым");

            // Delete follows the same two lookups as update, so only an existing variable on an
            // existing item reaches the write.
            var info = _routeItemRepository.GetRouteItemInfoById(id);
            if (info.IsFailure)
                return NotFound(info.Error);

            var variable = _routeItemRepository.GetRouteItemVariableByName(info.Value, variableName);
            if (variable.IsFailure)
                return NotFound(variable.Error);

            // Deletion writes an empty string through the same setter rather than calling a
            // separate removal operation.
            _routeItemsSystem.SetRouteItemVariable(id, variableName, "");
            return Ok();
        }


        /// <summary>
        /// Возвращает информацию об операции элемента маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        /// <response code="200">Содержит информацию об операции</response>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(200, Type = typeof(GetInfoAboutOperationOutputDto))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("auto-operations/{id:int}")]
        public IActionResult GetInfoAboutOperation(int id)
        {
            // The id goes straight to GetInfoAboutOperation with no separate route-item lookup;
            // that call's failure alone decides the 404. The template sits under auto-operations,
            // apart from the item routes.
            var result = _routeItemRepository.GetInfoAboutOperation(id);

            if (result.IsFailure)
                return NotFound(result.Error);
            
            return Ok(result.Value);
        }
        
        /// <summary>
        /// Метод для получения следующих элементов маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        /// <response code="200">Список следующих элементов маршрута</response>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetNextItemsDto>))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("{id:int}/elements/next")]
        public IActionResult GetNextItems(int id)
        {
            // Version 5.0 only. The existence check is the only failure path; whatever
            // GetNextItems returns is sent with 200.
            var info = _routeItemRepository.GetRouteItemInfoById(id);
            if (info.IsFailure)
                return NotFound(info.Error);
            var result = _routeItemRepository.GetNextItems(id);
            return Ok(result);
        }

        /// <summary>
        /// Метод для получения предыдущих элементов маршрута
        /// </summary>
        /// <param name="id">Идентификатор элемента маршрута</param>
        /// <response code="200">Список предыдущих элементов маршрута</response>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(200, Type = typeof(IEnumerable<GetPrevItemsDto>))]
        [ProducesResponseType(404, Type = typeof(string))]
        [HttpGet("{id:int}/elements/previous")]
        public IActionResult GetPrevItems(int id)
        {
            // Mirrors GetNextItems, reading GetPrevItems after the same existence check; version
            // 5.0 only.
            var info = _routeItemRepository.GetRouteItemInfoById(id);
            if (info.IsFailure)
                return NotFound(info.Error);
            var result = _routeItemRepository.GetPrevItems(id);
            return Ok(result);
        }
    }
}
