/*
 * Changes stages and subflows of a workflow route: it toggles whether a stage is active, assigns
 * its executor, converts a subflow to a stage and back, and inserts or updates a stage. Most
 * methods first load the item through RouteItemRepository and turn a failed Result into a
 * PdmException. They then wrap the IRouteItemsContract call that makes the change in handler runs
 * through AutoOperationExecutorService, Before and then After. A false handler result throws, so a
 * failing Before phase blocks the change, while a failing After phase throws after the change is
 * already stored. Converting a stage to a subflow can also start the child process and sends a
 * state command through WorkflowMediator.
 */
using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;
using CSharpFunctionalExtensions;
using System.Threading;
using WorkflowStageHandlerCodes = Welletec.Plm.AppServer.WorkFlow.WFBL.Enums.WorkflowStageHandlerCodes;
using LimitPointTypes = AppServer.Contracts.Enums.Workflow.LimitPointTypes;
using ProcessStates = AppServer.Contracts.Enums.Workflow.ProcessStates;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

/// <summary>
/// The class holds only the injected collaborators, which are set once in the constructor, so no
/// state is shared between calls.
/// </summary>
public sealed class UpdateRouteStagesService
{
    private readonly AutoOperationExecutorService _autoOperationExecutorService;
    private readonly RouteItemRepository _routeItemRepository;
    private readonly IRouteItemsContract _routeItemsContract;
    private readonly WorkflowUsersRepository _workflowUsersRepository;
    private readonly WorkflowMediator _workflowMediator;
    private readonly IConnectionContract _connectionContract;

    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException, so the methods
    /// never see a null field.
    /// </summary>
    public UpdateRouteStagesService(AutoOperationExecutorService autoOperationExecutorService, RouteItemRepository routeItemRepository, IRouteItemsContract routeItemsContract, WorkflowUsersRepository workflowUsersRepository, WorkflowMediator workflowMediator, IConnectionContract connectionContract)
    {
        _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
        _workflowUsersRepository = workflowUsersRepository ?? throw new ArgumentNullException(nameof(workflowUsersRepository));
        _workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
        _connectionContract = connectionContract ?? throw new ArgumentNullException(nameof(connectionContract));
    }

    /// <summary>
    /// The steps run in this order: lookup, Before handlers, stored change, After handlers.
    /// isActuated is passed to the contract unchanged. Items that are neither Stage nor Subflow are
    /// rejected with 70106 before any handler runs.
    /// </summary>
    public async Task SetStageActuated(int stageId, int isActuated, WorkflowCheckFlags flags, CancellationToken ct = default)
    {
        Result<V4_GetInfoAboutItemOutputDto> resultInfoAboutRouteItem = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (resultInfoAboutRouteItem.IsFailure)
            throw new PdmException(70106, resultInfoAboutRouteItem.Error);

        V4_GetInfoAboutItemOutputDto item = resultInfoAboutRouteItem.Value;
        RouteItemTypes routeItemType = item.RouteItemType;
        if (routeItemType is not (RouteItemTypes.Stage or RouteItemTypes.Subflow))
            throw new PdmException(70106, $"Элемент \"{item.RouteItemId}\" процесса \"{item.RouteId}\" не является заданием или подпроцессом!");

        // The ExecEvents flag controls both handler phases together; without it the change is
        // applied with no handlers at all.
        if (flags.HasFlag(WorkflowCheckFlags.ExecEvents))
        {
            var result = await _autoOperationExecutorService.ExecuteStageHandler(stageId, WorkflowStageHandlerCodes.ChngActuated, WorkflowHandlerTypes.Before, item.RouteId, ct: ct);
            if (!result)
                throw new PdmException(70107, "Обработчики \"До\" \"Изменение активности стадии (подпроцесса)\" завершились с ошибкой");
        }

        // Only the bit with value 2 of flags reaches the contract, so it receives 0 or 2 whatever
        // other bits are set; for example, flags 3 gives 2 and flags 1 gives 0.
        _routeItemsContract.SetStageActuatedSimple(stageId, isActuated, (int)flags & 2);

        if (flags.HasFlag(WorkflowCheckFlags.ExecEvents))
        {
            // If these After handlers fail, the exception is raised after SetStageActuatedSimple
            // has already stored the new value.
            var result = await _autoOperationExecutorService.ExecuteStageHandler(stageId, WorkflowStageHandlerCodes.ChngActuated, WorkflowHandlerTypes.After, item.RouteId, ct: ct);
            if (!result)
                throw new PdmException(70107, "Обработчики \"После\" \"Изменение активности стадии (подпроцесса)\" завершились с ошибкой");
        }
    }

