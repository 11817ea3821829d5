/*
 * Serves every ConfigEffectivityControllerV1 action, unchanged, under a versioned route for API
 * versions 2.0 through 5.0, handing the contract straight to the base constructor.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ConfigEffectivity;

[Tags("ConfigEffectivity")]
[Route("api/v{version:apiVersion}/ConfigEffectivity")]
[ApiVersion("2.0"), ApiVersion("3.0"), ApiVersion("4.0"), ApiVersion("5.0")]
public class ConfigEffectivityControllerV2 : ConfigEffectivityControllerV1
{
    /// <inheritdoc />
    public ConfigEffectivityControllerV2(IConfigEffectivityContract configEffectivity) : base(configEffectivity)
    {
    }
}
