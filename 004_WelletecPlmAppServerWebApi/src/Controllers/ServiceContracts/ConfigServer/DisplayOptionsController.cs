using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DataAccess;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DomainModel;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
  /// <summary>
  /// Web Api для СКД "Параметры отображения".
  /// </summary>
  /// <remarks>
  /// Здесь мы можем:
  /// получить содержимое файла компоновки профиля пользователя
  /// </remarks>
  [Route("api/[controller]")]
  [ApiController]
  [ApiVersion("1.0")]
  public class DisplayOptionsController : ApiController
  {
    protected readonly UserRepository _userReposytory;
    protected readonly ProfileRepository _profileReposytory;

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="DisplayOptionsController" />.
    /// </summary>
    public DisplayOptionsController(UserRepository userReposytory,
      ProfileRepository profileReposytory)
    {
      _userReposytory = userReposytory;
      _profileReposytory = profileReposytory;
    }

    /// <summary>
    /// Получить содержимое файла компоновки профиля пользователя.
    /// GET: api/DisplayOptions/get-profile-meta-file-content.
    /// </summary>
    /// <param name="key">Unikey для поиска файла отображения.</param>
    /// <param name="profileId">Идентификатор профиля пользователя.</param>
    /// <param name="outputFormat">Выходной формат.</param>
    /// <returns>Содержимое файла компоновки в выходном формате.</returns>
    [HttpGet("get-profile-meta-file-content")]
    public IActionResult GetSettings(string key, int profileId = 0, FormatEnum outputFormat = FormatEnum.Json)
    {
      // A profileId of 0 means "no profile given", so the current user's profile is used instead.
      // Callers cannot ask for a profile whose id is really 0.
      if (profileId == 0)
      {
        User currentUser = _userReposytory.GetCurrentUser();
        if (currentUser == null)
        {
          // With no current user there is no profile to fall back on, so the request stops here
          // rather than looking up profile 0.
          return StatusCode(500, "Не удалось получить данные текущего пользователя");
        }
        profileId = currentUser.ProfileId;
      }

      Profile profile = _profileReposytory.GetProfileById(profileId);
      if (profile == null)
      {
        return NotFound($"Профиль пользователя с Id = {profileId} не существует!");
      }

      // The key selects one layout file within the profile. A key the profile lacks gives 404, the
      // same status as an unknown profile; only the message tells the two apart.
      LayoutFile file = profile.GetLayoutFile(key);
      if (file == null)
      {
        return NotFound($"Файл компоновки с Key = {key} для с профиля пользователя с Id = {profileId} не существует!");
      }

      byte[] content = _profileReposytory.GetLayoutFileContent(file);
      // The converter is chosen from both the stored file's extension and the requested format.
      // The result is always returned as a string, whatever the source format.
      string ext = file.GetLayoutFileExtension();
      ConverterFactory converterFactory = new ConverterFactory();
      string result = converterFactory.CreateConverter(ext, outputFormat).Convert(content);
      return Ok(result);
    }
  }
}
