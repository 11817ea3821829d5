/*
 * Serves version 3.0 HTTP endpoints for route items, replacing the same-named base controller
 * actions with versions that check for existence first. Repository failures become 404 or 409
 * responses, with the repository's message as the body. Each variable endpoint loads the route
 * item by id, then looks up the variable by name, and only then calls SetRouteItemVariable on the
 * contract, so an unknown item or variable never reaches the write. Create, update and removal all
 * go through that one setter and differ only in the checks made and the value passed.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.Routes;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using AppServerTypes = Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.WorkFlow;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.RouteItems;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
public sealed class RouteItemsController : AppServerTypes.RouteItemsController
{
    private readonly RouteRepository _routeRepository;
    private readonly RouteItemRepository _routeItemRepository;

    public RouteItemsController(IRouteItemsContract routeItemsSystem, RouteRepository routeRepository, RouteItemRepository routeItemRepository) : base(routeItemsSystem)
    {
        _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeItemsSystem));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
    }

    [MapToApiVersion("3.0")]
    [ProducesResponseType(200, Type = typeof(IEnumerable<DTO.WorkFlow.RouteItems.GetAttachStagesIntoBProcessOutputDto>))]
    [ProducesResponseType(404, Type = typeof(string))]
    [HttpGet("{id:int}/attached-to")]
    public new ActionResult<IEnumerable<DTO.WorkFlow.RouteItems.GetAttachStagesIntoBProcessOutputDto>> GetAttachStagesIntoBProcess(int id)
    {
        var routeResult = _routeRepository.GetById(id);
        if (routeResult.IsFailure)
        {
            return NotFound(routeResult.Error);
        }

        var result = _routeItemsSystem.GetAttachStagesIntoBProcess(id)
            .ReadToEnumerable<DTO.WorkFlow.RouteItems.GetAttachStagesIntoBProcessOutputDto>()
            .ToList();

        return Ok(result);
    }

    [MapToApiVersion("3.0")]
    [ProducesResponseType(200, Type = typeof(DTO.WorkFlow.RouteItems.GetInfoAboutItemOutputDto))]
    [ProducesResponseType(404, Type = typeof(string))]
    [HttpGet("{id:int}")]
    public new ActionResult<DTO.WorkFlow.RouteItems.GetInfoAboutItemOutputDto> GetInfoAboutItem(int id)
    {
        var result = _routeItemRepository.GetById(id);
        if (result.IsFailure)
        {
            return NotFound(result.Error);
        }
        return Ok(result.Value);
    }

    [MapToApiVersion("3.0")]
    [ProducesResponseType(404, Type = typeof(string))]
    [ProducesResponseType(409, Type = typeof(string))]
    [HttpPost("{id:int}/variables")]
    public new IActionResult CreateRouteItemVariable(int id, DTO.WorkFlow.RouteItems.CreateRouteItemVariableInputDto objectParams)
    {
        var routeItem = _routeItemRepository.GetById(id);
        if (routeItem.IsFailure)
        {
            return NotFound(routeItem.Error);
        }

        // Any failed lookup, including the one for a blank name, lets creation go ahead; only a
        // variable that is found produces 409.
        var variable = _routeItemRepository.GetRouteItemVariableByName(routeItem.Value, objectParams.Name);

        if (variable.IsSuccess)
        {
            return Conflict($"Переменная \"{objectParams.Name}\" уже существует для стадии, мультизадания или подпроцесса с идентификатором \"{id}\".");
        }

        _routeItemsSystem.SetRouteItemVariable(id, objectParams.Name, objectParams.Value);

        return Ok();
    }

    [MapToApiVersion("3.0")]
    [ProducesResponseType(404, Type = typeof(string))]
    [HttpPut("{id:int}/variables/{variableName}")]
    public new IActionResult UpdateRouteItemVariable(int id, [FromRoute] string variableName, DTO.WorkFlow.RouteItems.UpdateRouteItemVariable objectParams)
    {
        var routeItem = _routeItemRepository.GetById(id);
        if (routeItem.IsFailure)
        {
            return NotFound(routeItem.Error);
        }

        var variable = _routeItemRepository.GetRouteItemVariableByName(routeItem.Value, variableName);
        if (variable.IsFailure)
        {
            return NotFound(variable.Error);
        }

        // The write uses the name exactly as it appears in the URL, while the lookup matched
        // ignoring case, so its casing may differ from the stored name.
        _routeItemsSystem.SetRouteItemVariable(id, variableName, objectParams.NewValue);

        return Ok();
    }

    [MapToApiVersion("3.0")]
    [ProducesResponseType(404, Type = typeof(string))]
    [HttpDelete("{id:int}/variables/{variableName}")]
    public new IActionResult DeleteRouteItemVariable(int id, [FromRoute] string variableName)
    {
        var routeItem = _routeItemRepository.GetById(id);
        if (routeItem.IsFailure)
        {
            return NotFound(routeItem.Error);
        }

        var variable = _routeItemRepository.GetRouteItemVariableByName(routeItem.Value, variableName);
        if (variable.IsFailure)
        {
            return NotFound(variable.Error);
        }

        // Passes an empty string as the value through the same setter used for create and update.
        _routeItemsSystem.SetRouteItemVariable(id, variableName, "");

        return Ok();
    }
}
