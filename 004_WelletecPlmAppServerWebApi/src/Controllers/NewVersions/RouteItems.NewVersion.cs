/*
 * Maps the base route-items controller onto api/v{version}/RouteItems for API version 2 and adds
 * no actions; the contract is passed straight to the base.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using static Welletec.Plm.AppServer.WebApi.Extensions.TableResultExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class RouteItemsController : ServiceContracts.WorkFlow.RouteItemsController
{
    public RouteItemsController(IRouteItemsContract routeItemsSystem) : base(routeItemsSystem)
    {
    }
}
