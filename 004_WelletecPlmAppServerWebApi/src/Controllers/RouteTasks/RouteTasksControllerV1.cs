/*
 * Exposes a version 1.0 GET endpoint that returns the tasks of one route. It asks
 * IRouteItemsContract for the route's tasks with a second argument of 0 and maps the result to
 * RouteTaskDto. It then rewrites each item's task field through RtfToTextConverter before
 * returning the array.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Tools;

using Asp.Versioning;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.RouteTasks;

/// <summary>
/// Обработка веток бизнес процессов.
/// </summary>
[Tags("RouteTasks")]
[ApiVersion("1.0")]
[Route("api/RouteTasks")]
public class RouteTasksControllerV1 : ApiController
{
	/// <summary>
	/// Protected so the versioned subclasses reuse the same contract instance.
	/// </summary>
	protected readonly IRouteItemsContract _routeItemsSystem;

	public RouteTasksControllerV1(IRouteItemsContract routeItemsSystem)
	{
		_routeItemsSystem = routeItemsSystem;
	}

	/// <summary>
	/// Получить задачи выбранной ветки
	/// </summary>
	/// <param name="routeId">Идентификатор ветки</param>
	/// <returns>Задачи выбранной ветки</returns>
	[HttpGet("get")]
	public IEnumerable<RouteTaskDto> GetRouteTasks(int routeId)
	{
		var res = _routeItemsSystem.GetRouteTasks(routeId, 0);
		// ToArray materialises the mapping once, so the objects edited in the loop are the ones
		// returned. Re-enumerating a lazy sequence could map fresh objects and lose the edits.
		var mapped = res.ReadToEnumerable<RouteTaskDto>().ToArray();
		foreach (var item in mapped)
		{
			item.task = RtfToTextConverter.Convert(item.task);
		}
		return mapped;
	}
}
