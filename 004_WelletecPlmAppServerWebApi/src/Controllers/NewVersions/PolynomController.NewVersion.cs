/*
 * Makes the base polynom controller reachable under the version 2 route; the constructor only
 * forwards the polynom contract to the base.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class PolynomController : ServiceContracts.ConfigServer.PolynomController
{
    public PolynomController(IPolynomContract polynomSystem) : base(polynomSystem)
    {
    }
}