    /// <summary>
    /// It follows the same lookup, Before, change, After sequence as SetStageActuated. Any of
    /// userId, postId and groupId may be null, and each is forwarded as given to both the handlers
    /// and the contract.
    /// </summary>
    public async Task SetStageExecutor(int stageId, int? userId, int? postId, int? groupId, WorkflowCheckFlags flags, CancellationToken ct = default)
    {
        Result<V4_GetInfoAboutItemOutputDto> resultInfoAboutRouteItem = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (resultInfoAboutRouteItem.IsFailure)
            throw new PdmException(70106, resultInfoAboutRouteItem.Error);

        V4_GetInfoAboutItemOutputDto item = resultInfoAboutRouteItem.Value;
        RouteItemTypes routeItemType = item.RouteItemType;
        if (routeItemType is not (RouteItemTypes.Stage or RouteItemTypes.Subflow))
            throw new PdmException(70106, $"Элемент \"{item.RouteItemId}\" процесса \"{item.RouteId}\" не является заданием или подпроцессом!");

        if (flags.HasFlag(WorkflowCheckFlags.ExecEvents))
        {
            // Before handlers receive the proposed executor in this object, ahead of any change to
            // the stage.
            var parameters = new SetExecutorStageEventParameter
            {
                StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                UserId = userId,
                PostId = postId,
                GroupId = groupId
            };

            var result = await _autoOperationExecutorService.ExecuteStageHandler(stageId, WorkflowStageHandlerCodes.SetUser, WorkflowHandlerTypes.Before, item.RouteId, parameters, ct);
            if (!result)
                throw new PdmException(70107, "Обработчики \"До\" \"Изменение исполнителя\" завершились с ошибкой");
        }

        // groupId comes last here, after the flag bit, which differs from this method's own
        // parameter order.
        _routeItemsContract.SetStageExecutorSimpleEx(stageId, userId, postId, (int)flags & 2, groupId);

        if (flags.HasFlag(WorkflowCheckFlags.ExecEvents))
        {
            // A separate object with the same values is built for the After phase, so After
            // handlers do not receive the instance passed to Before handlers.
            var parameters = new SetExecutorStageEventParameter
            {
                StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                UserId = userId,
                PostId = postId,
                GroupId = groupId
            };

            var result = await _autoOperationExecutorService.ExecuteStageHandler(stageId, WorkflowStageHandlerCodes.SetUser, WorkflowHandlerTypes.After, item.RouteId, parameters, ct);
            if (!result)
                throw new PdmException(70107, "Обработчики \"После\" \"Изменение исполнителя\" завершились с ошибкой");
        }
    }

    /// <summary>
    /// Unlike the other methods, it has no flags parameter. Only the Before phase of the route
    /// Delete handlers runs, and it runs against the child process rather than the subflow item; no
    /// After handlers run after the conversion.
    /// </summary>
    public async Task TransformSubProcessToStage(int subFlowId, CancellationToken ct = default)
    {
        Result<V4_GetInfoAboutSubFlowOutputDto> resultRouteSubFlowId = _routeItemRepository.GetRouteSubFlowById(subFlowId);
        if (resultRouteSubFlowId.IsFailure)
            throw new PdmException(70106, resultRouteSubFlowId.Error);

        V4_GetInfoAboutSubFlowOutputDto value = resultRouteSubFlowId.Value;
        // A null, zero or negative ChildProcessId skips the handlers and goes straight to the
        // conversion.
        if (value.ChildProcessId.HasValue && value.ChildProcessId > 0)
        {
            bool result = await _autoOperationExecutorService.RepeatedExecBPHandlers(value.ChildProcessId.Value, WorkflowRouteHandlerCodes.Delete, WorkflowHandlerTypes.Before, ct: ct);
            if (!result)
                throw new PdmException(70107, "Обработчики \"До\" \"Удаление бизнес-процесса\" завершились с ошибкой");
        }

        _routeItemsContract.TransformSubProcessToStage(subFlowId);
    }

