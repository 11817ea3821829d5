/*
 * Builds performer information for workflow route items (stage, subprocess and operation
 * assignees, multitask workers) and reads user status from the org-structure contract. Most
 * lookups first resolve the route item's type through RouteItemRepository and choose the contract
 * call by that type. Rows from the different contracts are mapped onto the shared
 * RouteStagesUserInfo shape. Failures are reported either as PdmException or, for the multitask
 * worker lookup, as a CSharpFunctionalExtensions Result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using CSharpFunctionalExtensions;
using IOrgStructureContract = Welletec.Plm.AppServer.Contracts.WorkFlow.IOrgStructureContract;
namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;

public sealed class RouteItemUsersRepository
{
    private readonly IRouteItemsContract _routeItemsContract;
    private readonly IOrgStructureContract _orgStructureContract;
    private readonly RouteItemRepository _routeItemRepository;

    public RouteItemUsersRepository(
        IRouteItemsContract routeItemsContract,
        IOrgStructureContract orgStructureContract,
        RouteItemRepository routeItemRepository
    )
    {
        _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
        _orgStructureContract = orgStructureContract ?? throw new ArgumentNullException(nameof(orgStructureContract));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
    }

    /// <summary>
    /// Получает информацию об исполнителе элемента маршрута.
    /// </summary>
    /// <param name="routeItemId">Идентификатор элемента маршрута.</param>
    /// <returns>Информация об исполнителе элемента маршрута.</returns>
    /// <exception cref="PdmException">Не удалось получить данные об элементе маршрута.</exception>
    /// <exception cref="PdmException">Элемент маршрута не является стадией, подпроцессом, автооперацией, условным переходом, автооперацией ожидания.</exception>
    public RouteStagesUserInfo GetStageInfo(int routeItemId)
    {
        // An unknown id fails with 70106 before the type-specific query runs.
        var infoAboutRouteItem = _routeItemRepository.GetRouteItemInfoById(routeItemId);
        if (infoAboutRouteItem.IsFailure)
        {
            throw new PdmException(70106, infoAboutRouteItem.Error);
        }

        var itemIdInfo = infoAboutRouteItem.Value;

        // Stage and subprocess rows map role fields onto the post fields (RoleId to PostId,
        // RoleName to PostName). Operation-like items are read through a DataTable and fill only
        // PostName, from the "_NAME" column. Multitasks fall to the default arm and throw, since
        // their performers come from GetMultiTaskUsersInfo. First() throws
        // InvalidOperationException, not PdmException, if a query returns no rows.
        var result = itemIdInfo.RouteItemType switch
        {
            RouteItemTypes.Activity => _routeItemsContract.GetInfoAboutStage(routeItemId)
                .ReadToEnumerable<V4_GetInfoAboutStageOutputDto>()
                .Select(x => new RouteStagesUserInfo
                {
                    UserId = x.UserId, PostId = x.RoleId, PostName = x.RoleName, UserGroupName = x.GroupName,
                    UserLogin = x.UserName, UserFullName = x.UserFullName
                })
                .First(),

            RouteItemTypes.SubProcess => _routeItemsContract.GetInfoAboutSubFlow(routeItemId)
                .ReadToEnumerable<V4_GetInfoAboutSubFlowOutputDto>()
                .Select(x => new RouteStagesUserInfo
                {
                    UserId = x.UserId,
                    PostId = x.RoleId,
                    PostName = x.RoleName,
                    UserGroupName = x.GroupName,
                    UserLogin = x.UserName,
                    UserFullName = x.UserFullName
                }).First(),

            RouteItemTypes.Operation or RouteItemTypes.ExclusiveGateway or RouteItemTypes.OperationWaiting =>
                _routeItemsContract.GetInfoAboutOperation(routeItemId)
                    .ToDataTable()
                    .AsEnumerable()
                    .Select(x =>
                        new RouteStagesUserInfo
                        {
                            PostName = x.Field<string>("_NAME")
                        }).First(),
            _ => throw new PdmException(70106,
                $"Элемент маршрута с идентификатором \"{routeItemId}\" не является стадией, подпроцессом, автооперацией, условным переходом, автооперацией ожидания")
        };
        // Only one performer is returned, taken from the first row even if the query yields
        // several.
        return result;
    }

    /// <summary>
    /// Получает список исполнителей мультизадания по идентификатору.
    /// </summary>
    /// <param name="routeItemId">Идентификатор элемента маршрута-мультизадания.</param>
    /// <returns>Список исполнителей мультизадания.</returns>
    /// <exception cref="PdmException">Элемент маршрута не является мультизаданием.</exception>
    public List<RouteStagesUserInfo> GetMultiTaskUsersInfo(int routeItemId)
    {
        var infoAboutRouteItem = _routeItemRepository.GetRouteItemInfoById(routeItemId);
        if (infoAboutRouteItem.IsFailure)
        {
            throw new PdmException(70106, infoAboutRouteItem.Error);
        }

        var itemIdInfo = infoAboutRouteItem.Value;
        // Non-multitask items are rejected with 70106, the same code used for a failed lookup.
        if (itemIdInfo.RouteItemType != RouteItemTypes.MultiTask)
        {
            throw new PdmException(70106,
                $"Элемент маршрута с идентификатором \"{routeItemId}\" не является мультизаданием");
        }

        // A UserId of 0 in a row is turned into null, so a worker with no user reports a missing
        // id instead of 0. Decision is copied only here; GetStageInfo never sets it. An item with
        // no workers gives an empty list.
        var result = _routeItemsContract.GetMultiTaskWorkers(routeItemId)
            .ReadToEnumerable<GetMultiTaskWorkersOutputDto>()
            .Select(x => new RouteStagesUserInfo
            {
                UserId = x.UserId == 0 ? null : x.UserId,
                PostId = x.PostId,
                PostName = x.PostName,
                UserGroupName = x.GroupName,
                UserLogin = x.UserLogin,
                UserFullName = x.UserFullName,
                Decision = x.Decision
            }).ToList();

        return result;
    }

    /// <summary>
    /// Получает статус пользователя.
    /// </summary>
    /// <param name="userId">Идентификатор пользователя.</param>
    /// <returns>Статус пользователя. null - не найден.</returns>
    public WorkflowUserStatus? GetUserStatus(int userId)
    {
        // Returns the first status row, or null when the contract returns none; nothing is thrown
        // for an unknown user.
        var userStatus = _orgStructureContract
            .GetUserStatus(userId)
            .ReadToEnumerable<WorkflowUserStatus>()
            .FirstOrDefault();
        return userStatus;
    }

    /// <summary>
    /// Получает информацию об исполнителе мультизадания по идентификатору.
    /// </summary>
    /// <param name="workerId">Идентификатор исполнителя мультизадания.</param>
    /// <returns>Информация об исполнителе мультизадания.</returns>
    public Result<MultiTaskWorkerInfo> GetInfoAboutMultiTaskWorker(int workerId)
    {
        // Unlike the other lookups in this file, a missing worker is returned as a failed Result
        // rather than thrown, so callers must check IsFailure.
        var worker = _routeItemsContract.GetInfoAboutMultiTaskWorker(workerId)
            .ReadToEnumerable<MultiTaskWorkerInfo>()
            .FirstOrDefault();
        if (worker == null)
        {
            return Result.Failure<MultiTaskWorkerInfo>(
                $"Исполнитель мультизадания с идентификатором \"{workerId}\" не найден");
        }

        // Id is copied from the argument, so a successful result always carries the requested
        // worker id.
        worker.Id = workerId;

        return Result.Success(worker);
    }
}
