/*
 * Re-exposes the base route-tasks controller for API version 2; it is built from the route-items
 * contract, which it hands to the base unchanged.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using static Welletec.Plm.AppServer.WebApi.Extensions.TableResultExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class RouteTasksController : RouteTasks.RouteTasksController
{
    public RouteTasksController(IRouteItemsContract routeItemsSystem) : base(routeItemsSystem)
    {
    }
}