    /// <summary>
    /// The child process is started only when the stage was InProgress before conversion and the
    /// resulting subflow's UserId equals the current user. In every other case the method ends
    /// right after the conversion call.
    /// </summary>
    public async Task TransformStageToSubProcess(
        int stageId,
        int? typicalRouteId,
        CancellationToken ct = default)
    {
        // The state is captured before the conversion, and that captured value alone decides
        // whether the child launch below happens.
        var stateOfItem = (RouteItemStates)_routeItemsContract.GetItemState(stageId);

        _routeItemsContract.TransformStageToSubProcessSimple(stageId, typicalRouteId);

        if (stateOfItem == RouteItemStates.InProgress)
        {
            // This read comes after the conversion, so the same id is now looked up as a subflow.
            Result<V4_GetInfoAboutSubFlowOutputDto> resultRouteSubFlowId = _routeItemRepository.GetRouteSubFlowById(stageId);
            if (resultRouteSubFlowId.IsFailure)
                throw new PdmException(70106, resultRouteSubFlowId.Error);

            var subFlow = resultRouteSubFlowId.Value;
            var executor = _workflowUsersRepository.GetCurrentUserId();
            // A null UserId, or one belonging to another user, leaves the converted subflow
            // without a started child process.
            if (subFlow.UserId.HasValue && subFlow.UserId.Value == executor)
            {
                // Before Create handlers run only when a typical route id was given, and they are
                // keyed by that id because the new route id does not exist yet.
                if (typicalRouteId.HasValue)
                {
                    var routeEventParameters = new CreateRouteEventParameter
                    {
                        RouteEventCode = WorkflowRouteHandlerCodes.Create,
                        BaseName = _connectionContract.CurrentDataBase,
                        ObjectId = null,
                        RouteName = subFlow.ChildRouteName,
                        TypicalRouteId = typicalRouteId
                    };

                    bool result = await _autoOperationExecutorService.RepeatedExecBPHandlers(typicalRouteId.Value, WorkflowRouteHandlerCodes.Create, WorkflowHandlerTypes.Before, routeEventParameters, ct);
                    if (!result)
                        throw new PdmException(70107, "Обработчики \"До\" \"Создание бизнес-процесса\" завершились с ошибкой");
                }

                // The integer returned by SetItemStateSimple is taken as the id of the new child
                // route, and any value of 0 or below is treated as a failed launch.
                var newRouteId = (int)_routeItemsContract.SetItemStateSimple(
                    stageId,
                    (int)RouteItemStates.InProgress,
                    0,
                    0,
                    "Перевод подпроцесса (этапа) после трансформации в состоянии \"Выполняется\"");
                if (newRouteId <= 0)
                    throw new PdmException(70103, "Произошла ошибка при запуске дочернего процесса");

                // After Create handlers are keyed by the new route id and run even when
                // typicalRouteId is null, in which case TypicalRouteId in the parameters is null
                // too.
                var routeEventParameters2 = new CreateRouteEventParameter
                {
                    RouteEventCode = WorkflowRouteHandlerCodes.Create,
                    BaseName = _connectionContract.CurrentDataBase,
                    ObjectId = null,
                    RouteName = subFlow.ChildRouteName,
                    TypicalRouteId = typicalRouteId
                };

                var result2 = await _autoOperationExecutorService.RepeatedExecBPHandlers(newRouteId, WorkflowRouteHandlerCodes.Create, WorkflowHandlerTypes.After, routeEventParameters2, ct);
                if (!result2)
                    throw new PdmException(70107, "Обработчики \"После\" \"Создание бизнес-процесса\" завершились с ошибкой");

                // The child process is set to InProgress only after the After Create handlers have
                // succeeded.
                var command = new SetStateOfProcessCommand(newRouteId, ProcessStates.InProgress);
                await _workflowMediator.SendAsync(command, ct);
            }
        }
    }

