/*
 * Looks up route items and their named variables through the route-items contract, and task-plan
 * attributes through the attribute metadata contract. Each lookup is wrapped in a Result, so a
 * miss becomes a failure carrying a ready-made error message instead of an exception or null.
 * GetById fills in RouteItemId, which GetRouteItemVariableByName later reads, so the item passed
 * to the variable lookup should come from GetById. Name matches ignore case and take the first
 * hit.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using System;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.RouteItems;

public sealed class RouteItemRepository
{
    private readonly IRouteItemsContract _routeItemsSystem;
    private readonly ITaskAttributeMetaDataContract _taskAttributeMetaDataSystem;
    public RouteItemRepository(IRouteItemsContract routeItemsSystem, ITaskAttributeMetaDataContract taskAttributeMetaDataSystem)
    {
        _routeItemsSystem = routeItemsSystem ?? throw new ArgumentNullException(nameof(routeItemsSystem));
        _taskAttributeMetaDataSystem = taskAttributeMetaDataSystem ?? throw new ArgumentNullException(nameof(taskAttributeMetaDataSystem));
    }

    /// <summary>
    /// Only the first row the contract returns is used; no row means the id is unknown and yields a
    /// failure.
    /// </summary>
    public Result<GetInfoAboutItemOutputDto> GetById(int id)
    {
        var item = _routeItemsSystem.GetInfoAboutItem(id)
             .ReadToEnumerable<GetInfoAboutItemOutputDto>()
             .FirstOrDefault();

        if (item is null)
        {
            return Result.Failure<GetInfoAboutItemOutputDto>($"Стадия (мультизадание, подпроцесс) с идентификатором \"{id}\" не существует.");
        }

        // RouteItemId is set from the requested id because the variable lookup later queries the
        // contract by this property.
        item.RouteItemId = id;

        return Result.Success(item);
    }

    public Result<GetRouteItemVariablesOutputDto> GetRouteItemVariableByName(GetInfoAboutItemOutputDto routeItem, string variableName)
    {
        // Whitespace-only names are rejected before the contract is called.
        if (string.IsNullOrWhiteSpace(variableName))
        {
            return Result.Failure<GetRouteItemVariablesOutputDto>("Имя переменной не может быть пустым");
        }

        // Fetches all variables of the item and keeps the first whose name matches ignoring case,
        // so "Status" finds a stored "STATUS".
        var variable = _routeItemsSystem.GetRouteItemVariables(routeItem.RouteItemId)
           .ReadToEnumerable<GetRouteItemVariablesOutputDto>()
           .FirstOrDefault(v => v.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase));

        if (variable is null)
        {
            return Result.Failure<GetRouteItemVariablesOutputDto>($"Переменная с именем \"{variableName}\" не найдена для стадии, мультизадания или подпроцесса с идентификатором \"{routeItem.RouteItemId}\".");
        }

        return Result.Success(variable);
    }

    public Result<GetTaskPlanAttributesOutputDto> GetRouteTaskAttributeByName(string attributeName)
    {
        if (string.IsNullOrWhiteSpace(attributeName))
        {
            return Result.Failure<GetTaskPlanAttributesOutputDto>("Имя атрибута не может быть пустым");
        }

        // The result does not depend on any route item: it searches one attribute list fetched
        // with a fixed argument and matches the name ignoring case.
        var attribute = _taskAttributeMetaDataSystem.suGetTaskPlanAttributes(4)
            .ReadToEnumerable<GetTaskPlanAttributesOutputDto>()
            .FirstOrDefault(a => a.Name.Equals(attributeName, StringComparison.InvariantCultureIgnoreCase));

        if (attribute is null)
        {
            return Result.Failure<GetTaskPlanAttributesOutputDto>($"Атрибут для стадии, мультизадания или подпроцесса бизнес-процесса с именем \"{attributeName}\" не существует.");
        }

        return Result.Success(attribute);
    }
}
