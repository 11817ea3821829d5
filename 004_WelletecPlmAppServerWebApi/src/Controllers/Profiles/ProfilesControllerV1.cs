/*
 * Serves GET api/Profiles for API version 1.0. It asks the injected display-options contract for
 * profiles, reads them into ProfileDto objects and returns the list with 200 OK.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Profiles
{
    [Tags("Profiles")]
    [Route("api/Profiles")]
    [ApiVersion("1.0")]
    public class ProfilesControllerV1 : ApiController
    {
        private readonly IDisplayOptionsContract _displayOptionsSystem;

        public ProfilesControllerV1(IDisplayOptionsContract displayOptionsSystem)
        {
            _displayOptionsSystem = displayOptionsSystem;
        }

        /// <summary>
        /// Получить профили
        /// </summary>
        [HttpGet]
        public IActionResult GetProfiles()
        {
            // ToList enumerates the whole result here, so every profile is read before the
            // response is written.
            var profiles = _displayOptionsSystem.GetProfiles().ReadToEnumerable<ProfileDto>().ToList();

            return Ok(profiles);
        }
    }
}