    /// <summary>
    /// A positive stageId is treated as an existing stage, while null or 0 or below goes to the
    /// contract as is. The method returns the id that the contract writes back through the ref
    /// argument.
    /// </summary>
    public async Task<int?> InsUpdStageIntoBP(
        string taskText,
        int? criticalTerm,
        DateTime? datePlan,
        bool? canControl,
        bool? isActive,
        int? postId,
        int? userId,
        int? routeId,
        bool? canTransform,
        int? stageId,
        int? timeConstraint,
        LimitPointTypes? fromBPStart,
        int? userGroupId,
        CancellationToken ct = default)
    {
        routeId ??= 0; //NOTE: Есть использования, где routeId указывается null и InsUpdStageIntoBP при добавлении используется для получения routeId

        bool isUpdate = false;
        // The pattern is false for null, so a null stageId skips the lookup.
        if (stageId is > 0)
        {
            Result<V4_GetInfoAboutStageOutputDto> resultRouteStage = _routeItemRepository.GetRouteStageById(stageId.Value);
            if (resultRouteStage.IsFailure)
                throw new PdmException(70106, resultRouteStage.Error);

            // Handlers run only when isActive is supplied and differs from the stored value; for
            // example, stored true and isActive false gives isUpdate true. Changes to any other
            // field never trigger handlers.
            isUpdate = isActive.HasValue && resultRouteStage.Value.IsActive != isActive.Value;
            // For an existing stage, the caller's routeId is replaced by the stage's own route.
            routeId = resultRouteStage.Value.RouteId;
        }

        if (isUpdate)
        {
            // isUpdate can be true only when stageId was positive and routeId was taken from the
            // stage, so both null-forgiving operators hold here.
            bool result = await _autoOperationExecutorService.ExecuteStageHandler(stageId!.Value, WorkflowStageHandlerCodes.ChngActuated, WorkflowHandlerTypes.Before, routeId!.Value, ct: ct);
            if (!result)
                throw new PdmException(70107, "Обработчики \"До\" \"Изменение активности стадии (подпроцесса)\" завершились с ошибкой");
        }

        // The id is boxed into an object for the ref parameter, so the contract can replace it,
        // for example with the id of a newly inserted stage.
        object resultStageId = stageId;
        _routeItemsContract.InsUpdStageIntoBP2(
                                                                taskText: taskText,
                                                                criticalTerm: criticalTerm,
                                                                datePlan: datePlan,
                                                                canControl: canControl,
                                                                isActive: isActive,
                                                                postId: postId,
                                                                userId: userId,
                                                                routeId: routeId,
                                                                canTransform: canTransform,
                                                                stageId: ref resultStageId,
                                                                timeConstraint: timeConstraint,
                                                                fromBPStart: fromBPStart,
                                                                userGroupId: userGroupId);

        // The After handlers use the original stageId rather than resultStageId; both are the
        // existing stage's id on this path.
        if (isUpdate)
        {
            bool result = await _autoOperationExecutorService.ExecuteStageHandler(stageId!.Value, WorkflowStageHandlerCodes.ChngActuated, WorkflowHandlerTypes.After, routeId!.Value, ct: ct);
            if(!result)
                throw new PdmException(70107, "Обработчики \"После\" \"Изменение активности стадии (подпроцесса)\" завершились с ошибкой");
        }

        // The as conversion gives null when the written-back object is null or is not a boxed int;
        // a boxed long, for example, becomes null rather than being converted.
        return resultStageId as int?;
    }
}
