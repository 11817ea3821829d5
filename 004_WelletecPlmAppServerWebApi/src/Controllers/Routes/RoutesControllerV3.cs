namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes
{
    using IOrgStructureContract = Welletec.Plm.AppServer.Contracts.WorkFlow.IOrgStructureContract;
    using ProcessStates = global::AppServer.Contracts.Enums.Workflow.ProcessStates;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml;

    using Asp.Versioning;

    using global::AppServer.Contracts.WorkFlow.WFBL;

    using CSharpFunctionalExtensions;

    using Welletec.Plm.AppServer.Contracts.ConfigServer;
    using Welletec.Plm.AppServer.Contracts.WorkFlow;
    using Welletec.Plm.AppServer.WebApi.Controllers.Routes.Favorites;
    using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
    using Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes;
    using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;
    using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
    using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
    using Welletec.Plm.AppServer.WebApi.Extensions;

    using global::AppServer.Contracts.Enums.Workflow;

    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;

    using global::AppServer.Contracts.DTO.Workflow;

    using Welletec.Plm.AppServer.Contracts;
    using Welletec.Plm.AppServer.WebApi.Attributes;
    using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
    using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
    using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
    using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
    using Welletec.Plm.AppServer.WebApi.Entities;

    /// <summary>
    /// Serves API versions 3.0, 4.0 and 5.0 on top of RoutesControllerV2. Actions without
    /// MapToApiVersion are available in all three versions. Actions sharing a route and method,
    /// such as the filter endpoints, are told apart by their version mappings. Nearly every action
    /// that takes a process id loads the process first and returns 404 before any change is made.
    /// </summary>
    [Tags("Routes")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class RoutesControllerV3 : RoutesControllerV2
    {
        private readonly FavoritesFacade _favoritesFacade;
        private readonly RouteRepository _routeRepository;
        private readonly RouteItemRepository _routeItemRepository;
        private readonly IOrgStructureContract _orgStructureSystem;
        private readonly IObjectInfoContract _objectInfoSystem;
        private readonly TypicalRouteRepository _typicalRouteRepository;
        private readonly IWorkflowBusinessLogic _workflowBusinessLogic;
        private readonly INotificationContract _notificationContract;

        public RoutesControllerV3(IBPContract bpSystem, FavoritesFacade favoritesFacade, RouteRepository routeRepository, RouteItemRepository routeItemRepository, IOrgStructureContract orgStructureSystem, IObjectInfoContract objectInfoSystem, TypicalRouteRepository typicalRouteRepository, IWorkflowBusinessLogic workflowBusinessLogic, INotificationContract notificationContract)
            : base(bpSystem)
        {
            // The null guards make a missing dependency fail when the controller is constructed
            // rather than on the first request that uses it.
            this._favoritesFacade = favoritesFacade ?? throw new ArgumentNullException(nameof(favoritesFacade));
            this._routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
            this._routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
            this._orgStructureSystem = orgStructureSystem ?? throw new ArgumentNullException(nameof(orgStructureSystem));
            this._objectInfoSystem = objectInfoSystem ?? throw new ArgumentNullException(nameof(objectInfoSystem));
            this._typicalRouteRepository = typicalRouteRepository ?? throw new ArgumentNullException(nameof(typicalRouteRepository));
            this._workflowBusinessLogic = workflowBusinessLogic ?? throw new ArgumentNullException(nameof(workflowBusinessLogic));
            this._notificationContract = notificationContract ?? throw new ArgumentNullException(nameof(notificationContract));
        }

        /// <summary>
        /// Получить список бизнес-процессов в работе.
        /// </summary>
        /// <remarks>
        /// Вернет список доступных, не заблокированных бизнес-процессов.
        /// </remarks>
        /// <param name="showWarning">Возвращать ли в результирующей выборке информацию о том, что данные в ней могут быть неточными.</param>
        /// <response code="200">Список бизнес-процессов получен.</response>
        /// <returns>Список бизнес-процессов в работе.</returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("initial")]
        public ActionResult<IEnumerable<GetRoutesOutputDto>> V3_GetInitialRoutes(bool showWarning = false)
        {
            // showWarning is forwarded as is, so rows can include the note that data may be
            // inexact only when the caller asks for it.
            var routesList = this._bpSystem.GetInitialProcessList2(showWarning)
                .ReadToEnumerable<GetRoutesOutputDto>()
                .ToList();
            return this.Ok(routesList);
        }

        /// <summary>
        /// Получить список бизнес-процессов на этапе согласования.
        /// </summary>
        /// <remarks>
        /// Вернет список доступных, не заблокированных бизнес-процессов на этапе согласования.
        /// </remarks>
        /// <param name="showWarning">Возвращать ли в результирующей выборке информацию о том, что данные в ней могут быть неточными.</param>
        /// <response code="200">Список бизнес-процессов получен.</response>
        /// <returns>Список бизнес-процессов.</returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("auditing")]
        public ActionResult<IEnumerable<GetRoutesOutputDto>> V3_GetAuditingRoutes(bool showWarning = false)
        {
            var routesList = this._bpSystem.GetAuditingProcessList2(showWarning)
                .ReadToEnumerable<GetRoutesOutputDto>()
                .ToList();
            return this.Ok(routesList);
        }

        /// <summary>
        /// Получить список завершенных бизнес-процессов.
        /// </summary>
        /// <remarks>Бизнес-процессы отбираются по заданному режиму фильтрации.</remarks>
        /// <param name="mode">Режим фильтрации.</param>
        /// <param name="dateFrom">Начало диапазона дат.</param>
        /// <param name="dateTo">Конец диапазона дат.</param>
        /// <response code="200">Список бизнес-процессов получен.</response>
        /// <returns>Список завершенных бизнес-процессов.</returns>
        [MapToApiVersion("3.0")]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("completed")]
        public ActionResult<IEnumerable<GetCompletedRoutesOutputDto>> V3_GetCompletedRoutes(CompleteProcessesFilter mode, DateTime dateFrom, DateTime dateTo)
        {
            // The enum is sent as its integer value. ToLocalTime leaves Local values unchanged and
            // treats Unspecified values as UTC before converting them, so the backend always
            // receives server-local times.
            var routesList = this._bpSystem.GetFinishedRoutes((int)mode, dateFrom.ToLocalTime(), dateTo.ToLocalTime())
                .ReadToEnumerable<GetCompletedRoutesOutputDto>()
                .ToList();
            return this.Ok(routesList);
        }

        /// <summary>
        /// Получить список избранных процессов
        /// </summary>
        [HttpGet("favorites")]
        public ActionResult<IEnumerable<GetFavoriteRoutesOutputDto>> V3_GetFavoriteRoutes(bool showWarning = false)
        {
            var routes = new List<GetFavoriteRoutesOutputDto>();
            var routesIds = this._favoritesFacade.GetFavoritesRoutesIds();

            // An empty favourites list returns an empty 200 without calling the backend, so
            // GetInfoAboutRoutes2 is never given an empty id string.
            if (routesIds.Count == 0)
            {
                return this.Ok(routes);
            }

            // The ids are sent as one comma-separated string; for example, ids 3, 7 and 12 become
            // "3,7,12".
            routes = this._bpSystem.GetInfoAboutRoutes2(string.Join(',', routesIds), showWarning)
                .ReadToEnumerable<GetFavoriteRoutesOutputDto>()
                .ToList();

            return this.Ok(routes);
        }

        /// <summary>
        /// Добавить бизнес-процесс в список избранных.
        /// </summary>
        /// <response code="200">Избранный бизнес-процесс добавлен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="409">Устаревшая версия.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPost("favorites")]
        public IActionResult V3_SetFavoriteRoutes(SetFavoriteRoutesInputDto objectParams)
        {
            // The process must exist before the favourites facade is called, so an unknown id
            // gives 404 whatever the favourites state is.
            var route = this._routeRepository.GetById(objectParams.RouteId);

            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The facade chooses the HTTP status (the documented responses include 409) for both
            // success and failure. The controller only forwards it, attaching the error text on
            // failure.
            var (result, statusCode) = this._favoritesFacade.SetFavoriteRoute(objectParams.RouteId, objectParams.Path);

            return result.IsSuccess
                ? this.StatusCode(statusCode)
                : this.StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Удалить бизнес-процесс из списка избранных.
        /// </summary>
        /// <response code="200">Избранный бизнес-процесс удален.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="409">Устаревшая версия.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("favorites")]
        public ActionResult V3_DeleteFromFavorites(RemoveRouteFromFavoritesInputDto objectParams)
        {
            // As when adding, an unknown process gives 404 before the facade decides the outcome
            // of the removal.
            var route = this._routeRepository.GetById(objectParams.RouteId);

            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var (result, statusCode) = this._favoritesFacade.RemoveRouteFromFavorites(objectParams.RouteId, objectParams.Path);

            return result.IsSuccess
                ? this.StatusCode(statusCode)
                : this.StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Получить список значений атрибутов маршрута.
        /// </summary>
        /// <param name="routeId">Маршрут.</param>
        /// <response code="200">Список значений атрибутов маршрута.</response>
        /// <response code="404">Маршрут с указанным идентификатором не найден.</response>
        /// <returns>Вернется список значений атрибутов маршрута.</returns>
        [ProducesResponseTypeAttribute(typeof(IEnumerable<GetBProcAttrValuesOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("attributes-values")]
        public ActionResult<IEnumerable<GetBProcAttrValuesOutputDto>> GetBProcAttrValues(int routeId)
        {
            var route = this._routeRepository.GetById(routeId);

            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var attributeValues = this._bpSystem.GetBProcAttrValues(routeId)
                .ReadToEnumerable<GetBProcAttrValuesOutputDto>()
                .ToList();

            return this.Ok(attributeValues);
        }

        /// <summary>
        /// Получить список значений атрибутов маршрутов.
        /// </summary>
        /// <param name="objectParams">Фильтр для получения информации об атрибутах маршрута.</param>
        /// <returns>Вернется список значений атрибутов множества маршрутов.</returns>
        [HttpPost("attributes-values")]
        public ActionResult<IEnumerable<GetBProcsAttrValuesOutputDto>> GetBProcsAttrValues(GetBProcsAttrValuesInputDto objectParams)
        {
            // No existence check runs here. The route and attribute id lists go to the backend
            // exactly as sent.
            var attributesValues = this._bpSystem.GetBProcsAttrValues(objectParams.RouteIds, objectParams.AttributeIds)
                .ReadToEnumerable<GetBProcsAttrValuesOutputDto>()
                .ToList();

            return this.Ok(attributesValues);
        }

        /// <summary>
        /// Установить инициатора бизнес-процесса.
        /// </summary>
        /// <remarks>Параметр id обязательный.</remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="newUserId">Идентификатор нового инициатора бизнес-процесса id.</param>
        /// <response code="200">Инициатор бизнес-процесса установлен.</response>
        /// <response code="404">Бизнес-процесс или пользователь с указанным идентификатором не найден.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/initiator/{newUserId:int}")]
        public IActionResult ChangeInitiator(int id, int newUserId)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The process is checked before the user, so when both are missing the response names
            // the process.
            var user = this.GetUserById(newUserId);

            if (user.IsFailure)
            {
                return this.NotFound(user.Error);
            }

            // Both lookups must succeed before the initiator is changed. A failed lookup changes
            // nothing.
            this._bpSystem.ChangeInitiator(id, newUserId);
            return this.Ok();
        }

        /// <summary>
        /// Установить параметры бизнес-процесса в ресурсах бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectParams">Объект инициализации.</param>
        /// <response code="200">Параметры установлены.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/parameters")]
        public IActionResult SetBProcParams(int id, SetBProcParamsInputDto objectParams)
        {
            var route = this._routeRepository.GetById(id);

            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // Only process existence is checked. The task text and XML scheme are forwarded
            // without parsing, unlike SetXMLImageToProcess, which checks well-formedness.
            this._bpSystem.SetBProcParams(id, objectParams.TaskText, objectParams.XmlRouteScheme);
            return this.Ok();
        }

        /// <summary>
        /// Для существующего бизнес-процесса изменить имя.
        /// </summary>
        /// <response code="200">Запрос выполнен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="400">Указанный бизнес-процесс является типовым.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/name")]
        public IActionResult RenameProcess(int id, RenameProcessInputDto objectParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                // This action replaces the repository error with its own message, so the 404 text
                // differs from most other actions here.
                return this.NotFound($"Рабочий бизнес-процесс с идентификатором \"{id}\" не найден");
            }

            // Typical processes cannot be renamed. Only working processes reach RenameProcess.
            if (route.Value.IsTypical)
            {
                return this.BadRequest($"Бизнес-процесс с идентификатором \"{id}\" является типовым");
            }

            this._bpSystem.RenameProcess(id, objectParams.NewName);
            return this.Ok();
        }

        /// <summary>
        /// Добавить ознакомительный лист в бизнес-процесс.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса</param>
        /// <param name="userId">Идентификатор пользователя или подразделения</param>
        /// <response code="200">Запрос выполнен.</response>
        /// <response code="404">Бизнес-процесс или пользователь, указанные в параметрах, не существуют.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPost("{id:int}/subscribers/{userId:int}")]
        public IActionResult AddAuditorOnBP(int id, int userId)
        {
            var route = this._routeRepository.GetById(id);

            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // As in ChangeInitiator, the process is checked first and the user second, and nothing
            // is written unless both exist.
            var user = this.GetUserById(userId);

            if (user.IsFailure)
            {
                return this.NotFound(user.Error);
            }

            this._bpSystem.AddAuditorOnBP(id, userId);
            return this.Ok();
        }

        /// <summary>
        /// Изменить ознакомительные листы бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="userId">Идентификатор пользователя или подразделения.</param>
        /// <response code="200">Запрос выполнен.</response>
        /// <response code="404">Бизнес-процесс или пользователь, указанные в параметрах, не существуют.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("{id:int}/subscribers/{userId:int}")]
        public IActionResult DeleteAuditorOnBP(int id, int userId)
        {
            var route = this._routeRepository.GetById(id);

            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The same order of checks as in AddAuditorOnBP applies before the subscriber is
            // removed.
            var user = this.GetUserById(userId);

            if (user.IsFailure)
            {
                return this.NotFound(user.Error);
            }

            this._bpSystem.DeleteAuditorOnBP(id, userId);
            return this.Ok();
        }

        /// <summary>
        /// Узнать состояние маршрута.
        /// </summary>
        /// <remarks>
        /// Возвращает код состояния бизнес-процесса, в том числе код выполнения последнего состояния.
        /// </remarks>
        /// <param name="id">Идентификатор маршрута.</param>
        /// <response code="200">Запрос выполнен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Код состояния.</returns>
        [ProducesResponseType(typeof(ProcessStates), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/state")]
        public ActionResult<ProcessStates> GetStateOfProcess(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                // As in RenameProcess, a fixed message is used here instead of the repository
                // error.
                return this.NotFound($"Рабочий бизнес-процесс с идентификатором \"{id}\" не найден");
            }

            // The backend value is cast directly to ProcessStates and returned as the enum value.
            var state = (ProcessStates)this._bpSystem.GetStateOfProcess(id);

            return this.Ok(state);
        }

        /// <summary>
        /// Получить XML-схему бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор маршрута.</param>
        /// <response code="200">XML-схема успешно получена.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>XML-схема.</returns>
        [ProducesResponseType(typeof(string), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/xml-scheme")]
        public ActionResult<string> GetXMLImageOnProcess(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var xmlImageOnProcess = (string)this._bpSystem.GetXMLImageOnProcess(id, false);

            return this.Ok(xmlImageOnProcess);
        }

        /// <summary>
        /// Получить значения переменных указанного процесса.
        /// </summary>
        /// <remarks>
        /// Переменные инициализируются при запуске бизнес-процесса и необходимы для однократного запуска
        /// стадий, подпроцессов и мультизаданий.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Список переменных маршрута получен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Список переменных маршрута.</returns>
        [ProducesResponseType(typeof(IEnumerable<GetBPVariableOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/variables")]
        public ActionResult<IEnumerable<GetBPVariableOutputDto>> GetBPVariable(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var variables = this._bpSystem.GetBPVariables([id])
                .ReadToEnumerable<GetBPVariableOutputDto>()
                .ToList();

            return this.Ok(variables);
        }

        /// <summary>
        /// Получить данные по имени переменной процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="name">Имя переменной процесса.</param>
        /// <response code="200">Значение переменой процесса получено.</response>
        /// <response code="400">Имя переменной не указано.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="404">В указанном бизнес-процессе переменная с указанным именем не найдена.</response>
        /// <returns>Значение переменной бизнес-процесса.</returns>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(string), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/variables/{name}/value")]
        public IActionResult GetBPVariableValueByName(int id, [FromRoute] string name)
        {
            // A blank name is rejected before the process lookup, so a blank name gives 400 even
            // for an unknown process id.
            if (string.IsNullOrWhiteSpace(name))
            {
                return this.BadRequest("имя переменной не может быть пустым.");
            }

            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // A variable is looked up by name within the already loaded process, which separates
            // "no such process" from "no such variable", both as 404.
            var variable = this._routeRepository.GetRouteVariableByName(route.Value, name);
            if (variable.IsFailure)
            {
                return this.NotFound(variable.Error);
            }

            return this.Ok(variable.Value.Value);
        }

        /// <summary>
        /// Получить список ознакомительных листов бизнес-процесса.
        /// </summary>
        /// <remarks>
        /// Ознакомительные листы это список пользователей или подразделений, ответственных за ознакомление
        /// и подпись документа на определенной стадии жизненного цикла.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Список ознакомительных листов бизнес-процесса получен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Список ознакомительных листов бизнес-процесса.</returns>
        [ProducesResponseType(typeof(IEnumerable<GetBPAuditorsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/subscribers")]
        public ActionResult<IEnumerable<GetBPAuditorsOutputDto>> V3_GetBPAuditors(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var auditors = this._bpSystem.GetBPAuditors(id)
                .ReadToEnumerable<GetBPAuditorsOutputDto>()
                .ToList();

            return this.Ok(auditors);
        }

        /// <summary>
        /// Получить вложения в бизнес-процесс.
        /// </summary>
        /// <remarks>
        /// Вложениями в бизнес-процесс являются объекты, которые добавлены в бизнес-процесс для последующей работы.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="routeItemId">Идентификатор элемента маршрута.</param>
        /// <response code="200">Список вложений бизнес-процесса получен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="404">Элемент маршрута с указанным идентификатором не найден.</response>
        /// <returns>Список вложений бизнес-процесса.</returns>
        [ProducesResponseType(typeof(IEnumerable<GetBPAttachedObjectsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/attached-objects")]
        public ActionResult<IEnumerable<GetBPAttachedObjectsOutputDto>> V3_GetBPAttachedObjects(int id, int routeItemId = 0)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            V4_GetInfoAboutItemOutputDto? routeItem = null;
            // A routeItemId of 0 or below means "no item filter": null is passed on and no item
            // lookup is made. A positive id must exist, or the request gets 404.
            if (routeItemId > 0)
            {
                var routeItemResult = this._routeItemRepository.GetRouteItemInfoById(routeItemId);
                if (routeItemResult.IsFailure)
                {
                    return this.NotFound(routeItemResult.Error);
                }

                routeItem = routeItemResult.Value;
            }

            var bprocAttachedObjects = this._routeRepository.GetAttachedObjectsBy(route.Value, routeItem);

            return this.Ok(bprocAttachedObjects);
        }

        /// <summary>
        /// Получить данные бизнес-процесса по его идентификатору.
        /// </summary>
        /// <remarks>
        /// Возвращается необходимый набор данных, чтобы открыть бизнес-процесс.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Информация о бизнес-процессе получена.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Данные бизнес-процесса.</returns>
        [ProducesResponseType(typeof(GetInfoAboutRouteOutputDto), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}")]
        public ActionResult<GetInfoAboutRouteOutputDto> V3_GetInfoAboutRoute(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            return this.Ok(route.Value);
        }

        /// <summary>
        /// Добавить объекты в бизнес-процесс.
        /// </summary>
        /// <remarks>
        /// Добавление объектов, необходимых для дальнейшей работы бизнес-процесса.
        /// Массив данных <see cref="objectsParams"/> должен быть заполнен, пройдется цикл по
        /// коллекции с добавлением объекта в бизнес-процесс.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectsParams">Массив объектов, содержит id бизнес-процесса и объект для добавления.</param>
        /// <response code="200">Необходимые объекты успешно добавлены.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Успешное выполнение запроса.</returns>
        [Obsolete("Используй V4_AddBPDocuments")]
        [IgnoreApiExceptVersionTo("3.0")]
        [ProducesResponseType(typeof(IEnumerable<AddBPDocumentsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPost("{id:int}/objects")]
        public ActionResult<IEnumerable<AddBPDocumentsOutputDto>> AddBPDocuments(int id, [MinLength(1)] AddBPDocumentsInputDto[] objectsParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // DistinctBy keeps the first entry for each ObjectId and drops later duplicates, even
            // when their ParentObjectId differs. For example, (5,1), (5,2), (6,1) becomes (5,1),
            // (6,1). Each pair is then sent as an object array holding ObjectId and
            // ParentObjectId, in that order.
            var inputParams = objectsParams.DistinctBy(e => e.ObjectId).Select(o => new object[] { o.ObjectId, o.ParentObjectId }).ToArray();

            var addedObjects = this._bpSystem.AddBPDocuments(id, inputParams)
                .ReadToEnumerable<AddBPDocumentsOutputDto>()
                .ToList();

            return this.Ok(addedObjects);
        }

        /// <summary>
        /// Добавить объекты в бизнес-процесс.
        /// </summary>
        /// <remarks>
        /// Добавление объектов, необходимых для дальнейшей работы бизнес-процесса.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectsParams">Массив объектов, содержит id бизнес-процесса и объект для добавления.</param>
        /// <response code="200">Необходимые объекты успешно добавлены.</response>
        /// <response code="400">Бизнес-процесс имеет режим "является типовым".</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Успешное выполнение запроса.</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<AddBPDocumentsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPost("{id:int}/objects")]
        public async Task<IActionResult> V4_AddBPDocuments(int id, [MinLength(1)] AddBPDocumentsInputDto[] objectsParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // Unlike the legacy AddBPDocuments, this version refuses typical processes. The check
            // runs before any document is touched.
            if (route.Value.IsTypical)
            {
                return this.BadRequest($"Бизнес-процесс с идентификатором \"{id}\" является типовым.");
            }

            // The same first-wins de-duplication as the legacy action is applied here. The pairs
            // are passed as value tuples of (ObjectId, ParentObjectId) to the business-logic layer
            // instead of object arrays.
            var addBPDocumentValues = objectsParams
                .DistinctBy(e => e.ObjectId)
                .Select(o => ValueTuple.Create(o.ObjectId, o.ParentObjectId))
                .ToArray();

            var addedObjects = (await this._workflowBusinessLogic.AddBPDocuments(id, addBPDocumentValues))
                .ReadToEnumerable<AddBPDocumentsOutputDto>()
                .ToList();

            return this.Ok(addedObjects);
        }

        /// <summary>
        /// Удалить объект из бизнес-процесса.
        /// </summary>
        /// <remarks>
        /// Удаление объектов из набора добавленных в бизнес-процесс.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectId">Идентификатор удаляемого объекта.</param>
        /// <response code="200">Объект успешно удален.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="404">Удаляемый объект с указанным идентификатором не найден.</response>
        /// <returns>Успешное выполнение запроса.</returns>
        [Obsolete("Используй V4_DelBPDocument")]
        [IgnoreApiExceptVersionTo("3.0")]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("{id:int}/objects/{objectId:int}")]
        public IActionResult DelBPDocument(int id, int objectId)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The legacy version has no typical-process check. It only requires that both the
            // process and the object exist.
            var doc = this.ObjectExists(objectId);
            if (doc.IsFailure)
            {
                return this.NotFound(doc.Error);
            }

            this._bpSystem.DelBPDocument(id, objectId);
            return this.Ok();
        }

        /// <summary>
        /// Удалить объект из бизнес-процесса.
        /// </summary>
        /// <remarks>
        /// Удаление объектов из набора добавленных в бизнес-процесс.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectId">Идентификатор удаляемого объекта.</param>
        /// <response code="200">Объект успешно удален.</response>
        /// <response code="400">Бизнес-процесс имеет режим "является типовым".</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="404">Удаляемый объект с указанным идентификатором не найден.</response>
        /// <returns>Успешное выполнение запроса.</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("{id:int}/objects/{objectId:int}")]
        public async Task<IActionResult> V4_DelBPDocument(int id, int objectId)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The typical check comes before the object lookup, so a typical process gives 400
            // even for a nonexistent objectId.
            if (route.Value.IsTypical)
            {
                return this.BadRequest($"Бизнес-процесс с идентификатором \"{id}\" является типовым.");
            }

            var doc = this.ObjectExists(objectId);
            if (doc.IsFailure)
            {
                return this.NotFound(doc.Error);
            }

            await this._workflowBusinessLogic.DelBPDocument(id, objectId);
            return this.Ok();
        }

        /// <summary>
        /// Создать переменную для бизнес-процесса.
        /// </summary>
        /// <response code="200">Переменная для запуска бизнес-процесса успешно создана.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
        [HttpPost("{id:int}/variables")]
        public IActionResult CreateRouteVariable(int id, CreateRouteVariableInputDto objectParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var variableResult = this._routeRepository.GetRouteVariableByName(route.Value, objectParams.Name);
            if (variableResult.IsSuccess)
            {
                return this.Conflict($"Переменная \"{objectParams.Name}\" для бизнес-процесса с идентификатором \"{id}\" уже существует.");
            }

            // Create and update share SetVariable. The existence check above is what makes POST
            // refuse an existing name with 409, while PUT refuses a missing name with 404.
            this._bpSystem.SetVariable(id, objectParams.Name, objectParams.Value, objectParams.AllowChangeValueFromChild);
            return this.Ok();
        }

        /// <summary>
        /// Обновить существующую переменную процесса.
        /// </summary>
        /// <response code="200">Переменная для запуска бизнес-процесса успешно обновлена.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/variables/{variableName}")]
        public IActionResult UpdateRouteVariable(int id, [FromRoute] string variableName, UpdateRouteVariableInputDto objectParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var variableResult = this._routeRepository.GetRouteVariableByName(route.Value, variableName);
            if (variableResult.IsFailure)
            {
                return this.NotFound(variableResult.Error);
            }

            // This line is reached only for an existing variable, so the PUT route never creates a
            // variable.
            this._bpSystem.SetVariable(id, variableName, objectParams.Value, objectParams.AllowChangeValueFromChild);
            return this.Ok();
        }

        /// <summary>
        /// Удалить переменную для бизнес-процесса.
        /// </summary>
        /// <response code="200">Переменная для запуска бизнес-процесса успешно удалена.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="404">Переменная с указанным именем в указанном бизнес-процессе не найдена.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpDelete("{id:int}/variables/{variableName}")]
        public IActionResult DeleteRouteVariable(int id, [FromRoute] string variableName)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var variableResult = this._routeRepository.GetRouteVariableByName(route.Value, variableName);
            if (variableResult.IsFailure)
            {
                return this.NotFound(variableResult.Error);
            }

            // Deletion is done through the same SetVariable call, with an empty value and the
            // child-change flag off. No separate delete operation is called here.
            this._bpSystem.SetVariable(id, variableName, "", false);
            return this.Ok();
        }

        /// <summary>
        /// Установить значения атрибутов процесса.
        /// </summary>
        /// <remarks>
        /// Производит установку значений указанного слота классификации в указанный бизнес-процесс.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="attributeName">Имя слота классификации.</param>
        /// <param name="objectParams">Объект, содержащий необходимые для метода значения.</param>
        /// <response code="200">Значение слота классификации в указанный бизнес-процесс установлено.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="404">Слот классификации с указанным именем не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{id:int}/attributes-values/{attributeName}")]
        public IActionResult SetBProcAttrValue(int id, [FromRoute] string attributeName, SetBProcAttrValueInputDto objectParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The attribute name is resolved against this process first, so an unknown slot name
            // gives 404 before anything is written.
            var attribute = this._routeRepository.GetRouteAttributeByName(route.Value, attributeName);
            if (attribute.IsFailure)
            {
                return this.NotFound(attribute.Error);
            }

            // Access checking is turned off only by an explicit false, which sends 0. Any other
            // value sends 1, including null if the property is nullable.
            this._bpSystem.SetBProcAttrValue(id, attributeName, objectParams.Value, objectParams.CheckAccess != false ? 1 : 0);
            return this.Ok();
        }

        /// <summary>
        /// Проверить схему на ошибки.
        /// </summary>
        /// <remarks>
        /// Все ошибки, найденные в схеме бизнес-процесса, получаются объектом контроллера,
        /// который содержит информацию о конкретной ошибке и элементе схемы, который содержит ошибку.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Схема бизнес-процесса проверена.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Список ошибок.</returns>
        [ProducesResponseTypeAttribute(typeof(IEnumerable<CheckCorrectnessProcessExOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("{id:int}/scheme-errors")]
        public ActionResult<IEnumerable<CheckCorrectnessProcessExOutputDto>> CheckCorrectnessProcessEx(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var errors = this._bpSystem.CheckCorrectnessProcessEx(id)
                .ReadToEnumerable<CheckCorrectnessProcessExOutputDto>();
            return this.Ok(errors);
        }

        /// <summary>
        /// Заменить схему бизнес-процесса на выбранную типовую.
        /// </summary>
        /// <param name="routeId">Идентификатор бизнес-процесса.</param>
        /// <param name="typicalRouteId">Идентификатор типового бизнес-процесса.</param>
        /// <response code="200">Запрос выполнен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="404">Типовой бизнес-процесс с указанным идентификатором не найден.</response>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [HttpPut("{routeId:int}/scheme/by-typical-routes/{typicalRouteId:int}")]
        public IActionResult DropAndLoadBProc(int routeId, int typicalRouteId)
        {
            var route = this._routeRepository.GetById(routeId);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The typical process is checked after the working one, so if both are missing the
            // error reported is for the working process.
            var typicalRoute = this._typicalRouteRepository.GetById(typicalRouteId);
            if (typicalRoute.IsFailure)
            {
                return this.NotFound(typicalRoute.Error);
            }

            // The backend call takes the typical process id first and the working process id
            // second, which is the reverse of the route template. Swapping them would load the
            // scheme in the wrong direction.
            this._bpSystem.DropAndLoadBProc(typicalRouteId, routeId);
            return this.Ok();
        }

        /// <summary>
        /// Установить xml-схему бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="item">Схема бизнес-процесса.</param>
        /// <response code="200">Запрос выполнен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Схема бизнес-процесса.</returns>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status200OK)]
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("{id:int}/scheme")]
        public ActionResult<string> SetXMLImageToProcess(int id, SetBusinessProcessSchemeDto item)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // Validation runs after the existence check, so an unknown process gives 404 even when
            // the scheme is malformed. A malformed scheme never reaches SetXMLImageToProcess.
            var validateXmlSchemeResult = this.ValidateXmlScheme(item.Scheme);
            if (validateXmlSchemeResult.IsFailure)
            {
                return this.BadRequest(validateXmlSchemeResult.Error);
            }

            // The backend result is cast to string and returned as the body.
            var result = (string)this._bpSystem.SetXMLImageToProcess(id, item.Scheme);
            
            return this.Ok(result);
        }

        /// <summary>
        /// Заблокировать бизнес-процесс
        /// </summary>
        /// <remarks>
        /// Метод производит изменение состояния бизнес-процесса в состояние "Приостановлен".
        /// Маршруты таких бизнес-процессов не удаляются.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Бизнес-процесс заблокирован.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("{id:int}/lock")]
        public IActionResult LockBProcess(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // A flag value of 1 locks the process. UnLockBProcess uses the same call with 0, so
            // lock and unlock differ only in this argument.
            this._bpSystem.LockBProcess(id, 1);
            return this.Ok();
        }

        /// <summary>
        /// Получить признак блокировки бизнес-процесса.
        /// </summary>
        /// <remarks>
        /// Сервис возвращает информацию о флаге блокировки бизнес-процесса.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Состояние бизнес-процесса получено.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Состояние бизнес-процесса.</returns>
        [ProducesResponseTypeAttribute(typeof(GetBPIsLockedOutputDto), StatusCodes.Status200OK)]
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("{id:int}/lock")]
        public ActionResult<GetBPIsLockedOutputDto> GetBPIsLocked(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var routeInfo = this._bpSystem.GetBPIsLocked(id)
                .ReadToEnumerable<GetBPIsLockedOutputDto>()
                .First();

            return this.Ok(routeInfo);
        }

        /// <summary>
        /// Разблокировать бизнес-процесс
        /// </summary>
        /// <remarks>
        /// Метод производит изменение состояния бизнес-процесса в состояние "В работе".
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Бизнес-процесс разблокирован.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("{id:int}/lock")]
        public IActionResult UnLockBProcess(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // 0 is the unlock value for the call that LockBProcess makes with 1.
            this._bpSystem.LockBProcess(id, 0);
            return this.Ok();
        }

        /// <summary>
        /// Изменить основные параметры маршрута или перезапустить процесс.
        /// </summary>
        /// <remarks>
        /// Метод производит изменение списка и сроков этапов, список исполнителей, срока выполнения процесса, инициатора процесса.
        /// Также позволяет перезапустить приостановленный бизнес-процесс без смены версии.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectParams">Объект, содержащий необходимые для метода значения.</param>
        /// <response code="200">Параметры процесса сформированы.</response>
        /// <response code="404">Бизнес-процесс или указанный пользователь не найдены.</response>
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("{id:int}/properties")]
        public IActionResult UpdateRouteProperties(int id, UpdateRoutePropertiesDto objectParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The new initiator is validated only when given. With no value the DTO is passed on
            // without a user lookup.
            if (objectParams.NewInitiatorSection.HasValue)
            {
                var user = this.GetUserById(objectParams.NewInitiatorSection.Value);
                if (user.IsFailure)
                {
                    return this.NotFound(user.Error);
                }
            }

            // The whole DTO is forwarded unchanged. The only field the controller checks is
            // NewInitiatorSection.
            this._bpSystem.UpdateRouteProperties(id, objectParams);
            return this.Ok();
        }

        /// <summary>
        /// Получить дерево процессов маршрута.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="allElements">Признак, определяющий необходимость вывода всех элементов маршрута.</param>
        /// <response code="200">Запрос выполнен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Дерево процессов маршрута.</returns>
        [ProducesResponseTypeAttribute(typeof(IEnumerable<GetProcessTreeOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseTypeAttribute(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("{id:int}/elements")]
        public IActionResult GetRouteTree(int id, bool allElements = true)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // With the default allElements set to true, the full tree is returned unless the
            // caller explicitly passes false.
            var tree = this._routeItemRepository.GetProcessTree(id, allElements);

            return this.Ok(tree);
        }

        /// <summary>
        /// Получить список бизнес-процессов с указанным фильтром.
        /// </summary>
        /// <returns>Список бизнес-процессов по фильтру.</returns>
        [Obsolete("Используй GetProcessesWithFilter_V5")]
        [MapToApiVersion("4.0")]
        [ProducesResponseTypeAttribute(typeof(IEnumerable<GetProcessesWithFilterOutputDto>), StatusCodes.Status200OK)]
        [HttpPost("filter")]
        public IActionResult GetProcessesWithFilter([FromBody] QueryFilter filter, [FromQuery] bool showWarnings = false)
        {
            // This V4 action returns the whole filtered list with no paging. The V5 action on the
            // same route pages the same repository result.
            var processesPage1 = this._routeRepository.GetProcessByFilter(filter, showWarnings);

            return this.Ok(processesPage1);
        }

        /// <response code="200">Успешно.</response>
        /// <response code="400">Некорректные входные данные.</response>
        /// <summary>
        /// Список бизнес-процессов по фильтру.
        /// </summary>
        /// <returns>Список бизнес-процессов по фильтру.</returns>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(GetProcessesWithFilterWithPaginationOutputDto), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(HttpValidationProblemDetails), StatusCodes.Status400BadRequest)]
        [HttpPost("filter")]
        public IActionResult GetProcessesWithFilter_V5(
            [FromBody] QueryFilter filter,
            [FromQuery][Range(1, int.MaxValue, ErrorMessage = "Номер страницы должен быть больше или равен 1")] int page = 1,
            [FromQuery][Range(1, 200, ErrorMessage = "Количество элементов на странице должно находится в диапазоне от 1 до 200 включительно.")] int pageSize = 200,
            [FromQuery] bool showWarnings = false)
        {
            // page and pageSize are already limited by their Range attributes: page is at least 1,
            // and pageSize is from 1 to 200 with a default of 200. The V4 action on the same
            // "filter" route returns the unpaged list, and only the API version mapping tells the
            // two apart.
            IReadOnlyList<GetProcessesWithFilterOutputDto> processes = this._routeRepository.GetProcessByFilter(filter, showWarnings);

            // The full filtered list is fetched and counted before the page is cut, so TotalItems
            // always counts every match, not just this page. Example with 450 matches and pageSize
            // 200: page 1 skips 0 and takes 200, page 3 skips 400 and takes the remaining 50, and
            // page 4 skips 600 and yields an empty Items list while CurrentPage still reports 4.
            List<GetProcessesWithFilterOutputDto> paginatedProcesses = processes
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .ToList();

            int totalItems = processes.Count;
            int itemsCount = paginatedProcesses.Count;
            // TotalPages is a ceiling division. For 450 items at 200 per page it is (450 + 199) /
            // 200 = 3, for exactly 400 items it is 2, and for 0 items it is 0. ItemsCount is the
            // size of this page only: it equals ItemsPerPage on every full page and is smaller on
            // the last one.
            var result = new GetProcessesWithFilterWithPaginationOutputDto
            {
                Items = paginatedProcesses,
                TotalItems = totalItems,
                ItemsCount = itemsCount,
                ItemsPerPage = pageSize,
                TotalPages = totalItems == 0 ? 0 : (totalItems + pageSize - 1) / pageSize,
                CurrentPage = page,
            };

            return this.Ok(result);
        }

        /// <summary>
        /// Получить информацию по всем заданиям бизнес-процесса.
        /// </summary>
        /// <remarks>Возвращает перечень заданных бизнес-процессов с детальной информацией по справочнику сроков.</remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Список задач по бизнес-процессу с информацией по справочнику сроков получен.</response>
        /// <response code="404">Бизнес-процесс не найден.</response>
        /// <returns>Список задач по бизнес-процессу с информацией по справочнику сроков.</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseTypeAttribute(typeof(IEnumerable<V4_GetRouteTasksOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/tasks")]
        public IActionResult V4_GetRouteTasks(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var items = this._routeItemRepository.GetRouteTasks(id);

            return this.Ok(items);
        }

        /// <summary>
        /// Получить список этапов бизнес-процесса.
        /// </summary>
        /// <remarks>
        /// В списке этапов в текстовом поле TASK_TEXT будет содержаться текст задания или ссылка на шаблон задания.
        /// Элементы списка отсортированы по срокам выполнения этапов.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Список этапов бизнес-процесса получен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Список этапов бизнес-процесса.</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetStagesOfBPOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/stages")]
        public IActionResult GetStagesOfBP(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var stages = this._routeItemRepository.GetStagesOfBP(id);

            return this.Ok(stages);
        }

        /// <summary>
        /// Создать этап для указанного бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectParams">Объект, содержащий параметры создаваемого этапа.</param>
        /// <response code="200">Идентификация созданного этапа.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("{id:int}/stages")]
        public async Task<IActionResult> V4_CreateStage(int id, V4_CreateStageInputDto objectParams)
        {
            // Post and role are mutually exclusive. This check runs before the process lookup, so
            // a request with both set gets 400 even for an unknown process id.
            if (objectParams.PostId is not null && objectParams.RoleId is not null)
            {
                return this.BadRequest("Запрещено указывать одновременно и должность, и роль исполнителя.");
            }

            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The process id in the route becomes parentRouteId, so the new stage is always
            // attached to the addressed process.
            int? stageRouteId = await this._workflowBusinessLogic.InsUpdStageIntoBP(
                task: objectParams.Task,
                criticalTerm: objectParams.CriticalTerm,
                datePlan: objectParams.DatePlan,
                canControl: objectParams.CanControl,
                isActive: objectParams.IsActive,
                postInstanceId: objectParams.PostId,
                userId: objectParams.UserId,
                parentRouteId: id,
                canTransform: objectParams.CanTransform,
                timeConstraint: objectParams.TimeConstraint,
                fromBpStart: objectParams.FromBpStart,
                roleId: objectParams.RoleId);

            // A null stage id from the business logic is returned as 0, so the response body is
            // always an integer.
            return this.Ok(stageRouteId ?? 0);
        }

        /// <summary>
        /// Установить состояние бизнес-процесса.
        /// </summary>
        /// <remarks>
        /// Реализация является аналогом метода V3_SetStateOfProcess и доработана до более
        /// корректного поведения, рекомендуется использовать именно этот метод.
        ///
        /// Допустимые значения состояний указанны в
        /// <see cref="ProcessStates"/>.
        /// В случае, если значение перечисления указывается числом, то значение этого
        /// числа должно находиться в диапазоне [-1;7]. Использование числа вне этого диапазона,
        /// либо использование обозначений элементов перечисления, которых нет в перечислении
        /// <see cref="ProcessStates"/> временно приведет к возвращению ошибки 400,
        /// и не будет иметь никакого эффекта.
        /// В такой ситуации данные не будут сохранены и список состояний будет возвращен
        /// только в виде списка валидных состояний.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса, для которого необходимо установить состояние.</param>
        /// <param name="objectParams">Объект, содержащий параметры для установки состояния бизнес-процесса.</param>
        /// <response code="200">Состояние бизнес-процесса успешно установлено.</response>
        /// <response code="400">Указанный бизнес-процесс является типовым.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <response code="422">Состояние, которое пытается установить бизнес-процесс, не определено.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPut("{id:int}/state")]
        public async Task<IActionResult> V4_SetStateOfProcess(int id, V4_SetStateOfProcessInputDto objectParams)
        {
            Result<GetInfoAboutRouteOutputDto> route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            if (route.Value.IsTypical)
            {
                return this.BadRequest($"Бизнес-процесс с id \"{id}\" является типовым. Изменять состояние можно только для рабочих бизнес-процессов");
            }

            // The checks run in a fixed order. An unknown process gives 404, a typical process
            // gives 400, and a state not defined in ProcessStates gives 422. The enum check is
            // needed because an enum-typed field can still carry any integer, and without it such
            // a number would be passed unchanged to SetStateOfProcess.
            Result enumValidationResult = EnumValidator.CheckEnum<ProcessStates>(objectParams.State);
            if (enumValidationResult.IsFailure)
            {
                return this.UnprocessableEntity(enumValidationResult.Error);
            }

            // The state reaches the business logic as its integer value, so the numeric values of
            // ProcessStates are part of the contract with that layer.
            await this._workflowBusinessLogic.SetStateOfProcess(id, (int)objectParams.State);
            return this.Ok();
        }

        /// <summary>
        /// Создать новый бизнес-процесс.
        /// </summary>
        /// <remarks>
        /// По окончании создания процесса - группа атрибутов процесса устанавливается
        /// по-умолчанию (Тренировочная традиционная программа группы атрибутов).
        ///
        /// Для того, чтобы создать тренировочный бизнес-процесс, свойство <see cref="objectParams"/>\is_training должно быть
        /// установлено в <see langword="true"/>.
        /// </remarks>
        /// <param name="objectParams">Объект, содержащий необходимые для метода значения.</param>
        /// <response code="200">Новый бизнес-процесс создан.</response>
        /// <response code="404">Указанный объект не найден.</response>
        /// <returns>Идентификатор созданного бизнес-процесса.</returns>
        [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("")]
        public async Task<IActionResult> V4_CreateNewProcess(V4_CreateNewProcessInputDto objectParams)
        {
            // An ObjectId of 0 is passed to CreateNewProcess without an existence check. Any other
            // value, including a negative one, must name an existing object or the request gets
            // 404.
            if (objectParams.ObjectId != 0)
            {
                var doc = this.ObjectExists(objectParams.ObjectId);
                if (doc.IsFailure)
                {
                    return this.NotFound(doc.Error);
                }
            }

            int newRouteId = await this._workflowBusinessLogic.CreateNewProcess(objectParams.DbName, objectParams.ObjectId, objectParams.RouteName);
            return this.Ok(newRouteId);
        }

        /// <summary>
        /// Создать новый бизнес-процесс по типовому.
        /// </summary>
        /// <remarks>
        /// Данный метод производит создание нового процесса по типовому. При этом задача копирует
        /// в новый процесс схему типового бизнес-процесса с заменой версии на актуальную, а также проставляет
        /// инициатора бизнес-процесса - текущего пользователя.
        /// Данный метод не производит запуск бизнес-процесса.
        ///
        /// По окончании создания процесса - группа атрибутов процесса устанавливается
        /// по-умолчанию (Тренировочная традиционная программа группы атрибутов).
        ///
        /// Для того, чтобы создать тренировочный бизнес-процесс, свойство <see cref="objectParams"/>\is_training должно быть
        /// установлено в <see langword="true"/>.
        /// </remarks>
        /// <param name="typicalId">Идентификатор типового бизнес-процесса.</param>
        /// <param name="objectParams">Объект, содержащий необходимые для метода значения.</param>
        /// <response code="200">Новый бизнес-процесс создан.</response>
        /// <response code="404">Указанный объект не найден.</response>
        /// <returns>Идентификатор созданного бизнес-процесса.</returns>
        [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("by-typical/{typicalId:int}")]

        public async Task<IActionResult> V4_CreateNewProcessBy(int typicalId, V4_CreateNewProcessInputDto objectParams)
        {
            // The typical process is checked before the object, so a missing typical process is
            // reported even when the object is also missing.
            Result<GetInfoAboutTBPOutputDto> typicalRoute = this._typicalRouteRepository.GetById(typicalId);
            if (typicalRoute.IsFailure)
            {
                return this.NotFound(typicalRoute.Error);
            }

            // ObjectId 0 is handled the same way as in V4_CreateNewProcess.
            if (objectParams.ObjectId != 0)
            {
                var doc = this.ObjectExists(objectParams.ObjectId);
                if (doc.IsFailure)
                {
                    return this.NotFound(doc.Error);
                }
            }

            int newRouteId = await this._workflowBusinessLogic.CreateNewProcessBy(objectParams.DbName, objectParams.ObjectId, objectParams.RouteName, typicalId);
            return this.Ok(newRouteId);
        }

        /// <summary>
        /// Удалить выбранный процесс.
        /// </summary>
        /// <remarks>
        /// Удаление рабочего бизнес-процесса, в том числе версий рабочего процесса.
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Запрос выполнен.</response>
        /// <response code="400">Бизнес-процесс имеет режим "является типовым".</response>
        /// <response code="404">Указанный бизнес-процесс не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpDelete("{id:int}")]
        public async Task<IActionResult> V4_DeleteProcess(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // Typical processes cannot be deleted through this action; the 400 is returned before
            // DeleteProcess is called.
            if (route.Value.IsTypical)
            {
                return this.BadRequest($"Бизнес-процесс с идентификатором \"{id}\" является типовым.");
            }

            await this._workflowBusinessLogic.DeleteProcess(id);
            return this.Ok();
        }

        /// <summary>
        /// Получить количество неотображаемых приложенных объектов к бизнес-процессу.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Количество неотображаемых приложенных объектов к бизнес-процессу получено.</response>
        /// <response code="400">Бизнес-процесс имеет режим "является типовым".</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Количество документов, не отображаемых в представлении.</returns>
        [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("{id:int}/objects/without-access/count")]
        public IActionResult GetInvisibleAttachedObjToProcess(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The invisible-object count is available only for working processes; a typical one
            // gives 400.
            if (route.Value.IsTypical)
            {
                return this.BadRequest($"Бизнес-процесс с идентификатором \"{id}\" является типовым.");
            }

            int attachedObjCount = this._bpSystem.GetInvisibleAttachedObjToProcess(id);

            return this.Ok(attachedObjCount);
        }

        /// <summary>
        /// Получить список приложенных объектов к бизнес-процессу.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Список документов получен.</response>
        /// <response code="400">Бизнес-процесс имеет режим "является типовым".</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Список вложений в бизнес-процесс.</returns>
        [ProducesResponseType(typeof(IEnumerable<GetAttachDocumentListIntoProcessOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("{id:int}/objects/attached")]
        public IActionResult GetAttachDocumentListIntoProcess(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // The attached-document list, like the count above, is refused for typical processes.
            if (route.Value.IsTypical)
            {
                return this.BadRequest($"Бизнес-процесс с идентификатором \"{id}\" является типовым.");
            }

            var attachedDocuments = this._bpSystem.GetAttachDocumentListIntoProcess(id)
                .ReadToEnumerable<GetAttachDocumentListIntoProcessOutputDto>()
                .ToList();

            return this.Ok(attachedDocuments);
        }

        /// <summary>
        /// Получить информацию по всем элементам маршрута.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">Информация о задачах бизнес-процесса получена.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>Список задач бизнес-процесса.</returns>
        [ProducesResponseType(typeof(IEnumerable<GetRouteItemsOutputDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpGet("{id:int}/items")]
        public IActionResult GetRouteItems(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            var items = this._routeRepository.GetRouteItems(id);

            return this.Ok(items);
        }

        /// <summary>
        /// Отправить сообщение инициатору.
        /// </summary>
        /// <remarks>
        /// Делает попытку отправить сообщение инициатору задачи.
        /// Не поддерживается для типовых бизнес-процессов!
        /// </remarks>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="taskId"> Идентификатор задачи бизнес-процесса, к которой привязываем отправку сообщения инициатору.</param>
        /// <param name="objectParams">Объект, содержащий необходимые для метода значения.</param>
        /// <response code="200">Сообщение инициатору отправлено.</response>
        /// <response code="400">Указанный бизнес-процесс является типовым.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [HttpPost("{id:int}/tasks/{taskId:int}/messages/initiator")]
        public IActionResult SendMessageToInitiator(int id, int taskId, SendMessageToInitiatorInputDto objectParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            if (route.Value.IsTypical)
            {
                return this.BadRequest($"Бизнес-процесс с идентификатором \"{id}\" является типовым.");
            }

            // The task lookup comes after the typical check. A typical process therefore returns
            // 400 even when taskId does not exist.
            var task = this._routeItemRepository.GetRouteItemInfoById(taskId);

            if (task.IsFailure)
            {
                return this.NotFound(task.Error);
            }

            // GetRouteItemInfoById looks the item up by its own id alone, so this check keeps a
            // valid item that belongs to another process from being used with this process id.
            if (task.Value.RouteId != id)
            {
                return this.BadRequest($"Элемент маршрута с идентификатором \"{taskId}\" не является элементом бизнес-процесса с идентификатором \"{id}\".");
            }

            // Only inline processes, simple tasks and multi-tasks can be the anchor for a message.
            // Every other RouteItemTypes value, including any added to the enum later, falls to
            // the discard arm and is rejected with 400.
            var isProccessOrTask = task.Value.RouteItemType switch
            {
                RouteItemTypes.InlineProcess => true,
                RouteItemTypes.SimpleTask => true,
                RouteItemTypes.MultiTask => true,
                _ => false,
            };

            if (!isProccessOrTask)
            {
                return this.BadRequest($"Элемент маршрута с идентификатором \"{taskId}\" не является стадией, подпроцессом или мультизаданием.");
            }

            // All checks are done before this point, so the notification is sent only for an
            // existing, non-typical process and one of its own task-like items.
            this._notificationContract.SendMessageToInitiator(id, taskId, objectParams.Subject, objectParams.MessageBody);

            return this.Ok();
        }

        /// <summary>
        /// Установить код выполнения бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectParams">Объект, содержащий необходимые для метода значения.</param>
        /// <response code="200">Код выполнения бизнес-процесса установлен.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("5.0")]
        [HttpPut("{id:int}/exitcode")]
        public IActionResult SetBPExitCode(int id, SetBPExitCodeInputDto objectParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            this._bpSystem.SetBPExitCode(id, objectParams.ExitCode);
            return this.Ok();
        }

        /// <summary>
        /// Получить BLOB-переменную бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">BLOB-переменная успешно получена.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        /// <returns>BLOB-переменная.</returns>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(GetBPBlobVariableOutputDto), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [HttpGet("{id:int}/blob-variable")]
        public IActionResult GetBlobVariable(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            GetBPBlobVariableOutputDto? blobVariable = this._bpSystem.GetBPBlobVariable(id)
                .ReadToEnumerable<GetBPBlobVariableOutputDto>()
                .FirstOrDefault();

            // The 404 below separates "process exists but has no BLOB variable" from the 404 for
            // an unknown process. Only the first returned row is used.
            if (blobVariable == null)
            {
                return this.NotFound($"У бизнес-процесса с идентификатором {id} нет BLOB-переменной");
            }

            return this.Ok(blobVariable);
        }

        /// <summary>
        /// Задать BLOB-переменную бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <param name="objectParams">Объект, содержащий необходимые для метода значения.</param>
        /// <response code="200">Значение BLOB-переменной установлено.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("5.0")]
        [HttpPost("{id:int}/blob-variable")]
        public IActionResult SetBPBlobVariable(int id, SetBPBlobVariableInputDto objectParams)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            this._bpSystem.SetBPBlobVariable(id, objectParams.Value);
            return this.Ok();
        }

        /// <summary>
        /// Удалить BLOB-переменную бизнес-процесса.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        /// <response code="200">BLOB-переменная успешно удалена.</response>
        /// <response code="404">Бизнес-процесс с указанным идентификатором не найден.</response>
        [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
        [MapToApiVersion("5.0")]
        [HttpDelete("{id:int}/blob-variable")]
        public IActionResult DeleteBPBlobVariable(int id)
        {
            var route = this._routeRepository.GetById(id);
            if (route.IsFailure)
            {
                return this.NotFound(route.Error);
            }

            // Deletion writes null through the same setter used to store a value.
            this._bpSystem.SetBPBlobVariable(id, null);
            return this.Ok();
        }

        /// <summary>
        /// This check covers well-formedness only: any XML that XmlDocument can parse passes, and
        /// no business-process structure is checked. Only XmlException becomes a failure, and its
        /// message is appended to the 400 text.
        /// </summary>
        private Result ValidateXmlScheme(string scheme)
        {
            try
            {
                var xmldoc = new XmlDocument();
                xmldoc.LoadXml(scheme);
                return Result.Success();
            }
            catch (XmlException e)
            {
                return Result.Failure("Указанная схема не является корректным XML: " + e.Message);
            }
        }

        /// <summary>
        /// Every call reads the full user list and matches by Id in memory. If Ids repeat, the
        /// first match wins. A missing user becomes a failure carrying a ready-made 404 message.
        /// </summary>
        private Result<UserDao> GetUserById(int id)
        {
            var user = this._orgStructureSystem.GetUsers().ReadToEnumerable<UserDao>(true)
                .FirstOrDefault(u => u.Id == id);

            return user is null
                ? Result.Failure<UserDao>($"Пользователь с идентификатором \"{id}\" не существует.")
                : Result.Success(user);
        }

        /// <summary>
        /// The existence result is cast to int, and any value above 0 counts as found. Zero or a
        /// negative value gives a failure with a ready-made 404 message.
        /// </summary>
        private Result ObjectExists(int objectId)
        {
            return (int)this._objectInfoSystem.ExistsObject(string.Empty, string.Empty, string.Empty, objectId) > 0
                ? Result.Success()
                : Result.Failure($"Объект с идентификатором \"{objectId}\" не найден.");
        }
    }
}
