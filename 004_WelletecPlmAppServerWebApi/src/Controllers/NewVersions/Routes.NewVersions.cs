/*
 * Exposes the base routes controller under the version 2 route and forwards IBPContract to the
 * base constructor unchanged.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class RoutesController : Routes.RoutesController
{
    public RoutesController(IBPContract bpSystem) : base(bpSystem)
    {
    }
}
