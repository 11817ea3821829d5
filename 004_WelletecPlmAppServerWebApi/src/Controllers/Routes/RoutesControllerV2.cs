/*
 * Publishes the V1 route endpoints again under a versioned path for API version 2.0 by inheriting
 * the V1 actions unchanged; its constructor only passes the contract to the base.
 */
using Asp.Versioning;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes
{
    [Tags("Routes")]
    [Route("api/v{version:apiVersion}/Routes")]
    [ApiVersion("2.0")]

    public class RoutesControllerV2 : RoutesControllerV1
    {
        public RoutesControllerV2(IBPContract bpSystem) : base(bpSystem)
        {
        }
    }
}
