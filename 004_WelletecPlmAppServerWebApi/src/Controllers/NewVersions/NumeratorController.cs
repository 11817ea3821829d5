/*
 * Exposes the inherited numerator endpoints on the version 2.0 route and passes the injected
 * numerator contract to the base controller unchanged.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class NumeratorController : Controllers.ServiceContracts.NumeratorController
    {
        public NumeratorController(INumeratorContract numeratorSystem) : base(numeratorSystem)
        { }
    }
}
