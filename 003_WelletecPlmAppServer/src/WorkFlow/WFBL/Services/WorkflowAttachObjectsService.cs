/*
 * Attaches and detaches documents and business processes to or from a business process or a stage.
 * Each persisting contract call is wrapped between "Before" and "After" handler runs from
 * AutoOperationExecutorService. Stage operations first look up the route item through
 * RouteItemRepository and reject unsuitable item types with PdmException 70106, and any handler
 * run that returns false raises PdmException 70107. A failing "Before" stops the call before the
 * contract is touched, while a failing "After" is raised only after the change is made. Stage
 * document operations run handlers only when the flags contain FireAutoOperations; the other
 * operations always run them.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using Welletec.Plm.AppServer.Common;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

/// <summary>
/// Сервис прикрепления/открепления объектов в бп и стадии (задании, многоступенчатой операции, подпроцессе)
/// </summary>
public sealed class WorkflowAttachObjectsService
{
    /// <summary>
    /// Injected collaborators, set once in the constructor and never reassigned; the service keeps
    /// no other state between calls.
    /// </summary>
    private readonly AutoOperationExecutorService _autoOperationExecutorService;
    private readonly IBPContract _bPContract;
    private readonly IRouteItemsContract _routeItemsContract;
    private readonly RouteItemRepository _routeItemRepository;

    /// <summary>
    /// Each dependency is checked for null up front, so a misconfigured container fails at
    /// construction rather than on the first attach or detach call.
    /// </summary>
    public WorkflowAttachObjectsService(AutoOperationExecutorService autoOperationExecutorService, IBPContract bPContract, IRouteItemsContract routeItemsContract, RouteItemRepository routeItemRepository)
    {
        ArgumentNullException.ThrowIfNull(autoOperationExecutorService, nameof(autoOperationExecutorService));
        ArgumentNullException.ThrowIfNull(bPContract, nameof(bPContract));
        ArgumentNullException.ThrowIfNull(routeItemsContract, nameof(routeItemsContract));
        ArgumentNullException.ThrowIfNull(routeItemRepository, nameof(routeItemRepository));

        _autoOperationExecutorService = autoOperationExecutorService;
        _bPContract = bPContract;
        _routeItemsContract = routeItemsContract;
        _routeItemRepository = routeItemRepository;
    }

    /// <summary>
    /// Добавление документа в список прикрепленных к бизнес-процессу
    /// </summary>
    /// <param name="routeId"></param>
    /// <param name="docId"></param>
    /// <param name="parentDocId"></param>
    /// <param name="ct"></param>
    public async Task AddBPDocument(int routeId, int docId, int parentDocId, CancellationToken ct = default)
    {
        // The same parameter object is passed to both the "Before" and "After" runs, so handlers
        // on both sides see identical data. A parentDocId of 0 is exposed to handlers as null,
        // e.g. (routeId 5, docId 12, parent 0) gives ObjectId 12, ParentObjectId null.
        AttachDocumentRouteEventParameter eventParam = new()
        {
            RouteEventCode = WorkflowRouteHandlerCodes.AttachObject,
            ObjectId = docId,
            ParentObjectId = parentDocId == 0 ? null : parentDocId,
        };

        // Handlers run before the contract call; a false result aborts with 70107 and the document
        // is not attached.
        var before = await _autoOperationExecutorService.RepeatedExecBPHandlers(
            routeId, WorkflowRouteHandlerCodes.AttachObject, WorkflowHandlerTypes.Before, eventParam, ct);
        if (!before)
        {
            throw new PdmException(70107, "Обработчики \"До\" \"Прикрепление объекта к бизнес-процессу\" завершились с ошибкой");
        }
        // The contract still receives the raw parentDocId, so 0 is passed through here as 0,
        // unlike the null seen by the handlers.
        _bPContract.AddBPDocument(routeId, docId, parentDocId);

        // At this point the attachment has already been written, so an exception thrown for a
        // false "After" result comes after the change rather than instead of it.
        var after = await _autoOperationExecutorService.RepeatedExecBPHandlers(
            routeId, WorkflowRouteHandlerCodes.AttachObject, WorkflowHandlerTypes.After, eventParam, ct);
        if (!after)
        {
            throw new PdmException(70107, "Обработчики \"После\" \"Прикрепление объекта к бизнес-процессу\" завершились с ошибкой");
        }
    }

    /// <summary>
    /// Добавление нескольких документов в список прикрепленных к бизнес-процессу
    /// </summary>
    /// <param name="routeId"></param>
    /// <param name="docs">Кортежи: идентификатор вложения(обязательное значение), идентификатор папки(если 0 или 
    /// null, то теряется ссылка на папку)</param>
    /// <param name="ct"></param>
    public async Task<TableResult> AddBPDocuments(int routeId, (int ObjectId, int? ParentObjectId)[] docs, CancellationToken ct = default)
    {
        // The batch variant passes the whole tuple array to the handlers in one run rather than
        // calling them per document. A null ParentObjectId stays null in both the handler run and
        // the contract rows.
        var before = await _autoOperationExecutorService.ExecuteBPHandlerBatchAttachObjects(
            routeId, WorkflowRouteHandlerCodes.AttachObject, WorkflowHandlerTypes.Before, docs, ct);
        if (!before)
        {
            throw new PdmException(70107, "Обработчики \"До\" \"Прикрепление объекта к бизнес-процессу\" завершились с ошибкой");
        }

        // Each tuple becomes a two-element row in the fixed order {ObjectId, ParentObjectId}; the
        // contract reads rows positionally, so this order must not change. For example, (7, null)
        // becomes [7, null].
        var attachResult = _bPContract.AddBPDocuments(routeId, docs.Select(x => new object[] 
        { 
            x.ObjectId, 
            x.ParentObjectId,
        }).ToArray());

        // Runs with the same docs array as the "Before" run, after the contract call has already
        // persisted the rows.
        var after = await _autoOperationExecutorService.ExecuteBPHandlerBatchAttachObjects(
            routeId, WorkflowRouteHandlerCodes.AttachObject, WorkflowHandlerTypes.After, docs, ct);
        if (!after)
        {
            throw new PdmException(70107, "Обработчики \"После\" \"Прикрепление объекта к бизнес-процессу\" завершились с ошибкой");
        }

        // The contract's table result is returned only when both handler runs succeeded; otherwise
        // an exception replaces it.
        return attachResult;
    }

    /// <summary>
    /// Добавление документа в список прикрепленных к стадии (подпроцессу, мультизаданию)
    /// </summary>
    /// <param name="stageId"></param>
    /// <param name="objectId"></param>
    /// <param name="parentObjectId"></param>
    /// <param name="flags"></param>
    /// <param name="ct"></param>
    /// <exception cref="PdmException"></exception>
    public async Task AddStageDocument(int stageId, int objectId, int parentObjectId, WorkflowCheckFlags flags, CancellationToken ct = default)
    {
        // проверяем является ли элемент заданием или подпроцессом
        var itemInfoResult = _routeItemRepository.GetRouteItemInfoById(stageId);
        // A failed lookup for stageId is turned into PdmException 70106 carrying the repository's
        // error text, before any handler runs.
        if (itemInfoResult.IsFailure)
        {
            throw new PdmException(70106, itemInfoResult.Error);
        }
        var item = itemInfoResult.Value;

        // Only tasks, multitasks and subprocesses accept attached documents; any other route item
        // type is rejected with 70106.
        if (item.RouteItemType is not (
            RouteItemTypes.Task or
            RouteItemTypes.MultiTask or
            RouteItemTypes.SubProcess))
        {
            throw new PdmException(70106, $"Элемент \"{stageId}\" процесса \"{item.RouteId}\" не является заданием, мультизаданием или подпроцессом!");
        }

        // Handlers are gated by a bitwise test of the FireAutoOperations flag; without it the
        // stage attachment happens with no "Before" or "After" run at all.
        if ((flags & WorkflowCheckFlags.FireAutoOperations) > 0)
        {
            // The single object is wrapped in a one-element array so the batch handler executor
            // can be reused. item.RouteId is the process that owns the stage, and parentObjectId
            // is passed as given, so 0 stays 0 here.
            var before = await _autoOperationExecutorService.ExecuteStageHandlerBatchAttachObjects(
                stageId, WorkflowStageHandlerCodes.AddObj, WorkflowHandlerTypes.Before, item.RouteId, 
                [(objectId, parentObjectId )], ct);
            if (!before)
            {
                throw new PdmException(70107, "Обработчики \"До\" \"Прикрепление объекта к стадии (подпроцессу, мультизаданию)\" завершились с ошибкой");
            }
        }
        // Only the bit with value 2 of the flags is forwarded, so the result is either 0 or 2. For
        // example, flags with numeric value 3 pass 2, and value 1 passes 0.
        _routeItemsContract.AddStageDocumentSimple(stageId, objectId, parentObjectId, (int)flags & 2);
        // Same flag test as above, so "Before" and "After" runs are either both skipped or both
        // attempted; "After" runs only if the contract call did not throw.
        if ((flags & WorkflowCheckFlags.FireAutoOperations) > 0)
        {
            var after = await _autoOperationExecutorService.ExecuteStageHandlerBatchAttachObjects(
                stageId, WorkflowStageHandlerCodes.AddObj, WorkflowHandlerTypes.After, item.RouteId, 
                [(objectId, parentObjectId )], ct);
            if (!after)
            {
                throw new PdmException(70107, "Обработчики \"После\" \"Прикрепление объекта к стадии (подпроцессу, мультизаданию)\" завершились с ошибкой");
            }
        }
    }

    /// <summary>
    /// Добавление нескольких документов в список прикрепленных к стадии (подпроцессу, мультизаданию)
    /// </summary>
    /// <param name="stageId"></param>
    /// <param name="objs">Кортежи: идентификатор вложения(обязательное значение), идентификатор папки(если 0 или 
    /// null, то теряется ссылка на папку)</param>
    /// <param name="flags"></param>
    /// <param name="ct"></param>
    /// <exception cref="PdmException"></exception>
    public async Task<TableResult> AddStageDocuments(int stageId, (int ObjectId, int? ParentObjectId)[] objs, WorkflowCheckFlags flags, CancellationToken ct = default)
    {
        // проверяем является ли элемент заданием или подпроцессом
        var itemInfoResult = _routeItemRepository.GetRouteItemInfoById(stageId);
        // Same lookup and 70106 failure as the single-object variant, done before any handler or
        // contract call.
        if (itemInfoResult.IsFailure)
        {
            throw new PdmException(70106, itemInfoResult.Error);
        }
        var item = itemInfoResult.Value;

        // Stage type rule matches AddStageDocument: task, multitask or subprocess only.
        if (item.RouteItemType is not (
            RouteItemTypes.Task or
            RouteItemTypes.MultiTask or
            RouteItemTypes.SubProcess))
        {
            throw new PdmException(70106, $"Элемент \"{stageId}\" процесса \"{item.RouteId}\" не является заданием, мультизаданием или подпроцессом!");
        }

        // With FireAutoOperations set, the whole objs array goes to one batch handler run; without
        // it no handlers run for this stage.
        if ((flags & WorkflowCheckFlags.FireAutoOperations) > 0)
        {
            var before = await _autoOperationExecutorService.ExecuteStageHandlerBatchAttachObjects(
                stageId, WorkflowStageHandlerCodes.AddObj, WorkflowHandlerTypes.Before, item.RouteId, objs, ct);
            if (!before)
            {
                throw new PdmException(70107, "Обработчики \"До\" \"Прикрепление объекта к стадии (подпроцессу, мультизаданию)\" завершились с ошибкой");
            }
        }
        // Rows are built as {ObjectId, ParentObjectId} in that order, as for AddBPDocuments.
        // Unlike AddStageDocument, no part of the flags is passed to the contract here.
        var attachResult = _routeItemsContract.AddStageDocuments(stageId, objs.Select(x => new object[] 
        { 
            x.ObjectId, 
            x.ParentObjectId,
        }).ToArray());
        // Runs after the rows are written, so a false result throws after the attachment has taken
        // effect.
        if ((flags & WorkflowCheckFlags.FireAutoOperations) > 0)
        {
            var after = await _autoOperationExecutorService.ExecuteStageHandlerBatchAttachObjects(
                stageId, WorkflowStageHandlerCodes.AddObj, WorkflowHandlerTypes.After, item.RouteId, objs, ct);
            if (!after)
            {
                throw new PdmException(70107, "Обработчики \"После\" \"Прикрепление объекта к стадии (подпроцессу, мультизаданию)\" завершились с ошибкой");
            }
        }

        return attachResult;
    }

    /// <summary>
    /// удаление документа из списка прикрепленных к бизнес-процессу
    /// </summary>
    /// <param name="routeId"></param>
    /// <param name="docId"></param>
    /// <param name="ct"></param>
    public async Task DelBPDocument(int routeId, int docId, CancellationToken ct = default)
    {
        // Only the object id is carried for detaching; there is no parent id in this event.
        DeAttachDocumentRouteEventParameter eventParam = new()
        {
            RouteEventCode = WorkflowRouteHandlerCodes.DeAttachObject,
            ObjectId = docId,
        };
        // A false "Before" result aborts with 70107 and leaves the document attached.
        var before = await _autoOperationExecutorService.RepeatedExecBPHandlers(
            routeId, WorkflowRouteHandlerCodes.DeAttachObject, WorkflowHandlerTypes.Before, eventParam, ct);
        if (!before)
        {
            throw new PdmException(70107, "Обработчики \"До\" \"Удаление объекта из списка прикрепленных к бизнес-процессу\" завершились с ошибкой");
        }
        // Removes the document from the process's attached list between the two handler runs.
        _bPContract.DelBPDocument(routeId, docId);

        var after = await _autoOperationExecutorService.RepeatedExecBPHandlers(
            routeId, WorkflowRouteHandlerCodes.DeAttachObject, WorkflowHandlerTypes.After, eventParam, ct);
        if (!after)
        {
            throw new PdmException(70107, "Обработчики \"После\" \"Удаление объекта из списка прикрепленных к бизнес-процессу\" завершились с ошибкой");
        }
    }

    /// <summary>
    /// Удаление документа из списка прикрепленных к стадии (подпроцессу, мультизаданию)
    /// </summary>
    /// <param name="stageId"></param>
    /// <param name="objectId"></param>
    /// <param name="flags"></param>
    /// <param name="ct"></param>
    /// <exception cref="PdmException"></exception>
    public async Task DelStageDocument(int stageId, int objectId, WorkflowCheckFlags flags, CancellationToken ct = default)
    {
        // The lookup happens before the event parameter is built, so an unknown stageId fails with
        // 70106 before anything else.
        var stageInfoResult = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (stageInfoResult.IsFailure)
        {
            throw new PdmException(70106, stageInfoResult.Error);
        }
        var stage = stageInfoResult.Value;

        // Prepared before the type check but used only by handler runs below, so an invalid stage
        // type throws before this object is used.
        DeAttachDocumentStageEventParameter eventParameter = new()
        {
            StageEvenCode = WorkflowStageHandlerCodes.DelObj,
            ObjectId = objectId,
        };

        // The error text uses stage.RouteItemId from the lookup result, while the add methods
        // interpolate the stageId argument.
        if (stage.RouteItemType is not (
            RouteItemTypes.Task or
            RouteItemTypes.MultiTask or
            RouteItemTypes.SubProcess))
        {
            throw new PdmException(70106, $"Элемент \"{stage.RouteItemId}\" процесса \"{stage.RouteId}\" не является заданием, мультизаданием или подпроцессом!");
        }

        if ((flags & WorkflowCheckFlags.FireAutoOperations) > 0)
        {
            // Unlike the add methods, detaching uses the single-event ExecuteStageHandler with a
            // parameter object instead of the batch tuple form.
            var before = await _autoOperationExecutorService.ExecuteStageHandler(
                stageId, WorkflowStageHandlerCodes.DelObj,  WorkflowHandlerTypes.Before, stage.RouteId, eventParameter, ct);

            if (!before)
            {
                throw new PdmException(70107, "Обработчики \"До\" \"Удаление объекта из списка прикрепленных к стадии (подпроцессу, мультизаданию)\" завершились с ошибкой");
            }
        }
        // As in AddStageDocument, only the bit with value 2 of the flags is forwarded, giving 0 or
        // 2.
        _routeItemsContract.DelStageDocumentSimple(stageId, objectId, (int)flags & 2);
        if ((flags & WorkflowCheckFlags.FireAutoOperations) > 0)
        {
            var after = await _autoOperationExecutorService.ExecuteStageHandler(
                stageId, WorkflowStageHandlerCodes.DelObj,  WorkflowHandlerTypes.After, stage.RouteId, eventParameter, ct);

            if (!after)
            {
                throw new PdmException(70107, "Обработчики \"После\" \"Удаление объекта из списка прикрепленных к стадии (подпроцессу, мультизаданию)\" завершились с ошибкой");
            }
        }
    }

    /// <summary>
    /// Прикрепление бизнес-процесса в стадию (подпроцесс, задание)
    /// </summary>
    /// <param name="stageId"></param>
    /// <param name="routeId"></param>
    /// <param name="ct"></param>
    /// <exception cref="PdmException"></exception>
    public async Task AttachBProcIntoStage(int stageId, int routeId, CancellationToken ct = default)
    {
        // The stage is looked up first; a failure stops the call before any handler runs.
        var itemInfoResult = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (itemInfoResult.IsFailure)
        {
            throw new PdmException(70106, itemInfoResult.Error);
        }
        var item = itemInfoResult.Value;

        // Only tasks and subprocesses are accepted here; a multitask is rejected with 70106 even
        // though the add and delete document methods accept it.
        if (item.RouteItemType is not (
            RouteItemTypes.Task or
            RouteItemTypes.SubProcess))
        {
            throw new PdmException(70106, $"Элемент \"{item.RouteItemId}\" процесса \"{item.RouteId}\" не является заданием или подпроцессом!");
        }

        // The stage-side event tells stage handlers which process is being attached.
        AttachProcessStageEventParameter attachedRouteToStageEventParameter = new()
        {
            StageEvenCode = WorkflowStageHandlerCodes.AttachBP,
            RouteId = routeId,
        };

        // Handlers run in this order: stage "Before", route "Before", contract call, stage
        // "After", route "After". A stage "Before" failure throws before the route-side handlers
        // are even called.
        var before = await _autoOperationExecutorService.ExecuteStageHandler(
            stageId, WorkflowStageHandlerCodes.AttachBP, WorkflowHandlerTypes.Before, item.RouteId, attachedRouteToStageEventParameter, ct);
        if (!before)
        {
            throw new PdmException(70107, "Обработчики \"До\" \"Прикрепление бизнес-процесса к стадии (подпроцессу, мультизаданию) (для стадии)\" завершились с ошибкой");
        }

        // The route-side event carries the stage and the stage's owning process. For example,
        // attaching route 9 to stage 15 of route 4 gives StageId 15 and StageRouteId 4, while the
        // stage event above holds RouteId 9.
        AttachToStageRouteEvenParameter attachedRouteEventParameter = new()
        {
            RouteEventCode = WorkflowRouteHandlerCodes.AttachToStage,
            StageId = stageId,
            StageRouteId = item.RouteId,
        };
        // Runs on the attached process (routeId), not on the process that owns the stage.
        var beforeRoute = await _autoOperationExecutorService.RepeatedExecBPHandlers(
            routeId, WorkflowRouteHandlerCodes.AttachToStage, WorkflowHandlerTypes.Before, attachedRouteEventParameter, ct);

        if (!beforeRoute)
        {
            throw new PdmException(70107, "Обработчики \"До\" \"Прикрепление бизнес-процесса к стадии (подпроцессу, мультизаданию) (для бизнес-процесса)\" завершились с ошибкой");
        }

        // The link is persisted only after both "Before" runs returned true.
        _routeItemsContract.AttachBProcIntoStage(stageId, routeId);

        // The stage "After" run comes first; if it fails, the route "After" handlers are not
        // called even though the link already exists.
        var after = await _autoOperationExecutorService.ExecuteStageHandler(
            stageId, WorkflowStageHandlerCodes.AttachBP, WorkflowHandlerTypes.After, item.RouteId, attachedRouteToStageEventParameter, ct);
        if (!after)
        {
            throw new PdmException(70107, "Обработчики \"После\" \"Прикрепление бизнес-процесса к стадии (подпроцессу, мультизаданию) (для стадии)\" завершились с ошибкой");
        }

        // Last step; a false result throws after the link and the stage "After" run are already
        // done.
        var afterRoute = await _autoOperationExecutorService.RepeatedExecBPHandlers(
            routeId, WorkflowRouteHandlerCodes.AttachToStage, WorkflowHandlerTypes.After, attachedRouteEventParameter, ct);

        if (!afterRoute)
        {
            throw new PdmException(70107, "Обработчики \"После\" \"Прикрепление бизнес-процесса к стадии (подпроцессу, мультизаданию) (для бизнес-процесса)\" завершились с ошибкой");
        }
    }

    /// <summary>
    /// Открепление бизнес-процесса из стадии (подпроцесс, задание)
    /// </summary>
    /// <param name="stageId"></param>
    /// <param name="routeId"></param>
    /// <param name="ct"></param>
    /// <exception cref="PdmException"></exception>
    public async Task DetachBProcFromStage(int stageId, int routeId, CancellationToken ct = default)
    {
        // Detaching has the same lookup, the same type rule and the same five-step order as
        // AttachBProcIntoStage.
        var itemInfoResult = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (itemInfoResult.IsFailure)
        {
            throw new PdmException(70106, itemInfoResult.Error);
        }
        var item = itemInfoResult.Value;

        // Task or subprocess only, as for attaching; any other type fails with 70106.
        if (item.RouteItemType is not (
            RouteItemTypes.Task or
            RouteItemTypes.SubProcess))
        {
            throw new PdmException(70106, $"Элемент \"{item.RouteItemId}\" процесса \"{item.RouteId}\" не является заданием или подпроцессом!");
        }

        // Tells stage handlers which process is being detached.
        DeAttachRouteStageEventParameter stageEventParameter = new()
        {
            StageEvenCode = WorkflowStageHandlerCodes.DetachBP,
            RouteId = routeId,
        };

        var before = await _autoOperationExecutorService.ExecuteStageHandler(
            stageId, WorkflowStageHandlerCodes.DetachBP, WorkflowHandlerTypes.Before, item.RouteId, stageEventParameter, ct);
        if (!before)
        {
            throw new PdmException(70107, "Обработчики \"До\" \"Удаление бизнес-процесса из списка прикрепленных к стадии (подпроцессу, мультизаданию) (для стадии)\" завершились с ошибкой");
        }

        // Route handlers on the detached process receive the stage id and the stage's owning
        // process id, mirroring the attach case.
        DeAttachFromStageRouteEventParameter routeEventParameter = new()
        {
            RouteEventCode = WorkflowRouteHandlerCodes.DeAttachFromStage,
            StageId = stageId,
            StageRouteId = item.RouteId,
        };
        var beforeRoute = await _autoOperationExecutorService.RepeatedExecBPHandlers(
            routeId, WorkflowRouteHandlerCodes.DeAttachFromStage, WorkflowHandlerTypes.Before, routeEventParameter, ct);

        if (!beforeRoute)
        {
            throw new PdmException(70107, "Обработчики \"До\" \"Удаление бизнес-процесса из списка прикрепленных к стадии (подпроцессу, мультизаданию) (для бизнес-процесса)\" завершились с ошибкой");
        }

        // The link is removed only after both the stage and the route "Before" runs succeeded.
        _routeItemsContract.DetachBProcFromStage(stageId, routeId);

        // A failure here throws before the route-side "After" handlers run, while the link is
        // already removed.
        var after = await _autoOperationExecutorService.ExecuteStageHandler(
            stageId, WorkflowStageHandlerCodes.DetachBP, WorkflowHandlerTypes.After, item.RouteId, stageEventParameter, ct);
        if (!after)
        {
            throw new PdmException(70107, "Обработчики \"После\" \"Удаление бизнес-процесса из списка прикрепленных к стадии (подпроцессу, мультизаданию) (для стадии)\" завершились с ошибкой");
        }

        // Final handler run on the detached process; a false result throws after everything above
        // has completed.
        var afterRoute = await _autoOperationExecutorService.RepeatedExecBPHandlers(
            routeId, WorkflowRouteHandlerCodes.DeAttachFromStage, WorkflowHandlerTypes.After, routeEventParameter, ct);

        if (!afterRoute)
        {
            throw new PdmException(70107, "Обработчики \"После\" \"Удаление бизнес-процесса из списка прикрепленных к стадии (подпроцессу, мультизаданию) (для бизнес-процесса)\" завершились с ошибкой");
        }
    }
}
