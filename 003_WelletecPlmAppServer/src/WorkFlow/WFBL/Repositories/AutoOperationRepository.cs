/*
 * Reads workflow auto-operation data (stage and route event handlers, auto-operation info and
 * descriptions, and pending wait operations) from the route-item and event-handler contracts and
 * maps the rows into model objects. The handler queries first check that the stage or route exists
 * through the two repositories, then fetch rows and filter them in memory by the optional code and
 * type. A failed lookup or a missing record becomes a PdmException with a numeric error code. Each
 * result is copied into a list, so callers receive a read-only snapshot rather than a live query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Helpers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;

/// <summary>
/// Holds no state beyond its four dependencies, so one instance can serve repeated calls.
/// </summary>
public sealed class AutoOperationRepository
{
    private readonly RouteItemRepository _routeItemRepository;
    private readonly IEventHandlerContract _eventHandlerContract;
    private readonly IRouteItemsContract _routeItemsContract;
    private readonly RouteRepository _routeRepository;

    public AutoOperationRepository(
        RouteItemRepository routeItemRepository,
        IEventHandlerContract eventHandlerContract,
        IRouteItemsContract routeItemsContract,
        RouteRepository routeRepository
    )
    {
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        _eventHandlerContract = eventHandlerContract ?? throw new ArgumentNullException(nameof(eventHandlerContract));
        _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
        _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
    }

    /// <summary>
    /// Получает обработчики элемента маршрута-стадии по идентификатору и типу/код события.
    /// </summary>
    /// <param name="stageId">Идентификатор задания.</param>
    /// <param name="code">Код автооперации. null - не задан.</param>
    /// <param name="type">Тип автооперации. null - не задан.</param>
    /// <returns>Коллекция обработчиков элемента маршрута.</returns>
    /// <exception cref="PdmException">Не удалось получить данные об элементе маршрута.</exception>
    /// <exception cref="PdmException">Элемент маршрута не является стадией, подпроцессом или мультизаданием.</exception>
    public ReadOnlyCollection<RouteStageHandler> GetStageHandlers(
        int stageId,
        WorkflowStageHandlerCodes? code = default,
        WorkflowHandlerTypes? type = default
    )
    {
        // The route item is looked up first so that an unknown id fails here with error 70106
        // before any handler rows are read.
        var infoAboutRouteItem = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (infoAboutRouteItem.IsFailure)
        {
            throw new PdmException(70106, infoAboutRouteItem.Error);
        }

        var itemIdInfo = infoAboutRouteItem.Value;
        // Only stages, subprocesses and multitasks carry stage handlers; any other item type is
        // rejected with the same code 70106 used for a failed lookup.
        if (itemIdInfo.RouteItemType is not
            (RouteItemTypes.Activity or RouteItemTypes.SubProcess or RouteItemTypes.MultiTask))
        {
            const int errorCode = 70106;
            throw new PdmException(errorCode,
                $"Элемент маршрута с идентификатором \"{stageId}\" не является стадией, подпроцессом, мультизаданием");
        }

        // The Where calls below only build a deferred query; the rows are filtered once, when
        // ToList runs at the end.
        IEnumerable<RouteStageHandler> operationsInfo = _eventHandlerContract.GetStageHandlerList(stageId)
            .ReadToEnumerable<RouteStageHandler>();
        // Both filters are optional and combine with AND: with code and type both given, only
        // handlers matching both are kept, and with neither given, every handler of the stage is
        // returned.
        if (code.HasValue)
        {
            operationsInfo = operationsInfo.Where(x => x.Code == code);
        }

        if (type.HasValue)
        {
            operationsInfo = operationsInfo.Where(x => x.Type == type);
        }

        // ToList runs the filters, so later changes to the source cannot alter the returned
        // collection; if nothing matches, the collection is empty rather than null.
        return operationsInfo.ToList().AsReadOnly();
    }

    /// <summary>
    /// Получает описание автооперации для уведомлений.
    /// </summary>
    /// <param name="operationDescriptionId">Идентификатор описания автооперации.</param>
    /// <returns>Описание автооперации.</returns>
    /// <exception cref="PdmException">Описание автооперации с указанным идентификатором не найдено.</exception>
    public AutoOperationInstanceDescription GetAutoOperationInstanceDescription(int operationDescriptionId)
    {
        // Only the first row is used; if the contract returns no rows, FirstOrDefault yields null
        // and the check below throws 70107.
        var result = _routeItemsContract.GetOperInstDescr(operationDescriptionId)
            .ReadToEnumerable<AutoOperationInstanceDescription>()
            .ToList()
            .FirstOrDefault();
        if (result == null)
        {
            const int errorCode = 70107;
            throw new PdmException(errorCode,
                $"Описание автооперации с идентификатором \"{operationDescriptionId}\" не найдено");
        }

        // The variables XML is parsed only when text is present, so a blank or whitespace-only
        // VariablesText leaves Variables as it came from the row mapping.
        if (!string.IsNullOrWhiteSpace(result.VariablesText))
        {
            result.Variables = AutoOperationVariablesParser.ParseFromXmlString(result.VariablesText);
        }

        return result;
    }

    /// <summary>
    /// Получает информацию об автооперации.
    /// </summary>
    /// <param name="autoOperationId">Идентификатор автоопреации.</param>
    /// <returns>Информация об автооперации.</returns>
    /// <exception cref="PdmException">Автооперация не найдена.</exception>
    public AutoOperationInfo GetAutoOperationInfo(int autoOperationId)
    {
        // Takes the first matching row; if there are no rows, error 70107 is raised, the same code
        // used for a missing description.
        var result = _routeItemsContract.GetInfoAboutOperation(autoOperationId).ReadToEnumerable<AutoOperationInfo>()
            .FirstOrDefault();
        if (result == null)
        {
            const int errorCode = 70107;
            throw new PdmException(errorCode, $"Автооперация с идентификатором \"{autoOperationId}\" не найдена");
        }

        // Id is set from the argument, so the returned object always carries the requested id
        // whatever the row held for it.
        result.Id = autoOperationId;

        // Same rule as for descriptions: variables are parsed only from non-blank XML text.
        if (!string.IsNullOrWhiteSpace(result.VariablesText))
        {
            result.Variables = AutoOperationVariablesParser.ParseFromXmlString(result.VariablesText);
        }

        return result;
    }

    /// <summary>
    /// Получает обработчики маршрута по идентификатору и типу/код события.
    /// </summary>
    /// <param name="routeId">Идентификатор маршрута.</param>
    /// <param name="typeOrCodeEvent">Код/тип события. null - не задан.</param>
    /// <param name="beforeOfAfter">Этап маршрута. null - не задан.</param>
    /// <returns>Коллекция обработчиков маршрута.</returns>
    /// <exception cref="PdmException">Не удалось получить данные о маршруте.</exception>
    public ReadOnlyCollection<WorkflowRouteHandler> GetRouteHandlers(int routeId,
        WorkflowRouteHandlerCodes? typeOrCodeEvent = default, WorkflowHandlerTypes? beforeOfAfter = default)
    {
        // The route must resolve before its handlers are read; a failure is reported as 70103,
        // unlike the 70106 used for route items.
        var infoAboutRoute = _routeRepository.GetById(routeId);
        if (infoAboutRoute.IsFailure)
        {
            throw new PdmException(70103, infoAboutRoute.Error);
        }

        // The event code and the before/after type filter independently. For example, passing only
        // beforeOfAfter keeps every code whose Type equals it.
        IEnumerable<WorkflowRouteHandler> operationsInfo = _eventHandlerContract.GetBPHandlerList(routeId)
            .ReadToEnumerable<WorkflowRouteHandler>();
        if (typeOrCodeEvent.HasValue)
        {
            operationsInfo = operationsInfo.Where(x => x.Code == typeOrCodeEvent.Value);
        }

        if (beforeOfAfter.HasValue)
        {
            operationsInfo = operationsInfo.Where(x => x.Type == beforeOfAfter.Value);
        }

        return operationsInfo.ToList().AsReadOnly();
    }

    /// <summary>
    /// Получает список неотработанных автоопераций ожидания.
    /// </summary>
    /// <returns>Список неотработанных автоопераций ожидания.</returns>
    public ReadOnlyCollection<ActiveAutoOperationWait> GetActiveOperWaitList()
    {
        // Returns every row the contract reports, with no filtering, as a read-only list; when
        // nothing is pending the list is empty.
        return _routeItemsContract.GetActiveOperWaitList()
            .ReadToEnumerable<ActiveAutoOperationWait>()
            .ToList()
            .AsReadOnly();
    }
}
