/*
 * Exposes the base profiles controller under the version 2 route and forwards the display-options
 * contract to its constructor unchanged.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class ProfilesController : Profiles.ProfilesController
{
    public ProfilesController(IDisplayOptionsContract displayOptionsSystem) : base(displayOptionsSystem)
    {
    }
}
