/*
 * Publishes the inherited integrator endpoints under the version 2.0 route. Its constructor just
 * hands the injected integrator contract to the base controller.
 */
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class IntegratorController : Controllers.ServiceContracts.IntegratorController
    {
        public IntegratorController(IIntegratorContract integratorSystem) : base(integratorSystem) { }
    }
}
