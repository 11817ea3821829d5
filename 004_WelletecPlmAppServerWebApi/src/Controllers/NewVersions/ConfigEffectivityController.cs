/*
 * Publishes the base effectivity controller at api/v2.0/ConfigEffectivity; the constructor only
 * passes the effectivity service to the base class.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class ConfigEffectivityController : ServiceContracts.ConfigServer.ConfigEffectivityController
    {
        public ConfigEffectivityController(IConfigEffectivityContract configEffectivity) : base(configEffectivity)
        {
        }
    }
}
