/*
 * Re-exposes the version 1 action for API version 2.0 under the versioned template
 * api/v{version:apiVersion}/RouteItems. It adds no actions and hands the contract straight to the
 * base constructor.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.RouteItems
{
    [Tags("RouteItems")]
    [Route("api/v{version:apiVersion}/RouteItems")]
    [ApiVersion("2.0")]
    public class RouteItemsControllerV2 : RouteItemsControllerV1
    {
        public RouteItemsControllerV2(IRouteItemsContract routeItemsSystem) : base(routeItemsSystem)
        {
        }
    }
}
