/*
 * Serves the inherited route-task action under the versioned route template for API version 2.0,
 * passing the contract straight to the base constructor.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;

using Asp.Versioning;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.RouteTasks;

/// <summary>
/// Обработка веток бизнес процессов.
/// </summary>
[Tags("RouteTasks")]
[ApiVersion("2.0")]
[Route("api/v{version:apiVersion}/RouteTasks")]
public class RouteTasksControllerV2 : RouteTasksControllerV1
{

	public RouteTasksControllerV2(IRouteItemsContract routeItemsSystem)
		: base(routeItemsSystem)
	{

	}

}
