/*
 * Exposes the current-storage endpoint of the base controller under a route that carries the API
 * version, for versions 2.0 through 5.0, with no behavior of its own.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Polynom
{
    [Tags("Polynom")]
    [Route("api/v{version:apiVersion}/Polynom")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class PolynomControllerV2 : PolynomControllerV1
    {
        public PolynomControllerV2(IPolynomContract polynomSystem) : base(polynomSystem)
        {
        }
    }
}
