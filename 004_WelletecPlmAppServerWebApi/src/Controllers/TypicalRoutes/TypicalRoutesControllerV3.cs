/*
 * Exposes typical routes and their groups over HTTP under api/v{version}/TypicalRoutes. The
 * controller declares versions 3.0, 4.0 and 5.0: actions without MapToApiVersion are served in all
 * three, most actions are limited to 4.0 and 5.0, and the role and post lookups are limited to
 * 5.0. Each action follows the same path: validate an enum query value where one is taken, confirm
 * the target route or group exists through the matching repository, then call a workflow contract
 * or the repository and wrap the outcome in an HTTP result. A failed lookup becomes 404 carrying
 * the repository's error text, and a rejected enum becomes 422; both are returned before any
 * contract call. The four injected collaborators are read-only fields and are the only state the
 * actions share.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes;

/// <summary>
/// Контроллер типовых маршрутов
/// </summary>
[Tags("TypicalRoutes")]
[Route("api/v{version:apiVersion}/TypicalRoutes")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class TypicalRoutesControllerV3:ApiController
{
    /// <summary>
    /// Workflow contract for typical routes. It serves child listings, rights queries, access
    /// levels, rights derivation, state changes and the role and post lookups.
    /// </summary>
    private readonly ITBPContract _typicalRoutesSystem;
    /// <summary>
    /// Second workflow contract, used only by GetStateOfProcess to read a route's use state.
    /// </summary>
    private readonly IBPContract _bpSystem;
    /// <summary>
    /// Route repository. Every route-level action calls its GetById, Update, Create, Delete or
    /// FilterTypicalProcesses, either as a check first or as the whole operation.
    /// </summary>
    private readonly TypicalRouteRepository _typicalRouteRepository;
    /// <summary>
    /// Group repository. Group actions use it both to check existence and to create, update, delete
    /// and list groups.
    /// </summary>
    private readonly TypicalRoutesGroupRepository _typicalRoutesGroupRepository;

    /// <summary>
    /// Every collaborator is required. A missing one throws ArgumentNullException naming the
    /// parameter at construction, instead of failing later inside an action.
    /// </summary>
    public TypicalRoutesControllerV3(ITBPContract typicalRoutesSystem, IBPContract bpSystem, 
        TypicalRouteRepository typicalRouteRepository, TypicalRoutesGroupRepository typicalRoutesGroupRepository)
    {
        _typicalRoutesSystem = typicalRoutesSystem ?? throw new ArgumentNullException(nameof(typicalRoutesSystem));
        _bpSystem = bpSystem ?? throw new ArgumentNullException(nameof(bpSystem));
        _typicalRouteRepository = typicalRouteRepository ?? throw new ArgumentNullException(nameof(typicalRouteRepository));
        _typicalRoutesGroupRepository = typicalRoutesGroupRepository ?? throw new ArgumentNullException(nameof(typicalRoutesGroupRepository));
    }

    /// <summary>
    /// Запросить группу типовых маршрутов
    /// </summary>
    /// <param name="id">Код группы</param>
    /// <param name="mode">Режим выборки</param>
    [ProducesResponseType(typeof(IEnumerable<TypicalRouteGroupItem>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpGet("groups/{id:int}")]
    public ActionResult<IEnumerable<TypicalRouteGroupItem>> GetTBPGroupChildItems(int id,
        GetTypicalRouteGroupModes mode = GetTypicalRouteGroupModes.All)
    {
        // The check runs before the contract call, so a mode that EnumValidator rejects never
        // reaches GetTBPGroupChildItems. If the request omits mode, the default All is used.
        var enumCheck = EnumValidator.CheckEnum<GetTypicalRouteGroupModes>(mode);
        if (enumCheck.IsFailure)
            return UnprocessableEntity(enumCheck.Error);

        // The mode goes to the contract as its underlying integer, and ReadToEnumerable maps the
        // contract result into TypicalRouteGroupItem objects. No existence check comes first, so
        // an unknown group id returns whatever the contract gives back rather than 404.
        var routeGroups = _typicalRoutesSystem.GetTBPGroupChildItems(id, (int)mode).ReadToEnumerable<TypicalRouteGroupItem>();

        // Unlike the other listing actions, the sequence is passed to Ok without ToList, so it is
        // serialized as ReadToEnumerable returns it.
        return Ok(routeGroups);
    }

    /// <summary>
    /// Запросить все группы типовых маршрутов, рекурсивно во вложенных
    /// </summary>
    /// <param name="mode">Режим выборки</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<TypicalRouteGroupItemWithNestedGroups>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpGet("groups")]
    public IActionResult GetAllTBPGroupChildItems(GetTypicalRouteGroupModes mode = GetTypicalRouteGroupModes.All)
    {
        // Same enum gate as the single-group listing. The endpoint takes no id, so it has no 404
        // path.
        var enumCheck = EnumValidator.CheckEnum<GetTypicalRouteGroupModes>(mode);
        if (enumCheck.IsFailure)
            return UnprocessableEntity(enumCheck.Error);

        // The whole group tree comes from the repository rather than the contract. The enum
        // itself, not its integer value, is passed in.
        var routeGroupsWithNestedGroup = _typicalRoutesGroupRepository.GetAllGroups(mode);

        return Ok(routeGroupsWithNestedGroup);
    }

    /// <summary>
    /// Запросить права на переход на типовой маршрут для заданного актера
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    /// <param name="actorId">Код актора</param>
    [ProducesResponseType(typeof(TypicalRouteRights), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}/actors/{actorId:int}/access-rights")]
    public ActionResult<TypicalRouteRights> GetActorRightOnBP(int id, int actorId)
    {
        // The route must exist before rights are asked for. The actor id is not checked here and
        // is handed to the contract as given.
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);

        // The contract's value is converted to TypicalRouteRights by number. For example, a
        // returned 2 becomes whichever member has the value 2.
        var result = (TypicalRouteRights)_typicalRoutesSystem.GetActorRightOnBP(id, actorId);

        return Ok(result);
    }

    /// <summary>
    /// Запросить информацию о типовом маршруте
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    [ProducesResponseType(typeof(GetInfoAboutTBPOutputDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}")]
    public ActionResult<GetInfoAboutTBPOutputDto> GetInfoAboutTypicalRoute(int id)
    {
        // GetById serves as both the existence check and the data source. The route it loaded
        // becomes the response body with no second query.
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        return Ok(getTypicalRouteResult.Value);
    }

    /// <summary>
    /// Запросить состояние использования типового маршрута
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    [ProducesResponseType(typeof(TypicalRouteUseStates), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}/state")]
    public ActionResult<TypicalRouteUseStates> GetStateOfProcess(int id)
    {
        // Existence is confirmed through the route repository, but the state itself comes from
        // IBPContract, keyed by the same id.
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        // The integer from GetStateOfProcess is converted to TypicalRouteUseStates by its numeric
        // value.
        var result = (TypicalRouteUseStates)_bpSystem.GetStateOfProcess(id);
        return Ok(result);
    }
    
    /// <summary>
    /// Запросить информацию о группе типовых маршрутов
    /// </summary>
    /// <param name="id">Код группы типовых маршрутов</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(GetInfoAboutTBPGroupOutputDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("groups/{id:int}/info")]
    public ActionResult<GetInfoAboutTBPGroupOutputDto> GetInfoAboutTypicalRoutesGroup(int id)
    {
        // Group counterpart of GetInfoAboutTypicalRoute. The loaded group is both the proof of
        // existence and the 200 body.
        var getTypicalRoutesGroupResult = _typicalRoutesGroupRepository.GetById(id);
        if (getTypicalRoutesGroupResult.IsFailure)
            return NotFound(getTypicalRoutesGroupResult.Error);
        
        return Ok(getTypicalRoutesGroupResult.Value);
    }
    
    /// <summary>
    /// Запросить список типовых маршрутов или групп типовых маршрутов с заданным правом
    /// </summary>
    /// <param name="id">Код типового маршрута или группы типовых маршрутов</param>
    /// <param name="mode">Класс объектов для наложения права</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<GetListRightOnTBPGroupOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpGet("groups/{id:int}/rights")]
    public ActionResult<IEnumerable<GetListRightOnTBPGroupOutputDto>> GetTypicalRoutesGroupRights(int id,
        TypicalRoutesOrGroupRightsOutputModes mode)
    {
        // Order decides the status code. Mode is validated before the group lookup, so a request
        // with a rejected mode and a nonexistent id gets 422, not 404.
        var enumCheck = EnumValidator.CheckEnum(mode);
        if (enumCheck.IsFailure)
            return UnprocessableEntity(enumCheck.Error);
        
        var getTypicalRouteResult = _typicalRoutesGroupRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        // The mode integer comes first and the group id second, the reverse of
        // GetTBPGroupChildItems. ToList collects the mapped items inside the action before Ok.
        var result = _typicalRoutesSystem.GetListRightOnTBPGroup((int)mode, id).ReadToEnumerable<GetListRightOnTBPGroupOutputDto>().ToList();

        return Ok(result);
    }

    /// <summary>
    /// Наложить права на типовой маршрут
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    /// <param name="objectParams">Параметры наложения прав</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/access-level")]
    public IActionResult SetTypicalRouteAccessLevel(int id, SetTypicalRouteAccessLevelDto objectParams)
    {
        // The route must exist before access is set. Otherwise the request ends with 404 and the
        // contract is not called.
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        // The second argument is the literal 1 here and 0 in SetTypicalRoutesGroupAccessLevel, and
        // that is the only difference between the two calls. ElementType and AccessLevel are
        // passed as integers. The call's outcome is not read, so the action answers 200 once the
        // route exists.
        _typicalRoutesSystem.SetTBPAccessLevel(id, 1, objectParams.ElementId, (int)objectParams.ElementType, (int)objectParams.AccessLevel );
        
        return Ok();
    }
    
    /// <summary>
    /// Наложить права на группу типовых маршрутов
    /// </summary>
    /// <param name="id">Код группы типовых маршрутов</param>
    /// <param name="objectParams">Параметры наложения прав</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("groups/{id:int}/access-level")]
    public IActionResult SetTypicalRoutesGroupAccessLevel(int id, SetTypicalRoutesGroupAccessLevelDto objectParams)
    {
        // The id is checked against the group repository, not the route repository, because it
        // names a group.
        var getTypicalRoutesGroupResult = _typicalRoutesGroupRepository.GetById(id);
        if (getTypicalRoutesGroupResult.IsFailure)
            return NotFound(getTypicalRoutesGroupResult.Error);
        
        // Same call as the route variant, but with 0 as the second argument.
        _typicalRoutesSystem.SetTBPAccessLevel(id, 0, objectParams.ElementId, (int)objectParams.ElementType, (int)objectParams.AccessLevel);

        return Ok();
    }
    
    /// <summary>
    /// Унаследовать права типового маршрута по группе типовых маршрутов
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/rights/inherit-by-typical-routes-group")]
    public IActionResult InheritTypicalRouteRightsByTypicalRoutesGroup(int id)
    {
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        // Four actions call SetTBPItemRightDrv and between them pass every pair of 1 and 0 in the
        // last two arguments. This one passes (1, 1), ConfigureTypicalRouteRightsYourself passes
        // (1, 0), and the two group actions pass (0, 1) and (0, 0). The second argument matches
        // the one SetTBPAccessLevel receives for a route versus a group.
        _typicalRoutesSystem.SetTBPItemRightDrv(id, 1, 1);

        return Ok();
    }
    
    /// <summary>
    /// Настроить права на типовой маршрут вручную
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/rights/configure-yourself")]
    public IActionResult ConfigureTypicalRouteRightsYourself(int id)
    {
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        // Differs from the inheritance action for routes only in the last argument: 0 instead of
        // 1.
        _typicalRoutesSystem.SetTBPItemRightDrv(id, 1, 0);

        return Ok();
    }
    
    /// <summary>
    /// Унаследовать права группы типовых маршрутов по родительской группе типовых маршрутов
    /// </summary>
    /// <param name="id">Код группы типовых маршрутов</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("groups/{id:int}/rights/inherit-by-parent-typical-routes-group")]
    public IActionResult SetTBPItemRightDrvForGroupTypicalRoutes(int id)
    {
        // The existence check goes through the group repository, as in every group-level action.
        var getTypicalRoutesGroupResult = _typicalRoutesGroupRepository.GetById(id);
        if (getTypicalRoutesGroupResult.IsFailure)
            return NotFound(getTypicalRoutesGroupResult.Error);
        
        // Group counterpart of route inheritance. The second argument is 0, as in the group
        // access-level call, and the last argument is 1.
        _typicalRoutesSystem.SetTBPItemRightDrv(id, 0, 1);

        return Ok();
    }

    /// <summary>
    /// Настроить права на группу типовых маршрутов вручную
    /// </summary>
    /// <param name="id">Код группы типовых маршрутов</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("groups/{id:int}/rights/configure-yourself")]
    public IActionResult ConfigureTypicalRoutesGroupRightsYourself(int id)
    {
        var getTypicalRoutesGroupResult = _typicalRoutesGroupRepository.GetById(id);
        if (getTypicalRoutesGroupResult.IsFailure)
            return NotFound(getTypicalRoutesGroupResult.Error);
        
        // Completes the set with (0, 0): a group, configured directly rather than inherited from
        // its parent.
        _typicalRoutesSystem.SetTBPItemRightDrv(id, 0, 0);

        return Ok();
    }

    /// <summary>
    /// Изменить состояние типового маршрута
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    /// <param name="objectParams">Параметры</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id:int}/state")]
    public IActionResult ChangeTypicalRouteState(int id, ChangeStateTypicalProcessInputDto objectParams)
    {
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        // NewState is passed as its integer value. The call's result is not read, so after the
        // existence check the response is 200 with no body.
        _typicalRoutesSystem.ChangeStateTypicalProcess(id, (int)objectParams.NewState);
        
        return Ok();
    }
    
    /// <summary>
    /// Изменить типовой маршрут
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    /// <param name="objectParams">Параметры</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id:int}")]
    public IActionResult UpdateTypicalRoute(int id, UpdateTypicalProcessInputDto objectParams)
    {
        // No separate GetById here: Update reports failure itself, and any failure it returns
        // becomes 404 with its error text.
        var result = _typicalRouteRepository.Update(id, objectParams);
        if (result.IsFailure)
            return NotFound(result.Error);

        return Ok();
    }

    /// <summary>
    /// Создать группу типовых маршрутов
    /// </summary>
    /// <param name="objectParams">Параметры создания группы типовых маршрутов</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(GetInfoAboutTBPGroupOutputDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("groups")]
    public IActionResult CreateGroupOfTypicalProcesses(CreateGroupOfTypicalProcessesInputDto objectParams)
    {
        // A parent group is optional. When ParentGroupId is set, it must name an existing group:
        // for example, ParentGroupId 5 with no group 5 returns 404 and Create is never called.
        // When it is null, the lookup is skipped and null is passed on to Create.
        if (objectParams.ParentGroupId.HasValue)
        {
            // The int cast cannot throw because HasValue was checked just above.
            var getTypicalRoutesGroupResult = _typicalRoutesGroupRepository.GetById((int)objectParams.ParentGroupId);
            if (getTypicalRoutesGroupResult.IsFailure)
                return NotFound(getTypicalRoutesGroupResult.Error);
        }

        // Create receives the DTO's fields one by one rather than the DTO itself. Any failure it
        // reports is also returned as 404.
        var result = _typicalRoutesGroupRepository.Create(objectParams.Name,
            objectParams.Description, objectParams.ParentGroupId, objectParams.IsRightDerived);
        if (result.IsFailure)
            return NotFound(result.Error);
        
        // The value the repository returns for the new group becomes the 200 body.
        return Ok(result.Value);
    }

    /// <summary>
    /// Создать типовой маршрут
    /// </summary>
    /// <param name="objectParams">Параметры создания типового маршрута</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(GetInfoAboutTBPOutputDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("")]
    public IActionResult CreateTypicalProcess(CreateTypicalProcessInputDto objectParams)
    {
        // Same optional-parent check as group creation, done in the controller before the
        // repository sees the DTO.
        if (objectParams.ParentGroupId.HasValue)
        {
            var getTypicalRoutesGroupResult = _typicalRoutesGroupRepository.GetById((int)objectParams.ParentGroupId);
            if (getTypicalRoutesGroupResult.IsFailure)
                return NotFound(getTypicalRoutesGroupResult.Error);
        }
        
        // Unlike group creation, the whole DTO goes to the repository. A failed create maps to
        // 404, and a successful one returns the repository's value.
        var result = _typicalRouteRepository.Create(objectParams);
        if (result.IsFailure)
            return NotFound(result.Error);
        
        return Ok(result.Value);
    }
    
    /// <summary>
    /// Удалить типовой маршрут
    /// </summary>
    /// <param name="id">Код удаляемого типового маршрута</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}")]
    public IActionResult DeleteTypicalProcess(int id)
    {
        // Delete runs only after GetById succeeds, and its return value is not read, so any
        // existing route gets 200.
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        _typicalRouteRepository.Delete(id);

        return Ok();
    }

    /// <summary>
    /// Удалить группу типовых маршрутов
    /// </summary>
    /// <param name="id">Код удаляемой группы типовых маршрутов</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("groups/{id:int}")]
    public IActionResult DeleteGroupOfTypicalProcesses(int id)
    {
        // Same pattern as route deletion, checked against the group repository.
        var getTypicalRoutesGroupResult = _typicalRoutesGroupRepository.GetById(id);
        if (getTypicalRoutesGroupResult.IsFailure)
            return NotFound(getTypicalRoutesGroupResult.Error);
        
        _typicalRoutesGroupRepository.Delete(id);
        
        return Ok();
    }

    /// <summary>
    /// Обновить группу типовых маршрутов
    /// </summary>
    /// <param name="id">Код обновляемой группы типовых маршрутов</param>
    /// <param name="objectParams">Параметры обновления группы типовых маршрутов</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("groups/{id:int}")]
    public IActionResult UpdateGroupOfTypicalProcess(int id, UpdateGroupOfTypicalProcessInputDto objectParams)
    {
        // As with UpdateTypicalRoute, existence is left to the repository's Update, and any
        // failure it reports becomes 404.
        var result = _typicalRoutesGroupRepository.Update(id, objectParams);
        if (result.IsFailure)
            return NotFound(result.Error);

        return Ok();
    }

    /// <summary>
    /// Запросить список групп или типовых маршрутов с заданным правом для заданного актора
    /// </summary>
    /// <param name="id">Код типового маршрута</param>
    /// <param name="mode">Класс объектов с заданным правом</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<GetListRightOnTypicalProcessOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpGet("{id:int}/rights")]
    public IActionResult GetListRightOnTypicalProcess(int id, TypicalRoutesOrGroupRightsOutputModes mode)
    {
        // As in GetTypicalRoutesGroupRights, mode is validated before the route lookup, so a
        // rejected mode produces 422 even when the id is also missing.
        var enumCheck = EnumValidator.CheckEnum(mode);
        if (enumCheck.IsFailure)
            return UnprocessableEntity(enumCheck.Error);
        
        var getTypicalRouteResult = _typicalRouteRepository.GetById(id);
        if (getTypicalRouteResult.IsFailure)
            return NotFound(getTypicalRouteResult.Error);
        
        // Arguments are mode, then id, matching the group rights call. ToList collects the mapped
        // results before Ok.
        var result = _typicalRoutesSystem.GetListRightOnTypicalProcess((int)mode, id).ReadToEnumerable<GetListRightOnTypicalProcessOutputDto>().ToList();

        return Ok(result);
    }

    /// <summary>
    /// Отфильтровать типовые маршруты
    /// </summary>
    /// <param name="filter">Фильтр</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<FilterTypicalProcessesOutputDto>), StatusCodes.Status200OK)]
    [HttpPost("filter")]
    public IActionResult FilterTypicalProcesses([FromBody] QueryFilter? filter)
    {
        // The body filter is optional and is forwarded even when null; how null is handled is up
        // to FilterTypicalProcesses. This action has no 404 or 422 path.
        var result = _typicalRouteRepository.FilterTypicalProcesses(filter);

        return Ok(result);
    }

    /// <summary>
    /// Запросить список доступных изменений типовых маршрутов в условиях маршрутизации для роли
    /// </summary>
    /// <param name="roleId">Код роли</param>
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<GetTypicalRoutesByRoleOutputDto>), StatusCodes.Status200OK)]
    [HttpGet("by-role/{roleId:int}")]
    public ActionResult<IEnumerable<GetTypicalRoutesByRoleOutputDto>> GetTypicalRoutesByRole(int roleId)
    {
        // The role id is not checked for existence. The contract result is mapped to
        // GetTypicalRoutesByRoleOutputDto and collected with ToList, so an unknown role yields
        // whatever the contract returns.
        var result = _typicalRoutesSystem.GetTBPForRole(roleId).ReadToEnumerable<GetTypicalRoutesByRoleOutputDto>().ToList();

        return Ok(result);
    }
    
    /// <summary>
    /// Запросить список доступных изменений типовых маршрутов в условиях маршрутизации для должности
    /// </summary>
    /// <param name="postId">Код должности</param>
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<GetTypicalRoutesByPostOutputDto>), StatusCodes.Status200OK)]
    [HttpGet("by-post/{postId:int}")]
    public ActionResult<IEnumerable<GetTypicalRoutesByPostOutputDto>> GetTypicalRoutesByPost(int postId)
    {
        // Position counterpart of GetTypicalRoutesByRole: postId goes to GetTBPForPosition, and
        // the result is mapped and listed the same way.
        var result = _typicalRoutesSystem.GetTBPForPosition(postId).ReadToEnumerable<GetTypicalRoutesByPostOutputDto>().ToList();

        return Ok(result);
    }
}
