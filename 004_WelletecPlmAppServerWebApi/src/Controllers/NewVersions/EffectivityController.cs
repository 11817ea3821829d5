/*
 * Exposes the inherited effectivity endpoints under the version 2.0 route and passes the injected
 * effectivity contract to the base controller unchanged.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class EffectivityController : Controllers.ServiceContracts.EffectivityController
    {
        public EffectivityController(IEffectivityContract effectivityContract)
            : base(effectivityContract)
        {
        }
    }
}
