/*
 * Re-exposes the profiles endpoint of the base controller under a route that carries the API
 * version, for versions 2.0 through 5.0, adding nothing.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Profiles
{
    [Tags("Profiles")]
    [Route("api/v{version:apiVersion}/Profiles")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class ProfilesControllerV2 : ProfilesControllerV1
    {
        public ProfilesControllerV2(IDisplayOptionsContract displayOptionsSystem) : base(displayOptionsSystem)
        {
        }
    }
}
