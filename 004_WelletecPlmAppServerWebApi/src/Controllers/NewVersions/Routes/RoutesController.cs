/*
 * Serves HTTP endpoints for business-process routes: lists by stage, favorites, subscribers,
 * attached objects, variables, attributes, initiator, name and XML scheme. Most actions that take
 * a route id first call _routeRepository.GetById and answer 404 on failure. They then check any
 * second entity (user, route item, object, variable or attribute) and only after that call the
 * business-process contract held in the inherited _bpSystem. Read actions turn the contract's
 * results into DTO lists through ReadToEnumerable. Users and objects are checked by two private
 * helpers that return Result values, so every check follows the same IsFailure-then-NotFound
 * pattern.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Controllers = Welletec.Plm.AppServer.WebApi.Controllers;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.Routes
{
    /// <summary>
    /// The controller is declared for API versions 2.0 and 3.0, but every action in this class is
    /// mapped to 3.0 only. The version is part of the URL, so these actions answer paths such as
    /// api/v3/Routes/initial.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    public sealed class RoutesController : Controllers.Routes.RoutesController
    {
        /// <summary>
        /// Holds the per-user favorite route ids. It is used for both reading and changing
        /// favorites, and it picks the HTTP status of favorite changes.
        /// </summary>
        private readonly Favorites.FavoritesFacade _favoritesFacade;
        /// <summary>
        /// The main existence check for every route-scoped action. It also looks up route
        /// variables, attributes and attached objects.
        /// </summary>
        private readonly RouteRepository _routeRepository;
        /// <summary>
        /// Only used to resolve the optional routeItemId filter of the attached-objects endpoint.
        /// </summary>
        private readonly RouteItems.RouteItemRepository _routeItemRepository;
        /// <summary>
        /// Supplies the full user list that GetUserById scans.
        /// </summary>
        private readonly IOrgStructureContract _orgStructureSystem;
        /// <summary>
        /// Only used by ObjectExists before an object is detached from a route.
        /// </summary>
        private readonly IObjectInfoContract _objectInfoSystem;

        /// <summary>
        /// bpSystem goes to the base class, which exposes it as _bpSystem. The other dependencies
        /// are stored here.
        /// </summary>
        public RoutesController(
            IBPContract bpSystem,
            Favorites.FavoritesFacade favoritesFacade,
            RouteRepository routeRepository,
            RouteItems.RouteItemRepository routeItemRepository,
            IOrgStructureContract orgStructureSystem,
            IObjectInfoContract objectInfoSystem) : base(bpSystem)
        {
            // Each dependency is null-guarded, so a missing registration fails when the controller
            // is built rather than at the first request that uses it.
            _favoritesFacade = favoritesFacade ?? throw new ArgumentNullException(nameof(favoritesFacade));
            _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
            _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
            _orgStructureSystem = orgStructureSystem ?? throw new ArgumentNullException(nameof(orgStructureSystem));
            _objectInfoSystem = objectInfoSystem ?? throw new ArgumentNullException(nameof(objectInfoSystem));
        }

        /// <summary>
        /// Получить список инициализированных маршрутов
        /// </summary>
        [MapToApiVersion("3.0")]
        [HttpGet("initial")]
        public ActionResult<IEnumerable<GetRoutesOutputDto>> V3_GetInitialRoutes(bool showWarning = false)
        {
            // The contract's result is read into DTOs and materialised with ToList. This way the
            // whole list is built before Ok serialises it.
            var routes = _bpSystem
                .GetInitialProcessList2(showWarning)
                .ReadToEnumerable<GetRoutesOutputDto>()
                .ToList();
            return Ok(routes);
        }

        /// <summary>
        /// Получить список маршрутов на согласовании
        /// </summary>
        [MapToApiVersion("3.0")]
        [HttpGet("auditing")]
        public ActionResult<IEnumerable<GetRoutesOutputDto>> V3_GetAuditingRoutes(bool showWarning = false)
        {
            // Same shape as the initial-routes action, but it reads the routes currently on
            // approval. showWarning is passed through unchanged.
            var routes = _bpSystem
                .GetAuditingProcessList2(showWarning)
                .ReadToEnumerable<GetRoutesOutputDto>()
                .ToList();
            return Ok(routes);
        }

        /// <summary>
        /// Получить список завершенных маршрутов
        /// </summary>
        [MapToApiVersion("3.0")]
        [HttpGet("completed")]
        public ActionResult<IEnumerable<GetCompletedRoutesOutputDto>> V3_GetCompletedRoutes(
            CompleteProcessesFilter mode,
            DateTime dateFrom,
            DateTime dateTo)
        {
            // The filter enum is sent as its integer value. Both bounds go through ToLocalTime: a
            // value bound as UTC shifts by the server's offset (00:00 UTC becomes 03:00 on a UTC+3
            // server). A value already of Local kind stays as it is.
            var routes = _bpSystem
                .GetFinishedRoutes((int)mode, dateFrom.ToLocalTime(), dateTo.ToLocalTime())
                .ReadToEnumerable<GetCompletedRoutesOutputDto>()
                .ToList();
            return Ok(routes);
        }

        /// <summary>
        /// Получить список маршрутов, добавленных в избранное
        /// </summary>
        [MapToApiVersion("3.0")]
        [HttpGet("favorites")]
        public ActionResult<IEnumerable<GetFavoriteRoutesOutputDto>> V3_GetFavoriteRoutes(bool showWarning = false)
        {
            // Starts as an empty list, so a user with no favorites still gets 200 with [] instead
            // of null.
            var routes = new List<GetFavoriteRoutesOutputDto>();

            var favorites = _favoritesFacade.GetFavoritesRoutesIds();
            // Returns early when there are no favorites. This avoids calling the contract with an
            // empty id string.
            if (favorites.Count == 0)
                return Ok(routes);

            // Favorite ids are joined with commas into one argument, so ids 5, 12 and 40 become
            // "5,12,40".
            routes = _bpSystem
                .GetInfoAboutRoutes2(string.Join(',', favorites), showWarning)
                .ReadToEnumerable<GetFavoriteRoutesOutputDto>()
                .ToList();
            return Ok(routes);
        }

        /// <summary>
        /// Поставить маршрут в избранное
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpPost("favorites")]
        public IActionResult V3_SetFavoriteRoutes(SetFavoriteRoutesInputDto objectParams)
        {
            // The route must exist before the favorites facade is touched. An unknown id gives 404
            // with the repository's error text.
            var route = _routeRepository.GetById(objectParams.RouteId);
            if (route.IsFailure)
                return NotFound(route.Error);

            // The facade returns both the result and the status code to use. The controller passes
            // that code through on success and on failure, so the facade alone decides between
            // codes such as 200 and 409.
            var (result, statusCode) = _favoritesFacade.SetFavoriteRoute(objectParams.RouteId, objectParams.Path);
            if (!result.IsSuccess)
                return StatusCode(statusCode, result.Error);

            return StatusCode(statusCode);
        }

        /// <summary>
        /// Убрать маршрут из избранного
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("favorites")]
        public ActionResult V3_DeleteFromFavorites(RemoveRouteFromFavoritesInputDto objectParams)
        {
            // Mirrors adding a favorite: check the route, then let the facade pick the response
            // status for removal.
            var route = _routeRepository.GetById(objectParams.RouteId);
            if (route.IsFailure)
                return NotFound(route.Error);

            var (result, statusCode) = _favoritesFacade.RemoveRouteFromFavorites(objectParams.RouteId, objectParams.Path);
            if (!result.IsSuccess)
                return StatusCode(statusCode, result.Error);

            return StatusCode(statusCode);
        }

        /// <summary>
        /// Получить значения атрибутов БП
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(IEnumerable<GetBProcAttrValuesOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("attributes-values")]
        public ActionResult<IEnumerable<GetBProcAttrValuesOutputDto>> GetBProcAttrValues(int routeId)
        {
            // The existence check makes an unknown route give 404 instead of whatever the contract
            // returns for a missing process.
            var route = _routeRepository.GetById(routeId);
            if (route.IsFailure)
                return NotFound(route.Error);

            var attributesValues = _bpSystem
                .GetBProcAttrValues(routeId)
                .ReadToEnumerable<GetBProcAttrValuesOutputDto>()
                .ToList();
            return Ok(attributesValues);
        }

        /// <summary>
        /// Получить значения атрибутов маршрутов по их идентификаторам
        /// </summary>
        [MapToApiVersion("3.0")]
        [HttpPost("attributes-values")]
        public ActionResult<IEnumerable<GetBProcsAttrValuesOutputDto>> GetBProcsAttrValues(GetBProcsAttrValuesInputDto objectParams)
        {
            // Has no route existence check. Ids in RouteIds and AttributeIds go straight to the
            // contract, and the result holds whatever it returns for them.
            var attributesValues = _bpSystem
                .GetBProcsAttrValues(objectParams.RouteIds, objectParams.AttributeIds)
                .ReadToEnumerable<GetBProcsAttrValuesOutputDto>()
                .ToList();
            return Ok(attributesValues);
        }

        /// <summary>
        /// Сменить инициатора бизнес-процесса
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/initiator/{newUserId:int}")]
        public IActionResult ChangeInitiator(int id, int newUserId)
        {
            // Both the route and the new initiator must exist. The route is checked first, so if
            // both are missing the reply carries the route's error.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            var user = GetUserById(newUserId);
            if (user.IsFailure)
                return NotFound(user.Error);

            // Only called after both checks pass. The contract result is ignored and the action
            // answers a bare 200.
            _bpSystem.ChangeInitiator(id, newUserId);
            return Ok();
        }

        /// <summary>
        /// Установить БП способы обработки и исходящие связи
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/parameters")]
        public IActionResult SetBProcParams(int id, SetBProcParamsInputDto objectParams)
        {
            // Only the route is checked. TaskText and XmlRouteScheme are passed through without
            // validation here.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);
            
            _bpSystem.SetBProcParams(id, objectParams.TaskText, objectParams.XmlRouteScheme);
            return Ok();
        }

        /// <summary>
        /// Переименовать процесс
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/name")]
        public IActionResult RenameProcess(int id, RenameProcessInputDto objectParams)
        {
            // Replaces the repository's error with its own message that names the id.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound($"Рабочий бизнес-процесс с идентификатором \"{id}\" не найден");

            // Typical routes cannot be renamed here. They get 400 with a message naming the id,
            // and the contract is never called.
            if (route.Value.IsTypical)
                return BadRequest($"Бизнес-процесс с идентификатором \"{id}\" является типовым");

            _bpSystem.RenameProcess(id, objectParams.NewName);
            return Ok();
        }

        /// <summary>
        /// Добавить подписчика на БП
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpPost("{id:int}/subscribers/{userId:int}")]
        public IActionResult AddAuditorOnBP(int id, int userId)
        {
            // Route first, then user. Adding the subscriber only happens when both exist.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            var user = GetUserById(userId);
            if (user.IsFailure)
                return NotFound(user.Error);

            _bpSystem.AddAuditorOnBP(id, userId);
            return Ok();
        }

        /// <summary>
        /// Удалить подписчика с БП
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("{id:int}/subscribers/{userId:int}")]
        public IActionResult DeleteAuditorOnBP(int id, int userId)
        {
            // Same checks as adding a subscriber. Whether the user is actually subscribed is not
            // checked here.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            var user = GetUserById(userId);
            if (user.IsFailure)
                return NotFound(user.Error);

            _bpSystem.DeleteAuditorOnBP(id, userId);
            return Ok();
        }

        /// <summary>
        /// Получить состояние бизнес процесса
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(ProcessStates), StatusCodes.Status200OK)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/state")]
        public ActionResult<ProcessStates> GetStateOfProcess(int id)
        {
            // Only the failure flag of the lookup is used, and the reply uses a fixed message
            // instead of the repository's error.
            if (_routeRepository.GetById(id).IsFailure)
                return NotFound($"Рабочий бизнес-процесс с идентификатором \"{id}\" не найден");

            // The contract's return value is cast straight to ProcessStates. A number with no
            // matching member is still returned as that raw enum value.
            var state = (ProcessStates)_bpSystem.GetStateOfProcess(id);
            return Ok(state);
        }

        /// <summary>
        /// Получить XML-образ схемы процесса
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status200OK)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/xml-scheme")]
        public ActionResult<string> GetXMLImageOnProcess(int id)
        {
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // The second argument is passed as false. The result is cast to string, which throws
            // InvalidCastException if the contract returns another type.
            string xmlScheme = (string)_bpSystem.GetXMLImageOnProcess(id, false);
            return Ok(xmlScheme);
        }

        /// <summary>
        /// Получить переменные маршрута
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(IEnumerable<GetBPVariableOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/variables")]
        public ActionResult<IEnumerable<GetBPVariableOutputDto>> GetBPVariable(int id)
        {
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // The contract takes an array of route ids, so this single id is wrapped in a
            // one-element array.
            var variables = _bpSystem
                .GetBPVariables(new int[] { id })
                .ReadToEnumerable<GetBPVariableOutputDto>()
                .ToList();
            return Ok(variables);
        }

        /// <summary>
        /// Получить список подписчиков маршрута
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(IEnumerable<GetBPAuditorsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/subscribers")]
        public ActionResult<IEnumerable<GetBPAuditorsOutputDto>> V3_GetBPAuditors(int id)
        {
            // Subscribers are only listed after the route is found. An existing route with no
            // subscribers gives 200 with an empty list.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            var auditors = _bpSystem
                .GetBPAuditors(id)
                .ReadToEnumerable<GetBPAuditorsOutputDto>()
                .ToList();
            return Ok(auditors);
        }

        /// <summary>
        /// Получить список присоединенных объектов к маршруту
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(IEnumerable<GetBPAttachedObjectsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/attached-objects")]
        public ActionResult<IEnumerable<GetBPAttachedObjectsOutputDto>> V3_GetBPAttachedObjects(int id, int routeItemId = 0)
        {
            // The route is checked before the optional route item. With both missing, the reply
            // carries the route's error.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // Stays null when routeItemId is 0 or negative (0 is the default). The repository then
            // gets no item filter.
            GetInfoAboutItemOutputDto routeItem = null;
            if (routeItemId > 0)
            {
                // Only a positive routeItemId is looked up, and an unknown one gives 404 rather
                // than being ignored.
                var routeItemResult = _routeItemRepository.GetById(routeItemId);
                if (routeItemResult.IsFailure)
                    return NotFound(routeItemResult.Error);

                routeItem = routeItemResult.Value;
            }

            // The repository, not the contract, builds this list from the loaded route and the
            // optional item.
            var attachedObjects = _routeRepository.GetAttachedObjectsBy(route.Value, routeItem);
            return Ok(attachedObjects);
        }

        /// <summary>
        /// Получить информацию о маршруте
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(GetInfoAboutRouteOutputDto), StatusCodes.Status200OK)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}")]
        public ActionResult<GetInfoAboutRouteOutputDto> V3_GetInfoAboutRoute(int id)
        {
            // The repository's DTO is returned as is, so this action and the existence checks in
            // other actions read route data from the same place.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);
            return Ok(route.Value);
        }

        /// <summary>
        /// Присоединить объект к маршруту
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(IEnumerable<AddBPDocumentsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpPost("{id:int}/objects")]
        public ActionResult<IEnumerable<AddBPDocumentsOutputDto>> AddBPDocuments(int id,
            [MinLength(1)] AddBPDocumentsInputDto[] objectsParams)
        {
            // The MinLength(1) attribute marks the body array as needing at least one element for
            // model validation.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // DistinctBy keeps the first entry for each ObjectId. So [{7,1},{7,2},{9,1}] becomes
            // [[7,1],[9,1]], with each row shaped as object id then parent id.
            object[][] input = objectsParams
                .DistinctBy(e => e.ObjectId)
                .Select(o => new object[] { o.ObjectId, o.ParentObjectId })
                .ToArray();

            // Returns whatever rows the contract reports for the added objects, read into
            // AddBPDocumentsOutputDto.
            var objects = _bpSystem
                .AddBPDocuments(id, input)
                .ReadToEnumerable<AddBPDocumentsOutputDto>()
                .ToList();
            return Ok(objects);
        }

        /// <summary>
        /// Отсоединить объект от маршрута
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("{id:int}/objects/{objectId:int}")]
        public IActionResult DelBPDocument(int id, int objectId)
        {
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // Besides the route, the object itself must exist. Whether it is attached to this
            // route is not checked here.
            var @object = ObjectExists(objectId);
            if (@object.IsFailure)
                return NotFound(@object.Error);

            _bpSystem.DelBPDocument(id, objectId);
            return Ok();
        }

        /// <summary>
        /// Создать переменную маршрута
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status409Conflict)]
        [HttpPost("{id:int}/variables")]
        public IActionResult CreateRouteVariable(int id, CreateRouteVariableInputDto objectParams)
        {
            // Creation and update both end in the same SetVariable call. The existence check is
            // what separates them.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // Here a successful lookup is the error case: an existing name gives 409 Conflict so
            // that creating never overwrites a variable.
            var routeVariableExists = _routeRepository.GetRouteVariableByName(route.Value, objectParams.Name);
            if (routeVariableExists.IsSuccess)
                return Conflict($"Переменная \"{objectParams.Name}\" для бизнес-процесса с идентификатором \"{id}\" уже существует.");

            _bpSystem.SetVariable(id, objectParams.Name, objectParams.Value, objectParams.AllowChangeValueFromChild);
            return Ok();
        }

        /// <summary>
        /// Обновить переменную маршрута
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/variables/{variableName}")]
        public IActionResult UpdateRouteVariable(int id, [FromRoute] string variableName, UpdateRouteVariableInputDto objectParams)
        {
            // The reverse of creating: a variable that does not exist gives 404, so updating never
            // creates one.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // The name comes from the route segment, not the body, so renaming through this
            // endpoint is not possible.
            var routeVariable = _routeRepository.GetRouteVariableByName(route.Value, variableName);
            if (routeVariable.IsFailure)
                return NotFound(routeVariable.Error);

            _bpSystem.SetVariable(id, variableName, objectParams.Value, objectParams.AllowChangeValueFromChild);
            return Ok();
        }

        /// <summary>
        /// Удалить переменную маршрута
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("{id:int}/variables/{variableName}")]
        public IActionResult DeleteRouteVariable(int id, [FromRoute] string variableName)
        {
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // The variable must exist before it is removed, so deleting an unknown name gives 404.
            var routeVariable = _routeRepository.GetRouteVariableByName(route.Value, variableName);
            if (routeVariable.IsFailure)
                return NotFound(routeVariable.Error);

            // Removal goes through SetVariable with an empty value and AllowChangeValueFromChild
            // set to false. There is no separate delete call on the contract.
            _bpSystem.SetVariable(id, variableName, "", false);
            return Ok();
        }

        /// <summary>
        /// Установить значение атрибута БП
        /// </summary>
        [MapToApiVersion("3.0")]
        [ProducesResponseType(type: typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/attributes-values/{attributeName}")]
        public IActionResult SetBProcAttrValue(int id,
            [FromRoute] string attributeName,
            SetBProcAttrValueInputDto objectParams)
        {
            // Route first, then the attribute by name within that route. Either one missing gives
            // 404.
            var route = _routeRepository.GetById(id);
            if (route.IsFailure)
                return NotFound(route.Error);

            // The name taken from the URL is checked against the route's attributes before
            // anything is written.
            var routeAttribute = _routeRepository.GetRouteAttributeByName(route.Value, attributeName);
            if (routeAttribute.IsFailure)
                return NotFound(routeAttribute.Error);

            // Only an explicit false in CheckAccess selects NonCheckChanging. Any other value
            // selects AttributeChangingFromRoute.
            _bpSystem.SetBProcAttrValue(id,
                attributeName,
                objectParams.Value,
                objectParams.CheckAccess != false ? PossibilitiesCode.AttributeChangingFromRoute : PossibilitiesCode.NonCheckChanging);
            return Ok();
        }

        /// <summary>
        /// Loads the whole user list from the org-structure contract and scans it for the id. The
        /// cost grows with the number of users on every call.
        /// </summary>
        private Result<UserDao> GetUserById(int id)
        {
            // FirstOrDefault takes the first user with a matching Id. No match gives null, which
            // the next step turns into a failure.
            var user = _orgStructureSystem
                .GetUsers()
                .ReadToEnumerable<UserDao>(true)
                .FirstOrDefault(u => u.Id == id);
            if (user is null)
                return Result.Failure<UserDao>($"Пользователь с идентификатором \"{id}\" не существует.");

            return Result.Success(user);
        }

        /// <summary>
        /// Casts the contract's return value to int and counts any positive number as existing.
        /// Zero or a negative number gives a failure naming the id.
        /// </summary>
        private Result ObjectExists(int objectId) =>
            (int)_objectInfoSystem.ExistsObject("", "", "", objectId) > 0
                ? Result.Success()
                : Result.Failure($"Объект с идентификатором \"{objectId}\" не найден.");
    }
}
