/*
 * Serves HTTP endpoints for API versions 3.0 to 5.0 that read and change the elements of a
 * business process route: stages, sub-flows and multitasks, with their executors, attached
 * documents, attached processes, attributes, terms, states and decisions. Most actions first load
 * the element with RouteItemRepository.GetRouteItemInfoById and answer 404 when that fails. They
 * then check its RouteItemType and whether its route is typical, answering 400 on a mismatch, and
 * only then run the work. Actions marked Obsolete call the routeItemsSystem handed to the base
 * class directly, while many V4_ counterparts on the same route templates send writes through
 * IWorkflowBusinessLogic, built from query flags. Private helpers confirm that users, posts and
 * objects exist, that executors do not name both a post and a role, that two elements share one
 * route, and that enum inputs hold defined values.
 */
using IOrgStructureContract = Welletec.Plm.AppServer.Contracts.WorkFlow.IOrgStructureContract;
using ProcessStates = AppServer.Contracts.Enums.Workflow.ProcessStates;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using AppServer.Contracts.WorkFlow.WFBL;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Extensions;
using AppServer.Contracts.DTO.Workflow;
using AppServer.Contracts.Enums.Workflow;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Data;

namespace Welletec.Plm.AppServer.WebApi.Controllers.RouteTasks;

/// <summary>
/// Adds route-task actions on top of RouteTasksControllerV2 and is declared for versions 3.0, 4.0
/// and 5.0. Actions with MapToApiVersion attributes are tied to the listed versions only, and each
/// Obsolete action shares its route template with a V4_ action mapped to 4.0 and 5.0. Every action
/// is stateless: it reads the injected fields, runs its checks in a fixed order, and returns a
/// single IActionResult, so the order of checks decides which error a caller sees when several
/// inputs are bad.
/// </summary>
[Tags("RouteTasks")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class RouteTasksControllerV3 : RouteTasksControllerV2
{
    /// <summary>
    /// Looks up whole routes by id. Used where an attached, detached or rolled-back process must
    /// exist; the V4_ attach, detach and rollback actions also refuse routes whose IsTypical flag
    /// is set.
    /// </summary>
    private readonly RouteRepository _routeRepository;
    /// <summary>
    /// Source of GetRouteItemInfoById, the existence and type lookup that gates most actions, and
    /// of attribute-name, stage, sub-flow, multitask-worker and task-list queries. Its results are
    /// CSharpFunctionalExtensions Results, read through IsFailure, Error and Value.
    /// </summary>
    private readonly RouteItemRepository _routeItemRepository;
    /// <summary>
    /// Used only through GetUserGroups, by UserExists and PostExists, to decide whether a user or
    /// post id is known.
    /// </summary>
    private readonly IOrgStructureContract _organizationStructureSystem;
    /// <summary>
    /// Used only by ObjectExists, to decide whether a document id exists before it is removed from
    /// a stage.
    /// </summary>
    private readonly IObjectInfoContract _objectInfoSystem;
    /// <summary>
    /// Carries out the writes of the async V4_ actions and of SetMultiTaskWorkerDecision. Each call
    /// is awaited, so the 200 response is sent only after the call has completed, and an exception
    /// it throws is not turned into a 400 or 404 here.
    /// </summary>
    private readonly IWorkflowBusinessLogic _workflowBusinessLogic;
    
    /// <summary>
    /// Each dependency is required: a null argument throws ArgumentNullException when the
    /// controller is built, so no action checks these fields for null. The routeItemsSystem
    /// argument goes to the base constructor and is used here as _routeItemsSystem.
    /// </summary>
    public RouteTasksControllerV3(IRouteItemsContract routeItemsSystem, RouteRepository routeRepository, RouteItemRepository routeItemRepository, IOrgStructureContract organizationStructureSystem, IObjectInfoContract objectInfoSystem, IWorkflowBusinessLogic workflowBusinessLogic) : base(routeItemsSystem)
    {
        _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        _organizationStructureSystem = organizationStructureSystem ?? throw new ArgumentNullException(nameof(organizationStructureSystem));
        _objectInfoSystem = objectInfoSystem ?? throw new ArgumentNullException(nameof(objectInfoSystem));
        _workflowBusinessLogic = workflowBusinessLogic ?? throw new ArgumentNullException(nameof(workflowBusinessLogic));
    }
    
    /// <summary>
    /// Получение списка стадий, на которые возможен возврат с указанной
    /// </summary>
    /// <param name="id">id стадии с которой нужно определить выполнение возврата</param>
    /// <returns>Список стадий для возврата</returns>
    [HttpGet("{id:int}/return-list")]
    public ActionResult<IEnumerable<PossibleReturnRouteTask>> GetListStageToWhichPossibleReturn(int id)
    {
        // No existence check is made on id. Whatever rows the return-list call yields, possibly
        // none, are mapped to PossibleReturnRouteTask, materialised with ToList and returned with
        // 200.
        var stages = _routeItemsSystem.GetListStageToWhichPossibleReturn(id).ReadToEnumerable<PossibleReturnRouteTask>().ToList();
        return Ok(stages);
    }
    /// <summary>
    /// Получение цепочки элементов бизнес-процесса в точке назначения
    /// </summary>
    /// <param name="id">id стадии</param>
    /// <param name="dest">id стадии куда возвращаемся</param>
    /// <returns></returns>
    [Obsolete("Используй V4_GetStagesOnPath")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpGet("{id:int}/stages-on-path/{dest:int}")]
    public ActionResult<IEnumerable<GetStagesOnPathOutputDto>> GetStagesOnPath(int id, int dest)
    {
        // Neither id nor dest is looked up first, unlike in V4_GetStagesOnPath. The rows of the
        // path query are mapped to GetStagesOnPathOutputDto and returned with 200 as they come.
        var chain = _routeItemsSystem.GetStagesOnPath(id, dest).ReadToEnumerable<GetStagesOnPathOutputDto>().ToList();
        return Ok(chain);
    }
    
    /// <summary>
    /// Получить путь от одного элемента бизнес-процесса до другого
    /// V4:
    /// Поиск маршрута до стадии работает в обратном направлении т.е id задаёт откуда возвращаетесь, dest следует задать в какой озвращаемся
    /// В результатах содержатся только имена стадий, подпроцессов и мультизаданий без различия их типа т.е detail-info в данном методе не считается за маршрутное задание и вернется вместе с остальными
    /// </summary>
    /// <param name="id">id стадии с которой возвращаемся</param>
    /// <param name="dest">id стадии куда возвращаемся</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<V4_GetStagesOnPathOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}/stages-on-path/{dest:int}")]
    public IActionResult V4_GetStagesOnPath(int id, int dest)
    {
        // Both ends are resolved before the path query runs, so an unknown source or destination
        // answers 404 with the repository's error. The source is checked first, so when both ids
        // are unknown the error returned is the source's.
        var routeTask = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTask.IsFailure)
        {
            return NotFound(routeTask.Error);
        }
        
        var destRouteTask = _routeItemRepository.GetRouteItemInfoById(dest);
        if (destRouteTask.IsFailure)
        {
            return NotFound(destRouteTask.Error);
        }
        
        // The same path query as the version 3 action, with its rows mapped to
        // V4_GetStagesOnPathOutputDto instead. The two looked-up items serve only as existence
        // checks; their values are not used.
        var data = _routeItemsSystem.GetStagesOnPath(id, dest).ReadToEnumerable<V4_GetStagesOnPathOutputDto>().ToList();
        
        return Ok(data);
    }
    
    /// <summary>
    /// Установка роли подписи 
    /// </summary>
    /// <param name="id">id стадии у которой меняем значение подписи</param>
    /// <param name="item">новое значение подписи</param>
    /// <returns></returns>
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id:int}/sign-role")]
    public IActionResult SetStageSignRole(int id, SetStageSignRoleInputDto item)
    {
        // Only existence is checked; any element type is accepted, and SignRoleId is passed
        // through without being validated here.
        var result = _routeItemRepository.GetRouteItemInfoById(id);
        if (result.IsFailure)
        {
            return NotFound(result.Error);
        }
        
        _routeItemsSystem.SetStageSignRole(id, item.SignRoleId);

        return Ok();
    }
    
    /// <summary>
    /// Удаление роли подписи
    /// </summary>
    /// <param name="id">id стадии у которой нужно удалить подпись</param>
    /// <returns></returns>
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}/sign-role")]
    public IActionResult RemoveStageSignRole(int id)
    {
        var result = _routeItemRepository.GetRouteItemInfoById(id);
        if (result.IsFailure)
        {
            return NotFound(result.Error);
        }

        // Removal reuses SetStageSignRole with a null role instead of a separate call, so setting
        // and removing a sign role share one code path in the routeItemsSystem.
        _routeItemsSystem.SetStageSignRole(id, null);
        return Ok();
    }
    /// <summary>
    /// Установка нормативного срока на выполнение стадии
    /// </summary>
    /// <param name="id">id стадии для которой устанавливаем срок</param>
    /// <param name="objectParams">параметры установки нормы</param>
    /// <returns></returns>
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id:int}/set-term")]
    public IActionResult SetStageTerm(int id, SetStageTermInputDto objectParams)
    {
        // Only existence is checked before the term is written; the element type is not
        // restricted.
        var result = _routeItemRepository.GetRouteItemInfoById(id);
        if (result.IsFailure)
        {
            return NotFound(result.Error);
        }
        
        // Each missing field is filled before the call: TimeLimit and TimeConstraint with 0,
        // PlanEnd with the OLE Automation zero date from DateTime.FromOADate(0d), and FromBpStrat
        // with 0 before its cast to int. For example, a body with only TimeLimit = 3 is sent as
        // (id, 3, OA zero date, 0, 0).
        _routeItemsSystem.SetStageTerm(
                id, 
                objectParams.TimeLimit ?? 0,
                objectParams.PlanEnd ?? DateTime.FromOADate(0d),
                objectParams.TimeConstraint ?? 0,
                (int)(objectParams.FromBpStrat ?? 0));
        
        return Ok();
    }

    /// <summary>
    /// Получить список подписей + комментариев + меток времени для определенной стадии.
    /// </summary>
    /// <param name="id">Идентификатор стадии на которой можно согласовать бп.</param>
    [ProducesResponseType(typeof(IEnumerable<GetPreviousVisasOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}/state-history")]
    public ActionResult<IEnumerable<GetPreviousVisasOutputDto>> GetPreviousVisas(int id)
    {
        // Only existence is checked, so any element type is accepted. The visa rows, with their
        // comments and time marks, are mapped to GetPreviousVisasOutputDto and returned with 200.
        var getRouteStageInfoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (getRouteStageInfoResult.IsFailure)
        {
            return NotFound(getRouteStageInfoResult.Error);
        }

        var data = _routeItemsSystem.GetPreviousVisas(id).ReadToEnumerable<GetPreviousVisasOutputDto>().ToList();
        return Ok(data);
    }
    /// <summary>
    /// Получить список исполнителей мультизадания
    /// </summary>
    /// <param name="id">Идентификатор мультизадания</param>
    [ProducesResponseType(typeof(IEnumerable<GetMultiTaskWorkersOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("multitasks/{id:int}/executors")]
    public ActionResult<IEnumerable<GetMultiTaskWorkersOutputDto>> GetMultiTaskWorkers(int id)
    {
        // The || short-circuits, so Value is read only when the lookup succeeded; reading Value of
        // a failed Result throws. An unknown id and an element of another type give the same 404
        // message, so a stage id here answers "not found" just like an id that does not exist.
        var infoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (infoResult.IsFailure || infoResult.Value.RouteItemType != RouteItemTypes.MultiTask)
        {
            return NotFound($"Мультизадание с идентификатором \"{id}\" не найдено");
        }

        var data = _routeItemsSystem.GetMultiTaskWorkers(id).ReadToEnumerable<GetMultiTaskWorkersOutputDto>().ToList();
        return Ok(data);
    }
    
    /// <summary>
    /// Получить список значения атрибутов, которые содержит элемент бизнес-процесса.
    /// </summary>
    /// <param name="id">Идентификатор элемента бизнес-процесса; требуется значение, превышающее 0</param>
    /// <returns></returns>
    [ProducesResponseType(typeof(IEnumerable<GetRouteItemVariablesOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}/variable-values")]
    public ActionResult<IEnumerable<GetRouteItemVariablesOutputDto>> GetRouteItemVariables(int id)
    {
        // Only existence is checked; the variable rows of any element type are returned.
        var routeItemInfoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemInfoResult.IsFailure)
        {
            return NotFound(routeItemInfoResult.Error);
        }
        var routeVariablesFromStage = _routeItemsSystem.GetRouteItemVariables(id).ReadToEnumerable<GetRouteItemVariablesOutputDto>().ToList();
        return Ok(routeVariablesFromStage);
    }
    /// <summary>
    /// Получить список БП, прикрепленных к стадии.
    /// </summary>
    /// <param name="id">Идентификатор стадии; требуется значение, превышающее 0</param>
    [ProducesResponseType(typeof(IEnumerable<GetAttachBProcessesIntoStageOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}/attached-routes")]
    public ActionResult<IEnumerable<GetAttachBProcessesIntoStageOutputDto>> GetAttachBProcessesIntoStage(int id)
    {
        // Only existence is checked; the rows describing processes attached to this element are
        // returned with 200.
        var routeItemInfoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemInfoResult.IsFailure)
        {
            return NotFound(routeItemInfoResult.Error);
        }
        var routesAttachedToStage = _routeItemsSystem.GetAttachBProcessesIntoStage(id).ReadToEnumerable<GetAttachBProcessesIntoStageOutputDto>().ToList();
        return Ok(routesAttachedToStage);
    }
    
    /// <summary>
    /// Прикрепить бизнес-процесс (бп) к стадии
    /// </summary>
    /// <param name="id">Идентификатор стадии к которой прикрепляется бп; требуется значение, превышающее 0</param>
    /// <param name="routeId">Идентификатор бп, который прикрепляется к стадии; требуется значение, превышающее 0</param>
    [Obsolete("Используй V4_AttachBProcIntoStage")]
    [IgnoreApiExceptVersionTo("3.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/routes/{routeId:int}/attach")]
    public IActionResult AttachBProcIntoStage(int id, int routeId)
    {
        // Checks that the element exists and then that the route exists, each failure answering
        // 404. No type or typical checks are made before the routeItemsSystem attaches the
        // process.
        var routeItemInfoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemInfoResult.IsFailure)
        {
            return NotFound(routeItemInfoResult.Error);
        }
        var routeInfoResult = _routeRepository.GetById(routeId);
        if (routeInfoResult.IsFailure)
        {
            return NotFound(routeInfoResult.Error);
        }
        _routeItemsSystem.AttachBProcIntoStage(id, routeId);
        return Ok();
    }
    
    /// <summary>
    /// Прикрепить бизнес-процесс (бп) к стадии
    /// </summary>
    /// <param name="id">Идентификатор стадии к которой прикрепляется бп; требуется значение, превышающее 0</param>
    /// <param name="routeId">Идентификатор бп, который прикрепляется к стадии; требуется значение, превышающее 0</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/routes/{routeId:int}/attach")]
    public async Task<IActionResult> V4_AttachBProcIntoStage(int id, int routeId)
    {
        // Four gates run before the write: the element exists (404), it is a stage, sub-flow or
        // multitask (400), the route exists (404), and the route is not typical (400). Their order
        // fixes which error a caller gets when several fail.
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }
        
        switch (routeTaskResult.Value.RouteItemType)
        {
            case RouteItemTypes.Stage:
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.MultiTask:
                break;
            default:
                return BadRequest($"Элемент с идентификатором \"{id}\" не является стадией (подпроцессом, мультизаданием).");
        }

        var routeResult = _routeRepository.GetById(routeId);
        if (routeResult.IsFailure)
        {
            return NotFound(routeResult.Error);
        }
        
        if (routeResult.Value.IsTypical)
        {
            return BadRequest($"Бизнес-процесс с идентификатором \"{routeId}\" является типовым.");
        }
        
        // The attach goes through IWorkflowBusinessLogic, not through the routeItemsSystem used by
        // the version 3 action, and it is awaited before the 200 is sent.
        await _workflowBusinessLogic.AttachBProcIntoStage(id, routeId);

        return Ok();
    }
    
    /// <summary>
    /// Изменить текст задания для стадии.
    /// </summary>
    /// <param name="id">Идентификатор стадии, требуется значение, превышающее 0.</param>
    /// <param name="objectParams">Модель для SetStageTaskInputDto</param>
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id:int}/task")]
    public IActionResult SetStageTask(int id, SetStageTaskInputDto objectParams)
    {
        // Only existence is checked; NewTaskText is passed through as given.
        var result = _routeItemRepository.GetRouteItemInfoById(id);
        if (result.IsFailure)
        {
            return NotFound(result.Error);
        }
        _routeItemsSystem.SetStageTask(id, objectParams.NewTaskText);
        return Ok();
    }
    
    
    /// <summary>
    /// Добавление документа в стадию
    /// </summary>
    /// <remarks>
    /// params объект, документ, который требуется добавить в стадию.
    /// </remarks>
    /// <param name="id">Идентификатор стадии в которую нужно добавить документ.</param>
    /// <param name="objectParams">Параметры добовляемых в стадию объектов.</param>
    /// <returns></returns>
    [Obsolete("Используй V4_AddStageDocuments")]
    [IgnoreApiExceptVersionTo("3.0")]
    [ProducesResponseType(typeof(IEnumerable<AddStageDocumentsOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/objects")]
    public ActionResult<IEnumerable<AddStageDocumentsOutputDto>> AddStageDocuments(int id, [MinLength(1)] AddStageDocumentsInputDto[] objectParams)
    {
        // Only existence is checked, with no restriction on element type, before the documents are
        // added through the routeItemsSystem.
        var infoResult = _routeItemRepository.GetRouteItemInfoById(id);

        if (infoResult.IsFailure)
        {
            return NotFound(infoResult.Error);
        }

        // DistinctBy keeps the first entry for each ObjectId and drops later ones, so duplicates
        // never reach the call. For example [(5,1), (5,2), (7,1)] as (ObjectId, ParentObjectId)
        // becomes [[5,1], [7,1]], each pair packed as an object array.
        var objParams = objectParams.DistinctBy(e => e.ObjectId).Select(o => new object[] 
                            { o.ObjectId, o.ParentObjectId })
                        .ToArray();
        

        var data = _routeItemsSystem.AddStageDocuments(id, objParams).ReadToEnumerable<AddStageDocumentsOutputDto>().ToList();
        return Ok(data);
    }

    /// <summary>
    /// Добавление документа в стадию
    /// </summary>
    /// <remarks>
    /// params объект, документ, который требуется добавить в стадию.
    /// </remarks>
    /// <param name="id">Идентификатор стадии в которую нужно добавить документ.</param>
    /// <param name="objectParams">Параметры добовляемых в стадию объектов.</param>
    /// <param name="execHandlers">DEPRECATED!!! Также необходим callback на стороне сервера, устарел</param>
    /// <returns></returns>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<AddStageDocumentsOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/objects")]
    public async Task<IActionResult> V4_AddStageDocuments(int id, [MinLength(1)] AddStageDocumentsInputDto[] objectParams, bool execHandlers = true)
    {
        // Existence gives 404, and the type switch admits only stages, sub-flows and multitasks,
        // answering 400 for any other element before the documents are processed.
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);

        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }

        switch (routeTaskResult.Value.RouteItemType)
        {
            case RouteItemTypes.Stage:
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.MultiTask:
                break;
            default:
                return BadRequest($"Элемент с идентификатором \"{id}\" не является стадией (подпроцессом, мультизаданием).");
        }

        // Deduplicated by ObjectId in the same way as the version 3 action, keeping the first
        // entry for each id, but packed as (ObjectId, ParentObjectId) tuples.
        var objParams = objectParams.DistinctBy(e => e.ObjectId).Select(o => (o.ObjectId, o.ParentObjectId))
            .ToArray();


        // execHandlers picks ExecuteHandlers or CheckNothing; no CheckAccess flag is added here,
        // unlike in the delete and executor actions. The awaited result is mapped to
        // AddStageDocumentsOutputDto rows and returned with 200.
        var data = (await _workflowBusinessLogic.AddStageDocuments(id, objParams, execHandlers ? WorkflowCheckFlags.ExecuteHandlers : WorkflowCheckFlags.CheckNothing)).ReadToEnumerable<AddStageDocumentsOutputDto>().ToList();
        return Ok(data);
    }

    /// <summary>
    /// Удаление документа из стадии
    /// </summary>
    /// <remarks>
    /// params объект, документ, который требуется удалить из стадии.
    /// </remarks>
    /// <param name="id">Идентификатор стадии на которой есть объект для удаления; требуется значение, превышающее 0</param>
    /// <param name="objectId">Идентификатор объекта, который требуется удалить; требуется значение, превышающее 0</param>
    /// <returns></returns>
    [Obsolete("Используй V4_DelStageDocument")]
    [IgnoreApiExceptVersionTo("4.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}/objects/{objectId:int}")]
    public IActionResult DelStageDocument(int id, int objectId)
    {
        // The element must exist and the object must exist, each checked separately with a 404 on
        // failure. Whether the object is attached to this stage is not checked before the
        // routeItemsSystem removes it.
        var infoResult = _routeItemRepository.GetRouteItemInfoById(id);

        if (infoResult.IsFailure)
        {
            return NotFound(infoResult.Error);
        }
        var objExists = ObjectExists(objectId);
        if (objExists.IsFailure)
        {
            return NotFound(objExists.Error);
        }
        _routeItemsSystem.DelStageDocument(id, objectId);
        return Ok();
    }
    
    /// <summary>
    /// Удаление документа из стадии
    /// </summary>
    /// <remarks>
    /// params объект, документ, который требуется удалить из стадии.
    /// </remarks>
    /// <param name="id">Идентификатор стадии на которой есть объект для удаления; требуется значение, превышающее 0</param>
    /// <param name="objectId">Идентификатор объекта, который требуется удалить; требуется значение, превышающее 0</param>
    /// <param name="checkAccess">Проверка доступа к изменению</param>
    /// <param name="execHandlers">DEPRECATED!!! Также необходим callback на стороне сервера, устарел</param>
    /// <returns></returns>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}/objects/{objectId:int}")]
    public async Task<IActionResult> V4_DelStageDocument(int id, int objectId, bool checkAccess = true, bool execHandlers = true)
    {
        // Gates run in this order: the element exists (404), it is a stage, sub-flow or multitask
        // (400), and the object exists (404). Only then is the removal sent with the flags built
        // from the query.
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }

        switch (routeTaskResult.Value.RouteItemType)
        {
            case RouteItemTypes.Stage:
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.MultiTask:
                break;
            default:
                return BadRequest($"Элемент с идентификатором \"{id}\" не является стадией (подпроцессом, мультизаданием).");
        }

        var objExists = ObjectExists(objectId);
        if (objExists.IsFailure)
        {
            return NotFound(objExists.Error);
        }

        // The two query booleans are merged into one flag value. With both true the result is
        // CheckAccess | ExecuteHandlers; with checkAccess false and execHandlers true it is
        // ExecuteHandlers alone; with execHandlers false, CheckNothing is OR'd in.
        WorkflowCheckFlags flags = (checkAccess ? WorkflowCheckFlags.CheckAccess : 0) | (execHandlers ? WorkflowCheckFlags.ExecuteHandlers : WorkflowCheckFlags.CheckNothing);
        
        await _workflowBusinessLogic.DelStageDocument(id, objectId, flags);

        return Ok();
    }
    
    /// <summary>
    /// Установить значение атрибута.
    /// </summary>
    /// <param name="id">Идентификатор стадии</param>
    /// <param name="attributeName">Название переменной процесса</param>
    /// <param name="objectParams">Модель для установки значения атрибута</param>
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id:int}/attributes/{attributeName}")]
    public IActionResult SetStageAttrValue(int id, [FromRoute] string attributeName, SetStageAttrValueInputDto objectParams)
    {
        // The element must exist and the attribute name must be known, each failure answering 404
        // with the repository's error.
        var routeInfoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeInfoResult.IsFailure)
        {
            return NotFound(routeInfoResult.Error);
        }
        // The attribute is looked up by name alone, without the stage id, so this confirms that
        // the name is known, not that this stage carries it.
        var getRouteStageAttrValueResult = _routeItemRepository.GetRouteTaskAttributeByName(attributeName);
        if (getRouteStageAttrValueResult.IsFailure)
        {
            return NotFound(getRouteStageAttrValueResult.Error);
        }
        // CheckAccess is a nullable bool: null and true both send 1, and only false sends 0.
        // Access checking therefore stays on unless the body turns it off explicitly.
        _routeItemsSystem.SetStageAttrValue(id, attributeName, objectParams.Value, objectParams.CheckAccess != false ? 1 : 0);
        return Ok();
    }
    
    /// <summary>
    /// Удалить значение атрибута.
    /// </summary>
    /// <param name="id">Идентификатор стадии</param>
    /// <param name="attributeName">Название переменной процесса</param>
    /// <param name="checkAccess">Проверять права на изменение стадии</param>
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}/attributes/{attributeName}")]
    public IActionResult DelStageAttrValue(int id, [FromRoute] string attributeName, [FromQuery] bool checkAccess = true)
    {
        var routeInfoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeInfoResult.IsFailure)
        {
            return NotFound(routeInfoResult.Error);
        }
        // As in SetStageAttrValue, the attribute is checked by name only, independent of the
        // stage.
        var getRouteStageAttrValueResult = _routeItemRepository.GetRouteTaskAttributeByName(attributeName);
        if (getRouteStageAttrValueResult.IsFailure)
        {
            return NotFound(getRouteStageAttrValueResult.Error);
        }
        // checkAccess is a plain bool that defaults to true, so the comparison maps true to 1 and
        // false to 0.
        _routeItemsSystem.DelStageAttrValue(id, attributeName, checkAccess == true ? 1 : 0);
        return Ok();
    }
    /// <summary>
    /// Установка исполнителя на стадии
    /// </summary>
    /// <param name="id">Идентификатор стадии на которой меняем исполнителя</param>
    /// <param name="objectParams">Информация по новому исполнителю</param>
    /// <returns></returns>
    [Obsolete("Используй V4_SetStageExecutor")]
    [IgnoreApiExceptVersionTo("3.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id}/executor")]
    public IActionResult SetStageExecutor(int id, SetStageExecutorInputDto objectParams)
    {
        // The element must exist. UserId and PostId are each optional, and each one supplied must
        // exist (404). When both are null, the call still runs, with two nulls.
        var result = _routeItemRepository.GetRouteItemInfoById(id);
        if (result.IsFailure)
        {
            return NotFound(result.Error);
        }
        if (objectParams.UserId != null)
        {
            var userResult = UserExists(objectParams.UserId.Value);
            if (userResult.IsFailure)
            {
                return NotFound(userResult.Error);
            }
        }
        if (objectParams.PostId != null)
        {
            var postResult = PostExists(objectParams.PostId.Value);
            if (postResult.IsFailure)
            {
                return NotFound(postResult.Error);
            }
        }

        _routeItemsSystem.SetStageExecutor(id, objectParams.UserId, objectParams.PostId);
        return Ok();
    }
    
    /// <summary>
    /// Установка исполнителя на стадии
    /// </summary>
    /// <param name="id">Идентификатор стадии на которой меняем исполнителя</param>
    /// <param name="objectParams">Информация по новому исполнителю</param>
    /// <param name="checkAccess">Проверка доступа - запрет / разрешение на установку исполнителя.</param>
    /// <param name="execHandlers">DEPRECATED!!! Также необходим callback на стороне сервера, устарел</param>
    /// <returns></returns>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id}/executor")]
    public async Task<IActionResult> V4_SetStageExecutor(int id, V4_SetStageExecutorInputDto objectParams, bool checkAccess = true, bool execHandlers = true)
    {
        // The post and role conflict is tested before any lookup, so a body with both set answers
        // 400 even when the id is unknown.
        if (objectParams.PostId != null && objectParams.RoleId != null)
        {
            return BadRequest("Запрещено указывать одновременно и должность, и роль исполнителя.");
        }
        
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }

        // Multitasks are refused here, unlike in the document and attach actions: only stages and
        // sub-flows accept a single executor.
        switch (routeTaskResult.Value.RouteItemType)
        {
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.Stage:
                break;
            default:
                return BadRequest($"Элемент с id \"{id}\" не является стадией или подпроцессом.");
        }
        
        // Only the user and the post are looked up; RoleId is passed on without an existence
        // check.
        if (objectParams.UserId is not null)
        {
            var userResult = UserExists(objectParams.UserId.Value);
            if (userResult.IsFailure)
            {
                return NotFound(userResult.Error);
            }
        }
        
        if (objectParams.PostId is not null) 
        {
            var postResult = PostExists(objectParams.PostId.Value);
            if (postResult.IsFailure)
            {
                return NotFound(postResult.Error);
            }
        }
        
        // Built exactly as in V4_DelStageDocument. For example, checkAccess=true with
        // execHandlers=true sends CheckAccess | ExecuteHandlers to SetStageExecutor.
        WorkflowCheckFlags flags = (checkAccess ? WorkflowCheckFlags.CheckAccess : 0) | (execHandlers ? WorkflowCheckFlags.ExecuteHandlers : WorkflowCheckFlags.CheckNothing);
        
        await _workflowBusinessLogic.SetStageExecutor(id, objectParams.UserId, objectParams.PostId, objectParams.RoleId, flags);

        return Ok();
    }


    /// <summary>
    /// Установка исполнителя на стадии
    /// </summary>
    /// <param name="id">Идентификатор стадии на которой меняем исполнителя</param>
    /// <param name="objectParams">Информация по новому исполнителю</param>
    /// <returns></returns>
    [Obsolete("Используй V4_SetStageExecutorSimple")]
    [IgnoreApiExceptVersionTo("3.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id}/executor/simple")]
    public IActionResult SetStageExecutorSimple(int id, SetStageExecutorSimpleInputDto objectParams)
    {
        // The same checks as SetStageExecutor: the element exists, and any supplied user or post
        // exists, each failure answering 404.
        var result = _routeItemRepository.GetRouteItemInfoById(id);
        if (result.IsFailure)
        {
            return NotFound(result.Error);
        }
        if (objectParams.UserId != null)
        {
            var userResult = UserExists(objectParams.UserId.Value);
            if (userResult.IsFailure)
            {
                return NotFound(userResult.Error);
            }
        }
        if (objectParams.PostId != null)
        {
            var postResult = PostExists(objectParams.PostId.Value);
            if (postResult.IsFailure)
            {
                return NotFound(postResult.Error);
            }
        }
        // CheckAccess null or true sends 1 and false sends 0, so the body has to opt out of access
        // checking.
        _routeItemsSystem.SetStageExecutorSimple(id, objectParams.UserId, objectParams.PostId, objectParams.CheckAccess != false ? 1 : 0);
        return Ok();
    }
    
    /// <summary>
    /// Установка исполнителя на стадии
    /// </summary>
    /// <param name="id">Идентификатор стадии на которой меняем исполнителя</param>
    /// <param name="objectParams">Информация по новому исполнителю</param>
    /// <returns></returns>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{id}/executor/simple")]
    public IActionResult V4_SetStageExecutorSimple(int id, V4_SetStageExecutorSimpleInputDto objectParams)
    {
        // The post and role conflict is refused before the element is looked up, matching
        // V4_SetStageExecutor.
        if (objectParams.PostId != null && objectParams.RoleId != null)
        {
            return BadRequest("Запрещено указывать одновременно и должность, и роль исполнителя.");
        }
        
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }

        switch (routeTaskResult.Value.RouteItemType)
        {
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.Stage:
                break;
            default:
                return BadRequest($"Элемент с id \"{id}\" не является стадией или подпроцессом.");
        }
        
        if (objectParams.UserId is not null)
        {
            var userResult = UserExists(objectParams.UserId.Value);
            if (userResult.IsFailure)
            {
                return NotFound(userResult.Error);
            }
        }
        
        if (objectParams.PostId is not null) 
        {
            var postResult = PostExists(objectParams.PostId.Value);
            if (postResult.IsFailure)
            {
                return NotFound(postResult.Error);
            }
        }
        
        // RoleId goes through the Ex variant of the simple call. Access checking comes from the
        // body's nullable CheckAccess (null counts as on), not from query flags as in
        // V4_SetStageExecutor.
        _routeItemsSystem.SetStageExecutorSimpleEx(id, objectParams.UserId, objectParams.PostId, objectParams.CheckAccess != false ? 1 : 0, objectParams.RoleId);

        return Ok();
    }
    
    /// <summary>
    /// Открепление бизнес-процесса от стадии.
    /// </summary>
    /// <param name="id">Идентификатор стадии к которой прикреплен бп, требуется значение, превышающее 0</param>
    /// <param name="routeId">Идентификатор бп, требуется значение, превышающее 0</param>
    [Obsolete("Используй V4_DetachBProcFromStage")]
    [IgnoreApiExceptVersionTo("3.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}/routes/{routeId:int}/detach")]
    public IActionResult DetachBProcFromStage(int id, int routeId)
    {
        // The element and the route must both exist (404), with no type or typical checks before
        // the routeItemsSystem detaches the process.
        var routeItemInfoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemInfoResult.IsFailure)
        {
            return NotFound(routeItemInfoResult.Error);
        }
        var routeInfoResult = _routeRepository.GetById(routeId);
        if (routeInfoResult.IsFailure)
        {
            return NotFound(routeInfoResult.Error);
        }
        _routeItemsSystem.DetachBProcFromStage(id, routeId);
        return Ok();
    }
    
    /// <summary>
    /// Открепление бизнес-процесса от стадии.
    /// </summary>
    /// <param name="id">Идентификатор стадии к которой прикреплен бп; требуется значение, превышающее 0</param>
    /// <param name="routeId">Идентификатор бп; требуется значение, превышающее 0</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}/routes/{routeId:int}/detach")]
    public async Task<IActionResult> V4_DetachBProcFromStage(int id, int routeId)
    {
        // Gates in order: the element exists (404), it is a stage, sub-flow or multitask (400),
        // its own route is not typical (400), the target route exists (404), and the target route
        // is not typical (400).
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }
        
        switch (routeTaskResult.Value.RouteItemType)
        {
            case RouteItemTypes.Stage:
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.MultiTask:
                break;
            default:
                return BadRequest($"Элемент с идентификатором \"{id}\" не является стадией (подпроцессом, мультизаданием).");
        }

        // The element's route is judged by its RouteIsTypical integer, where 1 marks typical,
        // before the target route's boolean IsTypical is examined.
        if (routeTaskResult.Value.RouteIsTypical == 1)
        {
            return BadRequest($"Элемент с идентификатором \"{id}\" является элементом типового бизнес-процесса.");
        }
        

        var routeResult = _routeRepository.GetById(routeId);
        if (routeResult.IsFailure)
        {
            return NotFound(routeResult.Error);
        }
        
        if (routeResult.Value.IsTypical)
        {
            return BadRequest($"Бизнес-процесс с идентификатором \"{routeId}\" является типовым.");
        }

        await _workflowBusinessLogic.DetachBProcFromStage(id, routeId);

        return Ok();
    }
    
    /// <summary>
    /// Назначить владельца бизнес-процесса <see cref="InitiatorOfStageTypes.Owner"/>
    /// в качестве инициатора для стадии или подпроцесса,
    /// находящихся на типовом БП. Подпроцессы, добавленные в процесс, не поддерживаются.
    /// </summary>
    /// <param name="id">Идентификатор стадии или подпроцесса типового БП.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/initiator/owner")]
    public IActionResult AssignRouteOwnerAsStageInitiator(int id)
    {
        // The rule here is the reverse of attach and detach: the element's route must be typical
        // (RouteIsTypical equal to 1), otherwise 400. After that, the element must be a stage or
        // sub-flow; a multitask answers 400.
        var routeItemTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemTaskResult.IsFailure)
        {
            return NotFound(routeItemTaskResult.Error);
        }

        var routeItemTask = routeItemTaskResult.Value;
        if (routeItemTask.RouteIsTypical != 1)
        {
            return BadRequest($"Бизнес-процесс с идентификатором \"{routeItemTaskResult.Value.RouteId}\" не является типовым.");
        }

        if (routeItemTask.RouteItemType != RouteItemTypes.Stage && routeItemTask.RouteItemType != RouteItemTypes.SubFlow)
        {
            return BadRequest($"Элемент бизнес-процесса с идентификатором \"{id}\" не является стадией или подпроцессом.");
        }

        // Sends 1 to switch owner-as-initiator on; the matching delete action sends 0 to the same
        // call after the same checks.
        _routeItemsSystem.SetStageAssignOwner(id, 1);

        return Ok();
    }
    
    /// <summary>
    /// Удалить назначения владельца бизнес-процесса <see cref="InitiatorOfStageTypes.Owner"/>
    /// в качестве инициатора для стадии или подпроцесса,
    /// находящихся на типовом БП. Подпроцессы, добавленные в процесс, не поддерживаются.
    /// </summary>
    /// <param name="id">Идентификатор стадии или подпроцесса типового БП.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}/initiator/owner")]
    public IActionResult AbolitionRouteOwnerAsStageInitiator(int id)
    {
        // Same gates as AssignRouteOwnerAsStageInitiator: exists (404), the route is typical
        // (400), and the element is a stage or sub-flow (400).
        var routeItemTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemTaskResult.IsFailure)
        {
            return NotFound(routeItemTaskResult.Error);
        }

        var routeItemTask = routeItemTaskResult.Value;
        if (routeItemTask.RouteIsTypical != 1)
        {
            return BadRequest($"Бизнес-процесс с идентификатором \"{routeItemTaskResult.Value.RouteId}\" не является типовым.");
        }

        if (routeItemTask.RouteItemType != RouteItemTypes.Stage && routeItemTask.RouteItemType != RouteItemTypes.SubFlow)
        {
            return BadRequest($"Элемент бизнес-процесса с идентификатором \"{id}\" не является стадией или подпроцессом.");
        }

        // Sends 0 to the same call that the assign action gives 1.
        _routeItemsSystem.SetStageAssignOwner(id, 0);

        return Ok();
    }
    
    /// <summary>
    /// Обновить базовые/общие свойства стадии или подпроцесса.
    /// </summary>
    /// <param name="id">Идентификатор стадии или подпроцесса</param>
    /// <param name="objectParams">Параметры обновления</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("{id:int}/properties")]
    public IActionResult UpdateTaskProperties(int id, UpdateRouteStageOrSubFlowDto objectParams)
    {
        // The ?. operators let a body without ExecutorSection pass, since null?.PostId is null and
        // the conflict test is then false. The conflict is refused before the element lookup.
        if (objectParams.ExecutorSection?.PostId != null && objectParams.ExecutorSection?.RoleId != null)
        {
            return BadRequest($"Запрещено указывать одновременно и должность, и роль исполнителя в секции \"Исполнитель и должность/роль\".");
        }
        
        var routeItemTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemTaskResult.IsFailure)
        {
            return NotFound(routeItemTaskResult.Error);
        }

        var routeItemTask = routeItemTaskResult.Value;
        // Only stages and sub-flows are accepted; multitasks have their own properties endpoint.
        if (routeItemTask.RouteItemType != RouteItemTypes.Stage && routeItemTask.RouteItemType != RouteItemTypes.SubFlow)
        {
            return BadRequest($"Элемент бизнес-процесса с идентификатором \"{id}\" не является стадией или подпроцессом.");
        }

        // The whole body is handed to the routeItemsSystem; which sections are applied is decided
        // there.
        _routeItemsSystem.UpdateTaskProperties(id, objectParams);

        return Ok();
    }
    
    /// <summary>
    /// Обновить базовые/общие свойства мультизадания
    /// </summary>
    /// <param name="id">Идентификатор мультизадания</param>
    /// <param name="objectParams">Параметры обновления</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("multitasks/{id:int}/properties")]
    public IActionResult UpdateMultitaskProperties(int id, UpdateRouteMultitaskDto objectParams)
    {
        // Both executor lists are screened for entries that name a post and a role together before
        // the element is looked up. The add list is checked first, so its message wins when both
        // lists break the rule.
        if (AddExecutorsContainsPostAndRole(objectParams.ExecutorsSection?.AddExecutors))
        {
            return BadRequest($"Запрещено указывать одновременно и должность, и роль исполнителя в секции \"Исполнители/Добавление\".");
        }
        
        if (UpdateExecutorsContainsPostAndRole(objectParams.ExecutorsSection?.UpdateExecutors))
        {
            return BadRequest($"Запрещено указывать одновременно и должность, и роль исполнителя в секции \"Исполнители/Изменение\".");
        }
        
        var routeItemTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemTaskResult.IsFailure)
        {
            return NotFound(routeItemTaskResult.Error);
        }

        // Only a MultiTask element is accepted; stages and sub-flows answer 400 and must use the
        // properties endpoint for stages.
        if (routeItemTaskResult.Value.RouteItemType != RouteItemTypes.MultiTask)
        {
            return BadRequest($"Элемент бизнес-процесса с идентификатором \"{id}\" не является мультизаданием.");
        }
        
        _routeItemsSystem.UpdateMultitaskProperties(id, objectParams);
        
        return Ok();
    }

    /// <summary>
    /// Получить результат решения для мультизадания, входящего в бизнес-процесс.
    /// </summary>
    /// <param name="id">Идентификатор мультизадания, входящего в бизнес-процесс.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(RouteMultitaskDecisionTypes), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("multitasks/{id:int}/decision")]
    public IActionResult GetMultiTaskDecisionResult(int id)
    {
        // The element must exist (404) and be a multitask (400) before its decision is read.
        var routeItemTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemTaskResult.IsFailure)
        {
            return NotFound(routeItemTaskResult.Error);
        }

        if (routeItemTaskResult.Value.RouteItemType != RouteItemTypes.MultiTask)
        {
            return BadRequest($"Элемент бизнес-процесса с идентификатором \"{id}\" не является мультизаданием.");
        }
        
        // The integer from the routeItemsSystem is cast straight to RouteMultitaskDecisionTypes
        // and returned with 200.
        var decisionResult = (RouteMultitaskDecisionTypes)_routeItemsSystem.GetMultiTaskDecisionResult(id);

        return Ok(decisionResult);
    }
    
    /// <summary>
    /// Дать решение для исполнителя мультизадания.
    /// </summary>
    /// <param name="id">Идентификатор исполнителя мультизадания.</param>
    /// <param name="objectParams">Информация о решении.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("multitasks/executors/{id:int}/decision")]
    public async Task<IActionResult> SetMultiTaskWorkerDecision(int id, SetMultiTaskWorkerDecisionInputDto objectParams)
    {
        // Here id names a multitask worker, not a route item. The worker is resolved first (404),
        // then its MultiTaskId must load (404) and be of type MultiTask (400).
        var infoResult = _routeItemRepository.GetInfoAboutMultiTaskWorker(id);
        if (infoResult.IsFailure)
        {
            return NotFound(infoResult.Error);
        }

        var multiTaskId = infoResult.Value.MultiTaskId;
        var multiTaskInfo = _routeItemRepository.GetRouteItemInfoById(multiTaskId);
        if (multiTaskInfo.IsFailure)
        {
            return NotFound(multiTaskInfo.Error);
        }

        if (multiTaskInfo.Value.RouteItemType != RouteItemTypes.MultiTask)
        {
            return BadRequest($"Элемент бизнес-процесса с идентификатором \"{multiTaskId}\" не является мультизаданием.");
        }

        // The worker id, not the multitask id, is sent, with Decision converted to its int value
        // and the comment passed as given.
        await _workflowBusinessLogic.SetMultiTaskWorkerDecision(id, (int)objectParams.Decision, objectParams.Comment);

        return Ok();
    }

    /// <summary>
    /// Получить стадию по её id.
    /// </summary>
    /// <param name="id">Id стадии.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(V4_GetInfoAboutStageOutputDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("stages/{id:int}")]
    public IActionResult V4_GetInfoAboutStage(int id)
    {
        // An unknown id answers 404, but when the element exists and the stage-specific lookup
        // fails, the answer is 400, which keeps "no such element" apart from "element that the
        // stage query cannot return".
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }
        
        var stageResult = _routeItemRepository.GetRouteStageById(id);
        if (stageResult.IsFailure)
        {
            return BadRequest(stageResult.Error);
        }

        return Ok(stageResult.Value);
    }
    
    /// <summary>
    /// Получить подпроцесса по его id.
    /// </summary>
    /// <param name="id">Id подпроцесса.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(V4_GetInfoAboutSubFlowOutputDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("sub-flows/{id:int}")]
    public IActionResult V4_GetInfoAboutSubFlow(int id)
    {
        // The same split as V4_GetInfoAboutStage: 404 for an unknown element, and 400 when the
        // sub-flow lookup fails for an existing one.
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }
        
        var subFlowResult = _routeItemRepository.GetRouteSubFlowById(id);
        if (subFlowResult.IsFailure)
        {
            return BadRequest(subFlowResult.Error);
        }

        return Ok(subFlowResult.Value);
    }

    /// <summary>
    /// Получить список исполнителей стадии.
    /// Добавлены поля по ПРом, Оподписание.
    /// </summary>
    /// <param name="id">Id исполнителя стадии.</param>
    /// <param name="mode">Режим отображения исполнителей (в работе, настоящие исполнители, приостановленные/удаленные/долженствующие, все).</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<V4_GetTaskListForActorOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpGet("actors/{id:int}")]
    public IActionResult V4_GetTaskListForActor(int id, GetTaskListForActorModeTypes mode = GetTaskListForActorModeTypes.InComplete)
    {
        // mode is checked with EnumValidator.CheckEnum, so a numeric query value outside the enum
        // answers 422 before the repository runs. The actor id itself is not looked up before the
        // task list is read.
        var result = EnumValidator.CheckEnum(mode);
        if (result.IsFailure)
        {
            return UnprocessableEntity(result.Error);
        }
        
        var data = _routeItemRepository.GetTaskListForActor(id, mode);
        return Ok(data);
    }
    
    /// <summary>
    /// Обновить атрибуты/значения стадии.
    /// Добавлены поля по ПРом, Оподписание.
    /// </summary>
    /// <param name="id">Id обновляемой стадии.</param>
    /// <param name="objectParams">Параметры обновления стадии.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("stages/{id:int}")]
    public async Task<IActionResult> V4_UpdateStage(int id, V4_UpdateStageInputDto objectParams)
    {
        // The post and role conflict is refused before the element lookup, as in the other V4
        // executor actions.
        if (objectParams.PostId != null && objectParams.RoleId != null)
        {
            return BadRequest("Запрещено указывать одновременно и должность, и роль исполнителя.");
        }
        
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }
        
        // Only a Stage is accepted; a sub-flow or multitask id answers 400.
        if (routeTaskResult.Value.RouteItemType != RouteItemTypes.Stage)
        {
            return BadRequest($"Элемент бизнес-процесса с id \"{id}\" не является стадией.");
        }
        
        // The element id from the route is what InsUpdStageIntoBP receives in its routeId
        // argument.
        var routeId = id;

        // All stage fields come from the body, with the eighth argument fixed to null. The call is
        // awaited before the 200 is sent.
        await _workflowBusinessLogic.InsUpdStageIntoBP(objectParams.Task,
            objectParams.CriticalTerm, objectParams.DatePlan, objectParams.CanControl,
            objectParams.IsActive, objectParams.PostId, objectParams.UserId, null,
            objectParams.CanTransform, routeId, objectParams.TimeConstraint, objectParams.FromBpStart, objectParams.RoleId);
        
        return Ok();
    }
    
    /// <summary>
    /// Вернуть бизнес-процесс между стадиями
    /// </summary>
    /// <param name="fromId">Id стадии с которой инициализирован возврат.</param>
    /// <param name="toId">Id стадии на которую нужно вернуть бизнес-процесс</param>
    /// <param name="objectParams">Модель со стадиями и сообщением для возврата.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("{fromId:int}/roll-back/{toId:int}")]
    public async Task<IActionResult> V4_RollBackStages(int fromId, int toId, V4_RollBackStagesInputDto objectParams)
    {
        // Both ends must exist, the source first, each failure answering 404.
        var fromRouteTaskResult = _routeItemRepository.GetRouteItemInfoById(fromId);
        if (fromRouteTaskResult.IsFailure)
        {
            return NotFound(fromRouteTaskResult.Error);
        }

        var toRouteTaskResult = _routeItemRepository.GetRouteItemInfoById(toId);
        if (toRouteTaskResult.IsFailure)
        {
            return NotFound(toRouteTaskResult.Error);
        }

        var first = fromRouteTaskResult.Value;
        var second = toRouteTaskResult.Value;

        // CheckRouteTasks needs both items to be a stage, sub-flow or multitask and to share a
        // RouteId. For example, a from item in route 4 and a to item in route 9 answer 400.
        var check = CheckRouteTasks(first, second);
        if (check.IsFailure)
        {
            return BadRequest(check.Error);
        }

        // The route is taken from the from item; after the check above, the to item has the same
        // RouteId.
        var routeResult = _routeRepository.GetById(first.RouteId);
        if (routeResult.IsFailure)
        {
            return NotFound(routeResult.Error);
        }

        // A typical route cannot be rolled back; this is checked after the element pair is
        // validated.
        if (routeResult.Value.IsTypical)
        {
            return BadRequest($"Бизнес процесс с \"id\" {routeResult.Value.Id}, к которому относятся элементы, является типовым.");
        }

        // Each extra stage id must exist (404) and pass the same check against the from item
        // (400), so every element named in the rollback lies in the one route. The first failing
        // id ends the loop and the request.
        if (objectParams.StagesIds is not null)
        {
            foreach (var item in objectParams.StagesIds)
            {
                var stageTaskResult = _routeItemRepository.GetRouteItemInfoById(item);
                if (stageTaskResult.IsFailure)
            {
                return NotFound(stageTaskResult.Error);
            }

                check = CheckRouteTasks(first, stageTaskResult.Value);
                if (check.IsFailure)
            {
                    return BadRequest(check.Error);
                }
            }
        }

        // The ids are joined with semicolons; for example, [12, 15] becomes "12;15". A null list
        // is sent as an empty string.
        var stages = objectParams.StagesIds is null ? string.Empty : string.Join(';', objectParams.StagesIds);

        // Route and item ids come from the looked-up items, not from the path values, and the
        // message is passed as given.
        await _workflowBusinessLogic.RollBackStages(first.RouteId, first.RouteItemId, second.RouteItemId, stages, objectParams.Message);
        
        return Ok();
    }

    /// <summary>
    /// Установить состояние стадии в бизнес-процессе.
    /// </summary>
    /// <param name="id">Id устанавливаемой стадии.</param>
    /// <param name="objectParams">Параметры установки состояния стадии.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpPut("{id:int}/state")]
    public async Task<IActionResult> V4_SetTaskState(int id, V4_SetTaskStateInputDto objectParams)
    {
        // The element must exist (404) and be a stage or sub-flow (400); multitasks are refused.
        var routeTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeTaskResult.IsFailure)
        {
            return NotFound(routeTaskResult.Error);
        }
        
        var first = routeTaskResult.Value;

        switch (first.RouteItemType)
        {
            case RouteItemTypes.Stage:
            case RouteItemTypes.SubFlow:
                break;
            default:
                return BadRequest($"Элемент с id \"{id}\" не является стадией или подпроцессом.");
        }

        // The state is validated after the element checks, so an element of the wrong type answers
        // 400 before an undefined state could answer 422.
        var stateResult = EnumValidator.CheckEnum(objectParams.State);
        if (stateResult.IsFailure)
        {
            return UnprocessableEntity(stateResult.Error);
        }
        
        // RouteId and RouteItemId come from the looked-up item; the state enum is sent as its int
        // value.
        await _workflowBusinessLogic.SetTaskState(first.RouteId, first.RouteItemId, (int)objectParams.State, objectParams.Message);

        return Ok();
    }
    
    /// <summary>
    /// Перевести подпроцесс в состояние стадии
    /// </summary>
    /// <param name="id">Id устанавливаемого подпроцесса.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("sub-flows/{id:int}/to-stage")]
    public async Task<IActionResult> V4_TransformSubProcessToStage(int id)
    {
        // The element must exist (404), be a SubFlow (400) and not belong to a typical route
        // (400), checked in that order.
        var routeItemTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemTaskResult.IsFailure)
        {
            return NotFound(routeItemTaskResult.Error);
        }
        if (routeItemTaskResult.Value.RouteItemType != RouteItemTypes.SubFlow)
        {
            return BadRequest($"Элемент маршрута с идентификатором \"{id}\" не является подпроцессом.");
        }
        
        if (routeItemTaskResult.Value.RouteIsTypical == 1)
        {
            return BadRequest($"Элемент маршрута с идентификатором \"{id}\" является элементом типового бизнес-процесса.");
        }

        await _workflowBusinessLogic.TransformSubProcessToStage(id);

        return Ok();
    }
    
    /// <summary>
    /// Перевести стадию в состояние подпроцесса.
    /// </summary>
    /// <remarks>
    /// Параметр TypicalRouteId - Если указан, то будут
    /// проверены объекты, с которыми в настоящее время связана стадия, на принадлежность типовому БП, указанному в параметре.
    /// </remarks>
    /// <param name="id">Id устанавливаемой стадии.</param>
    /// <param name="objectParams">Параметры установки подпроцесса.</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPost("stages/{id:int}/to-sub-flow")]
    public async Task<IActionResult> V4_TransformStageToSubProcess(int id, V4_TransformStageToSubProcessInputDto objectParams)
    {
        // Mirror of V4_TransformSubProcessToStage: the element must exist, be a Stage and not
        // belong to a typical route. TypicalRouteId is passed through, and it may be null.
        var routeItemTaskResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemTaskResult.IsFailure)
        {
            return NotFound(routeItemTaskResult.Error);
        }
        if (routeItemTaskResult.Value.RouteItemType != RouteItemTypes.Stage)
        {
            return BadRequest($"Элемент маршрута с идентификатором \"{id}\" не является стадией.");
        }
        if (routeItemTaskResult.Value.RouteIsTypical == 1)
        {
            return BadRequest($"Элемент маршрута с идентификатором \"{id}\" является элементом типового бизнес-процесса.");
        }

        await _workflowBusinessLogic.TransformStageToSubProcess(id, objectParams.TypicalRouteId);

        return Ok();
    }

    /// <summary>
    /// Получить список объектов, присоединенных к стадии
    /// </summary>
    /// <param name="id">Идентификатор стадии; требуется значение, превышающее 0</param>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<GetAttachDocListIntoStageOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}/objects/attached")]
    public IActionResult GetAttachDocListIntoStage(int id)
    {
        // The typical check runs before the type check, so an element of a typical route answers
        // with the typical message even when it is not a stage.
        var routeItemInfoResult = _routeItemRepository.GetRouteItemInfoById(id);
        if (routeItemInfoResult.IsFailure)
        {
            return NotFound(routeItemInfoResult.Error);
        }
        
        if (routeItemInfoResult.Value.RouteIsTypical == 1)
        {
            return BadRequest($"Элемент маршрута с идентификатором \"{id}\" является элементом типового бизнес-процесса.");
        }

        switch (routeItemInfoResult.Value.RouteItemType)
        {
            case RouteItemTypes.Stage:
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.MultiTask:
                break;
            default:
                return BadRequest($"Элемент маршрута с идентификатором \"{id}\" не является стадией, подпроцессом или мультизаданием.");
        }
        
        // Rows describing attached objects are mapped to GetAttachDocListIntoStageOutputDto and
        // returned with 200.
        var objects = _routeItemsSystem.GetAttachDocListIntoStage(id).ReadToEnumerable<GetAttachDocListIntoStageOutputDto>().ToList();
        return Ok(objects);
    }
    
    /// <summary>
    /// Изменить активность мультизадания.
    /// </summary>
    /// <param name="id">Идентификатор мультизадания, требуется значение, превышающее 0</param>
    /// <param name="objectParams">Модель мультизадания</param>
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("multitasks/{id:int}/active")]
    
    public IActionResult SetMultiTaskActive(int id, SetMultiTaskActiveInputDto objectParams)
    {
        // Получить информацию о мультизадании
        var infoResult = _routeItemRepository.GetRouteItemInfoById(id);
        // Проверка существует ли мультизадание
        if (infoResult.IsFailure)
        {
            return NotFound(infoResult.Error);
        }
        // Проверка является ли маршруг мультизаданием
        if (infoResult.Value.RouteItemType != RouteItemTypes.MultiTask)
        {
            return BadRequest($"Элемент маршрута с идентификатором \"{id}\" не является мультизаданием.");
        }
        // Получить информацию о том есть ли вохможность расформирования и остальные переменные мультизадания
        var multiTaskInfo = _routeItemsSystem.GetInfoAboutMultiTask(id).ReadToEnumerable<GetInfoAboutMultiTaskOutputDto>().First();
        
        // Если требуемая активность отличается от текущей
        if (objectParams.IsActive != multiTaskInfo.Actuated)
        {
            // First() throws InvalidOperationException if the info query returns no row. Every
            // current multitask value is sent back unchanged except activity: PossibleDeactuated
            // null or true sends 1 and false sends 0, IsActive is converted the same way, and enum
            // fields are cast to int. When IsActive already equals Actuated, nothing is written,
            // so repeating the request still returns 200.
            _routeItemsSystem.UpdateMultiTask(id, multiTaskInfo.Task, multiTaskInfo.CriticalTerm,
                multiTaskInfo.DateExecutionPlan, multiTaskInfo.PossibleDeactuated != false ? 1 : 0,
                objectParams.IsActive != false ? 1 : 0, multiTaskInfo.TimePlan, (int)multiTaskInfo.FromBPStart,
                multiTaskInfo.Quorum, (int)multiTaskInfo.QuorumUnit, multiTaskInfo.RejectImmediate, (int)multiTaskInfo.AppointerWorkers, true);
        }
        return Ok();
    }
    
    /// <summary>
    /// Получить список задач пользователя или его должностей.
    /// </summary>
    /// <param name="userId">Идентификатор пользователя; требуется значение, превышающее 0</param>
    /// <param name="roles">Список ролей пользователя в БП: Исполнитель, Административный контроль(Наблюдатель) - указываются множественным параметром. Если список пустой, то выбираются обе роли.</param>
    /// <param name="processStates">Список состояний процесса, указываются множественным параметром. Если список пустой, то только по "Работа задач".</param>
    /// <remarks>
    /// Возможные состояния процесса:
    ///     0 - Работа задач.
    ///     1 - Пауза.
    ///     2 - Работа задач и в прошлом выполнении вызывался компенсатор.
    ///     3 - Задачи остановлены, вызван механизм компенсации.
    ///     4 - Стадия находится в режиме доработки.
    /// </remarks>
    /// <param name="stageStatesMode">Режим состояния стадий - Все/В обработке/Обработанные. Если указано "Обработанные", то "processStates" игнорируется.</param>
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(IEnumerable<GetTaskListForUserOutputDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpGet("users/{userId:int}")]
    public IActionResult GetTaskListForUser(int userId, [FromQuery(Name = "r")] WorkflowUserEngagementTypes[] roles, [FromQuery(Name = "ps")] ProcessStates[] processStates, [FromQuery(Name = "ts")] WorkflowTaskStateOfActivityMode stageStatesMode = WorkflowTaskStateOfActivityMode.All)
    {
        // Each query array is checked item by item, and a null or empty array passes and is handed
        // on as it is. All enum errors answer 422 and are checked before the user lookup can
        // answer 404.
        var rolesResult = CheckEnumCollection(roles);
        if (rolesResult.IsFailure)
        {
            return UnprocessableEntity(rolesResult.Error);
        }
        
        var processStatesResult = CheckEnumCollection(processStates);
        if (processStatesResult.IsFailure)
        {
            return UnprocessableEntity(processStatesResult.Error);
        }
        
        var stageStatesResult = EnumValidator.CheckEnum(stageStatesMode);
        if (stageStatesResult.IsFailure)
        {
            return UnprocessableEntity(stageStatesResult.Error);
        }
        
        // The user must exist, judged by UserExists; no existence check is made on roles or states
        // beyond their enum values.
        var userInfo = UserExists(userId);
        if (userInfo.IsFailure)
        {
            return NotFound(userInfo.Error);
        }

        var data = _routeItemRepository.GetTaskListForUser(userId, roles, processStates, stageStatesMode);
        return Ok(data);
    }

    /// <summary>
    /// Asks the object info system by id alone, casts the answer to int, and treats any value above
    /// 0 as found. Zero or a negative value gives a failure whose message callers return as 404.
    /// </summary>
    private Result ObjectExists(int objectId)
    {
        var name = (int)_objectInfoSystem.ExistsObject("", "", "", objectId);
        return name > 0
            ? Result.Success()
            : Result.Failure($"Объект с идентификатором \"{objectId}\" не найден.");
    }
    
    /// <summary>
    /// Existence is inferred from GetUserGroups with 0 as its second argument: at least one row in
    /// the resulting DataTable counts as found, and zero rows count as missing.
    /// </summary>
    private Result UserExists(int userId)
    {
        var exists = _organizationStructureSystem.GetUserGroups(userId, 0).ToDataTable().Rows.Count > 0;
        return exists
            ? Result.Success()
            : Result.Failure($"Пользователь с идентификатором \"{userId}\" не найден.");
    }

    /// <summary>
    /// The same lookup as UserExists, with 1 as the second argument and the id treated as a post
    /// id. Zero rows give the failure message for a missing post.
    /// </summary>
    private Result PostExists(int unitId)
    {
        var exists = _organizationStructureSystem.GetUserGroups(unitId, 1).ToDataTable().Rows.Count > 0;
        return exists
            ? Result.Success()
            : Result.Failure($"Должность с идентификатором \"{unitId}\" не найдена.");
    }

    /// <summary>
    /// A null array gives null == true, which is false. Null elements or executors make PostId
    /// null, so they are skipped. Example: [{Post 3, Role null}, {Post 4, Role 2}] is true because
    /// of the second entry.
    /// </summary>
    private bool AddExecutorsContainsPostAndRole(AddMultitaskExecutor[] addExecuters)
    {
        return addExecuters?.Any(x => x?.Executor?.PostId != null && x?.Executor?.RoleId != null) == true;
    }

    /// <summary>
    /// Same test as AddExecutorsContainsPostAndRole, applied to the update entries.
    /// </summary>
    private bool UpdateExecutorsContainsPostAndRole(UpdateMultitaskExecutor[] updateExecuters)
    {
        return updateExecuters?.Any(x => x?.Executor?.PostId != null && x?.Executor?.RoleId != null) == true;
    }

    /// <summary>
    /// Checks the first item's type, then the second item's type, then a shared RouteId, and
    /// returns the first failure. V4_RollBackStages calls it for the from/to pair and for each
    /// extra stage against the from item.
    /// </summary>
    private Result CheckRouteTasks(V4_GetInfoAboutItemOutputDto first, V4_GetInfoAboutItemOutputDto second)
    {
        switch (first.RouteItemType)
        {
            case RouteItemTypes.Stage:
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.MultiTask:
                break;
            default:
                return Result.Failure($"Элемент с id \"{first.RouteItemId}\" не является стадией, подпроцессом, мультизаданием");
        }

        switch (second.RouteItemType)
        {
            case RouteItemTypes.Stage:
            case RouteItemTypes.SubFlow:
            case RouteItemTypes.MultiTask:
                break;
            default:
                return Result.Failure($"Элемент с id \"{second.RouteItemId}\" не является стадией, подпроцессом, мультизаданием");
        }

        if (first.RouteId != second.RouteId)
        {
            return Result.Failure($"Стадия (подроцесс, мультизадание) с id \"{first.RouteItemId}\" не является элементом одного маршрута с стадией (подпроцессам, мультизаданием) с id \"{second.RouteItemId}\"");
        }

        return Result.Success();
    }

    /// <summary>
    /// Count() walks the sequence once before the loop walks it again. The first undefined value is
    /// returned as the failure, and later items are not checked; a null or empty collection
    /// succeeds.
    /// </summary>
    private Result CheckEnumCollection<T>(IEnumerable<T> enumCollection) where T : Enum
    {
        if (enumCollection != null && enumCollection.Count() > 0)
        {
            foreach (var enumItem in enumCollection)
            {
                var result = EnumValidator.CheckEnum(enumItem);
                if (result.IsFailure)
                {
                    return result;
                }
            }
        }
        return Result.Success();
    }
}
