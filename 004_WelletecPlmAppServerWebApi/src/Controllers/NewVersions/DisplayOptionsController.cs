/*
 * Serves version 2.0 HTTP endpoints that register, rename, delete and read display profiles
 * through the profile repository held by the base controller. Each write first looks the profile
 * up by id or name and returns 404 or 409 with a Russian message before changing anything. System
 * profiles can be read but are refused for delete and rename. Reads turn each domain profile into
 * a ProfileDto that carries only Id, Name and IsSystem.
 */
using System.Linq;
using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DomainModel;
using Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions;
using Profile = Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DomainModel.Profile;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiVersion("2.0")]
    public sealed class DisplayOptionsController : Controllers.ServiceContracts.ConfigServer.DisplayOptionsController
    {
        public DisplayOptionsController(Controllers.LayoutFiles.DataAccess.UserRepository userReposytory,
                                        Controllers.LayoutFiles.DataAccess.ProfileRepository profileReposytory) : base(userReposytory, profileReposytory)
        {
        }
        [TestCoverage]
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("profiles/register")]
        public ActionResult<int> RegisterProfile(RegisterProfileDto item)
        {
            // Name uniqueness is checked by lookup before creation, so a duplicate name ends with
            // 409 and nothing is created. The check and the create are two separate repository
            // calls.
            var profile = _profileReposytory.GetProfileByName(item.Name);
            if (profile != null)
                return Conflict($"Профиль с {nameof(Profile.Name)} = {item.Name} уже существует");
            profile = new Profile(item.Name);
            _profileReposytory.CreateProfile(profile);
            // The returned Id is read from the same profile object after CreateProfile has run.
            return Ok(profile.Id);
        }

        [TestCoverage]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpDelete("profiles/{id:int}/delete")]
        public IActionResult DeleteProfile(int id)
        {
            var profile = _profileReposytory.GetProfileById(id);
            if (profile == null)
                return NotFound($"Профиль с Id = {id} не существует");
            // Existence is checked before the system flag, so an unknown id always gives 404, and
            // an existing system profile gives 409 and is left in place.
            if (profile.IsSystem)
                return Conflict($"Запрещено удалять системные профили");

            _profileReposytory.DeleteProfile(profile);
            return Ok();
        }

        [TestCoverage]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPut("profiles/{id:int}/update-data")]
        public IActionResult UpdateProfileData(int id, UpdateProfileDataDto item)
        {
            var profile = _profileReposytory.GetProfileById(id);
            if (profile == null)
                return NotFound($"Профиль с Id = {id} не существует");
            if (profile.IsSystem)
                return Conflict($"Запрещено обновлять данные системных профилей");

            // The clash test skips the profile being renamed. If profile 5 asks for a name held by
            // profile 7, the result is 409. If profile 5 asks for its own current name, the
            // request reaches UpdateProfile.
            var profileWithNewName = _profileReposytory.GetProfileByName(item.NewName);
            if (profileWithNewName != null && profileWithNewName.Id != id)
                return Conflict($"Профиль с {nameof(item.NewName)} = {item.NewName} уже существует");

            profile.Name = item.NewName;
            _profileReposytory.UpdateProfile(profile);
            return Ok();
        }

        [TestCoverage]
        [ProducesResponseType(typeof(IEnumerable<ProfileDto>), 200)]
        [HttpGet("profiles")]
        public ActionResult<IEnumerable<ProfileDto>> GetProfiles()
        {
            // ToList runs the projection inside the action, so the response holds a finished list.
            var result = _profileReposytory.GetAllProfiles().Select(x => new ProfileDto
            {
                Id = x.Id,
                Name = x.Name,
                IsSystem = x.IsSystem
            }).ToList();
            return Ok(result);
        }

        [TestCoverage]
        [ProducesResponseType(typeof(ProfileDto), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("profiles/{id:int}")]
        public ActionResult<ProfileDto> GetProfile(int id)
        {
            // Uses the same not-found message as delete and update, and maps the same three fields
            // as the list endpoint.
            var profile = _profileReposytory.GetProfileById(id);
            if (profile == null)
                return NotFound($"Профиль с Id = {id} не существует");

            var result = new ProfileDto
            {
                Id = profile.Id,
                Name = profile.Name,
                IsSystem = profile.IsSystem
            };
            return Ok(result);
        }
    }
}
