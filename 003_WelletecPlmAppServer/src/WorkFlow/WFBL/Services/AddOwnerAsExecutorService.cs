/*
 * Assigns the route's owner as executor of a route item when the item has no usable executor. The
 * public method loads the item and its route through the repositories. It then checks the current
 * executors: stages and subflows through their info tables, multitasks through their worker list.
 * A user executor counts only if its workflow status is Available. When none qualifies, a stage or
 * subflow gets the owner through the route items contract, and a multitask gets the owner added as
 * a worker, each between SetUser before and after stage handlers; a false handler result ends the
 * call with a PdmException.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using AppServer.Contracts.Enums.Workflow;
using CSharpFunctionalExtensions;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

/// <summary>
/// Holds only injected collaborators and no per-call data, so one instance can serve calls for
/// different route items.
/// </summary>
public sealed class AddOwnerAsExecutorService
{
    private readonly Welletec.Plm.AppServer.Contracts.WorkFlow.IRouteItemsContract _routeItemsContract;
    private readonly Welletec.Plm.AppServer.Contracts.ConfigServer.IOrgStructureContract _orgStructureContract;
    /// <summary>
    /// Runs the SetUser before and after stage handlers; their boolean result decides whether the
    /// flow continues.
    /// </summary>
    private readonly AutoOperationExecutorService _autoOperationExecutorService;
    private readonly RouteRepository _routeRepository;
    private readonly RouteItemRepository _routeItemRepository;
    /// <summary>
    /// Source of a user's workflow status, which decides whether an assigned user still counts as
    /// an executor.
    /// </summary>
    private readonly RouteItemUsersRepository _routeItemUsersRepository;

    /// <summary>
    /// Every dependency is required; a null one fails construction at once with
    /// ArgumentNullException instead of at first use.
    /// </summary>
    public AddOwnerAsExecutorService(
        Welletec.Plm.AppServer.Contracts.WorkFlow.IRouteItemsContract routeItemsContract,
        Welletec.Plm.AppServer.Contracts.ConfigServer.IOrgStructureContract orgStructureContract,
        AutoOperationExecutorService autoOperationExecutorService,
        RouteRepository routeRepository,
        RouteItemRepository routeItemRepository,
        RouteItemUsersRepository routeItemUsersRepository)
    {
        _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
        _orgStructureContract = orgStructureContract ?? throw new ArgumentNullException(nameof(orgStructureContract));
        _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
        _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        _routeItemUsersRepository = routeItemUsersRepository ?? throw new ArgumentNullException(nameof(routeItemUsersRepository));
    }

    /// <summary>
    /// Does nothing when the item already has a usable executor or when its type is not Stage,
    /// SubFlow or MultiTask. Throws PdmException when the item or its route cannot be read. The
    /// flags argument only affects stages and subflows.
    /// </summary>
    public async Task AddOwnerAsExecutorIfExecutorIsEmpty(int routeItemId, WorkflowCheckFlags? flags = null, CancellationToken ct = default)
    {
        Result<WebApi.DTO.WorkFlow.RouteItems.V4_GetInfoAboutItemOutputDto> getRouteItemInfoResult = _routeItemRepository.GetRouteItemInfoById(routeItemId);
        if (getRouteItemInfoResult.IsFailure)
        {
            throw new PdmException((int)ExceptionErrorCodes.RouteTaskGettingInfoError, getRouteItemInfoResult.Error);
        }
        WebApi.DTO.WorkFlow.RouteItems.V4_GetInfoAboutItemOutputDto routeItemInfo = getRouteItemInfoResult.Value;

        // The route is read before the executor check, so an unreadable route throws even when no
        // assignment would be needed; its OwnerId is the user that gets assigned.
        Result<WebApi.DTO.WorkFlow.Routes.GetInfoAboutRouteOutputDto> getRouteInfoResult = _routeRepository.GetById(routeItemInfo.RouteId);
        if (getRouteInfoResult.IsFailure)
        {
            throw new PdmException((int)ExceptionErrorCodes.RouteGettingInfoError, getRouteInfoResult.Error);
        }
        WebApi.DTO.WorkFlow.Routes.GetInfoAboutRouteOutputDto routeInfo = getRouteInfoResult.Value;

        if (!AssignedWorker(routeItemId, routeItemInfo.RouteItemType)) //Исполнитель не назначен
        {
            switch (routeItemInfo.RouteItemType)
            {
                case WebApi.Enums.Workflow.RouteItemTypes.Stage:
                case WebApi.Enums.Workflow.RouteItemTypes.SubFlow:
                    // Only the AllowAutoOperation bit of the caller's flags survives. With
                    // AllowAutoOperation plus other bits, the result is AllowAutoOperation. With
                    // flags lacking that bit, the result is zero and the SetUser handlers are
                    // skipped. With no flags at all, the handlers run.
                    flags = (flags.HasValue ? flags.Value & WorkflowCheckFlags.AllowAutoOperation : WorkflowCheckFlags.AllowAutoOperation);
                    await SetStageExecutorInternal(routeItemId, routeInfo!.OwnerId, null, null, flags.Value, routeInfo.Id, ct);
                    break;

                case WebApi.Enums.Workflow.RouteItemTypes.MultiTask:
                    // The owner is added as a new worker with no post or sign role, and with both
                    // appointer and sign-role checks turned off.
                    await AddMultiTaskWorkerEx(routeItemId, routeInfo!.OwnerId, null, null, false, false, ct);
                    break;

                default: break;
            }
        }
    }

    /// <summary>
    /// Adds one worker to a multitask between the SetUser before and after handlers; unlike the
    /// stage path, both handlers run with no flag check. The item is re-read and its type checked,
    /// so a non-multitask id throws PdmException before anything changes.
    /// </summary>
    private async Task AddMultiTaskWorkerEx(int routeItemId, int? userId, int? postId, int? signRoleId, 
        bool checkAppointerWorkers, bool checkSignRole, CancellationToken ct = default)
    {
        bool noException = true;

        Result<WebApi.DTO.WorkFlow.RouteItems.V4_GetInfoAboutItemOutputDto> getRouteItemInfoResult = 
            _routeItemRepository.GetRouteItemInfoById(routeItemId);
        if (getRouteItemInfoResult.IsFailure)
        {
            throw new PdmException((int)ExceptionErrorCodes.RouteTaskGettingInfoError, getRouteItemInfoResult.Error);
        }
        WebApi.DTO.WorkFlow.RouteItems.V4_GetInfoAboutItemOutputDto info = getRouteItemInfoResult.Value;

        if (info.RouteItemType != WebApi.Enums.Workflow.RouteItemTypes.MultiTask)
        {
            throw new PdmException((int)ExceptionErrorCodes.RouteTaskGettingInfoError, 
                $"Элемент {routeItemId} процесса {info.RouteId} не является мультизаданием");
        }

        // The before handler gets the intended user and post but no worker id, since the worker
        // has not been created yet.
        SetExecutorStageEventParameter setExecutorEventPrmsBefore = new SetExecutorStageEventParameter
        {
            StageEvenCode = WorkflowStageHandlerCodes.SetUser,
            UserId = userId,
            PostId = postId
        };
        noException = await _autoOperationExecutorService
            .ExecuteStageHandler(routeItemId, WorkflowStageHandlerCodes.SetUser, WorkflowHandlerTypes.Before, info.RouteId, 
            setExecutorEventPrmsBefore, ct);

        // A failing before handler stops the call before the contract is reached, so no worker is
        // added.
        if (!noException)
        {
            throw new PdmException((int)ExceptionErrorCodes.FinishWorkItemSetUserStageEventHandlerError, 
                "Обработка события \"Добавление исполнителя для мультизадания\" \"до\" завершилась с ошибкой");
        }
        // The id returned here is passed to the after handler in WorkerId, the one field the
        // before parameters lack.
        var workerId = _routeItemsContract.AddMultiTaskWorkerEx(routeItemId, userId, postId, signRoleId, checkAppointerWorkers, checkSignRole);

        //пост обработка (после) установки исполнителя для задания при помощи обработчика событий
        SetExecutorStageEventParameter setExecutorEventPrmsAfter = new SetExecutorStageEventParameter
        {
            StageEvenCode = WorkflowStageHandlerCodes.SetUser,
            UserId = userId,
            PostId = postId,
            WorkerId = workerId
        };
        noException = await _autoOperationExecutorService
            .ExecuteStageHandler(routeItemId, WorkflowStageHandlerCodes.SetUser, WorkflowHandlerTypes.After, info.RouteId, 
            setExecutorEventPrmsAfter, ct);

        // The worker has already been added through the contract by the time this exception is
        // raised.
        if (!noException)
        {
            throw new PdmException((int)ExceptionErrorCodes.FinishWorkItemSetUserStageEventHandlerError,
                "Обработка события \"Добавление исполнителя для мультизадания\" \"после\" завершилась с ошибкой");
        }
    }

    /// <summary>
    /// Sets a stage or subflow executor, wrapping the write in SetUser handlers only when flags has
    /// the AllowAutoOperation bit. With that bit clear, noException stays true, the check below
    /// passes, and only the contract write happens.
    /// </summary>
    private async Task SetStageExecutorInternal(int routeItemId, int? userId, int? postId, int? groupId, 
        WorkflowCheckFlags flags, int routeId, CancellationToken ct = default)
    {
        bool noException = true;
        if ((flags & WorkflowCheckFlags.AllowAutoOperation) > 0)
        {
            SetExecutorStageEventParameter setExecutorEventPrmsBefore = new SetExecutorStageEventParameter
            {
                StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                UserId = userId,
                PostId = postId,
                GroupId = groupId
            };
            noException = await _autoOperationExecutorService.ExecuteStageHandler(routeItemId, WorkflowStageHandlerCodes.SetUser,
            WorkflowHandlerTypes.Before, routeId, setExecutorEventPrmsBefore, ct);
        }

        if (!noException)
        {
            throw new PdmException((int)ExceptionErrorCodes.FinishWorkItemSetUserStageEventHandlerError, "Обработка события \"Добавление исполнителя\" \"до\" завершилась с ошибкой");
        }
        // Only bit 0x02 of flags is forwarded as an int; for example, flags value 3 passes 2 and
        // flags value 1 passes 0.
        _routeItemsContract.SetStageExecutorSimpleEx(routeItemId, userId, postId, (int)flags & 0x02, groupId);

        //пост обработка (после) установки исполнителя для задания при помощи обработчика событий
        if ((flags & WorkflowCheckFlags.AllowAutoOperation) > 0)
        {
            SetExecutorStageEventParameter setExecutorEventPrmsAfter = new SetExecutorStageEventParameter
            {
                StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                UserId = userId,
                PostId = postId,
                GroupId = groupId
            };
            noException =
                await _autoOperationExecutorService.ExecuteStageHandler(routeItemId, WorkflowStageHandlerCodes.SetUser,
                    WorkflowHandlerTypes.After, routeId, setExecutorEventPrmsAfter, ct);

            // As in the multitask path, the executor is already written when this after-handler
            // failure is thrown.
            if (!noException)
            {
                throw new PdmException((int)ExceptionErrorCodes.FinishWorkItemSetUserStageEventHandlerError, "Обработка события \"Добавление исполнителя\" \"после\" завершилась с ошибкой");
            }
        }
    }

    /// <summary>
    /// MultiTask items check their worker list. Every other type goes to the stage and subflow
    /// check, which returns false for anything but Stage and SubFlow.
    /// </summary>
    private bool AssignedWorker(int routeItemId, Welletec.Plm.AppServer.WebApi.Enums.Workflow.RouteItemTypes routeItemType)
    {
        bool hasValidExecutor = false;

        if (routeItemType == WebApi.Enums.Workflow.RouteItemTypes.MultiTask)
            hasValidExecutor = DoesMultiTaskContainAvailableExecutor(routeItemId);
        else
            hasValidExecutor = DoesStageOrSubFlowContainAvailableExecutor(routeItemId, routeItemType);

        return hasValidExecutor;
    }

    /// <summary>
    /// A post, user or group id marks the item as assigned, but a positive user id overrides that
    /// with the user's Available status. Example: PostId 5 with UserId 7 not Available gives false.
    /// UserId 0 with no post or group gives true, since 0 is non-null and skips the status lookup.
    /// </summary>
    private bool DoesStageOrSubFlowContainAvailableExecutor(int routeItemId, WebApi.Enums.Workflow.RouteItemTypes routeItemType)
    {
        bool hasValidExecutor = false;

        Contracts.TableResult? result = routeItemType switch
        {
            WebApi.Enums.Workflow.RouteItemTypes.Stage => _routeItemsContract.GetInfoAboutStage(routeItemId),
            WebApi.Enums.Workflow.RouteItemTypes.SubFlow => _routeItemsContract.GetInfoAboutSubFlow(routeItemId),
            _ => null
        };

        if (result != null)
        {
            // First() throws InvalidOperationException if the info table has no rows; only the
            // first row is examined.
            var routeItemInfo = result.ReadToEnumerable<Repositories.Models.WorkflowExecutorShortInfo>().First();
            hasValidExecutor = (routeItemInfo.PostId != null) || (routeItemInfo.UserId != null) || (routeItemInfo.GroupId != null);
            if (routeItemInfo.UserId != null)
            {
                if (routeItemInfo.UserId.Value > 0)
                {
                    WorkflowUserStatus userStatus = _routeItemUsersRepository.GetUserStatus(routeItemInfo.UserId.Value);
                    // A null status record counts as not available.
                    hasValidExecutor = userStatus?.Status == WorkflowUserStatuses.Available;
                }
            }
        }

        return hasValidExecutor;
    }

    /// <summary>
    /// Walks the workers and stops at the first usable one; an empty list gives false. A worker
    /// with a user id other than 0 is usable only if that user is Available; with user id 0, it
    /// needs a post or group. Example: [user 7 unavailable, post 3] gives true on the second.
    /// </summary>
    private bool DoesMultiTaskContainAvailableExecutor(int routeItemId)
    {
        bool hasValidExecutor = false;

        var multiTaskWorkers = _routeItemsContract.GetMultiTaskWorkers(routeItemId).ReadToEnumerable<WebApi.DTO.WorkFlow.RouteTasks.GetMultiTaskWorkersOutputDto>().ToList();
        if (multiTaskWorkers.Count > 0)
        {
            foreach (var workerInfo in multiTaskWorkers)
            {
                if (workerInfo.UserId != 0)
                {
                    WorkflowUserStatus status = _routeItemUsersRepository.GetUserStatus(workerInfo.UserId);
                    hasValidExecutor = status?.Status == WorkflowUserStatuses.Available;
                }
                else
                {
                    hasValidExecutor = (workerInfo.PostId != null) || (workerInfo.GroupId != null);
                }

                // Without this break, a later unusable worker would overwrite an earlier true.
                if (hasValidExecutor)
                    break;
            }
        }

        return hasValidExecutor;
    }
}
