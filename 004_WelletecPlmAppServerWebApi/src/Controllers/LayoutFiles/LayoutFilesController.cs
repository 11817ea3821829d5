/*
 * Serves web-client layout files stored per user profile: listing, reading, checking, publishing
 * and deleting them. Each action builds a key from view code and layout name, loads profiles
 * limited to the layout key prefix through the profile repository, and searches their files in
 * memory; writes go back through the repository. The current user and main system connection
 * decide which profiles a listing shows.
 */
using System.Text;
using System.Text.Json;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DataAccess;
using Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles;

[ApiController]
[Route("api/layout-files")]
[ApiVersion("1.0")]
public class LayoutFilesController : ApiController
{
    private readonly IMainSystemConnectionContract _mainSystemConnection;
    private readonly UserRepository _userRepository;
    private readonly ProfileRepository _profileRepository;

    public LayoutFilesController(IMainSystemConnectionContract mainSystemConnection, UserRepository userRepository, ProfileRepository profileRepository)
    {
        _userRepository = userRepository;
        _profileRepository = profileRepository;
        _mainSystemConnection = mainSystemConnection;
    }

    /// <summary>
    /// Получить список файлов компоновок
    /// </summary>
    [HttpGet]
    [Route("get-layout-files")]
    public ActionResult<IEnumerable<LayoutFileOutputDto>> GetLayoutFiles()
    {
        var currentUser = _userRepository.GetCurrentUser();
        // The admin flag changes both which profiles are listed and which files of each profile
        // are included.
        var currentUserIsAdmin = CurrentUserIsAdmin();

        var profiles = _profileRepository.GetAllProfilesByKeyPrefix("WebClient.Layout");
        if (!currentUserIsAdmin)
        {
            // Non-admins keep only their own profile; if no loaded profile has their ProfileId the
            // result is an empty list.
            profiles = profiles.Where(x => x.Id == currentUser.ProfileId).ToList();
        }

        var layoutFilesByAllProfiles = new List<LayoutFileOutputDto>();
        foreach (var profile in profiles)
        {
            // Admins see active non-system files of every profile, while other users also see
            // active system files of their own profile.
            var layoutFiles = currentUserIsAdmin ? profile.GetAllActiveNonSystemLayoutFiles() : profile.GetAllActiveLayoutFiles();
            var layoutFilesByProfile = layoutFiles.Select(x => new LayoutFileOutputDto
            {
                Id = x.Id,
                Key = x.Key,
                SourceFileName = x.SourceFileName,
                IsSystem = x.IsSystem,
                IsActive = x.IsActive,
                ProfileId = profile.Id,
                ProfileName = profile.Name
            }).ToList();

            layoutFilesByAllProfiles.AddRange(layoutFilesByProfile);
        }
        
        return Ok(layoutFilesByAllProfiles);
    }

    /// <summary>
    /// Получить файл компоновки
    /// </summary>
    /// <param name="layoutId">id файла компоновки</param>
    [HttpGet]
    [Route("get-layout")]
    public ActionResult<object> GetLayout(int layoutId)
    {
        var layoutFileContent = _profileRepository.GetLayoutFileContent(layoutId);
        // The stored bytes are decoded as UTF-8 and parsed, so the response holds the layout as
        // JSON rather than as one escaped string; content that is not valid JSON makes Deserialize
        // throw.
        var layout = JsonSerializer.Deserialize<object>(Encoding.UTF8.GetString(layoutFileContent));
        return Ok(layout);
    }

    /// <summary>
    /// Проверить существует ли уже опубликоанный файл компоновки для выбранных профилей пользователя 
    /// </summary>
    /// <param name="item">Входная модель</param>
    [HttpPost]
    [Route("check-layout-publication-exists")]
    public ActionResult<IEnumerable<int>> CheckLayoutPublicationExists([FromBody] CheckLayoutPublicationExistsInputDto item)
    {
        // Key example: ViewCode "Orders" and LayoutName "Main" give
        // "WebClient.Layout.Orders.Main".
        var layoutFileCode = GetLayoutFileCode(item.ViewCode, item.LayoutName);
        var profiles = _profileRepository.GetProfilesByIdsAndKeyPrefix(item.ProfileToIds, "WebClient.Layout");
        var profileIds = new List<int>();
        foreach (var profile in profiles)
        {
            // Only requested profiles that were found and hold a non-system file with exactly this
            // key are returned; missing profile ids are just left out.
            if (profile.GetNonSystemLayoutFileByKey(layoutFileCode) != null)
            {
                profileIds.Add(profile.Id);
            }
        }
        
        return Ok(profileIds);
    }

    /// <summary>
    /// Опубликовать файл компоновки для выбранных профилей пользователя
    /// </summary>
    /// <param name="item">Входная модель</param>
    [HttpPost]
    [Route("publish-layout")]
    public ActionResult PublishLayout([FromBody] PublishLayoutInputDto item)
    {
        var layoutFileCode = GetLayoutFileCode(item.ViewCode, item.LayoutName);
        // The stored file name gets a ".json.txt" ending, so LayoutFile.GetLayoutFileExtension
        // reports ".txt" for published layouts.
        var sourceFileName = item.LayoutName + ".json.txt";
        // Content is stored as UTF-8 bytes, the same encoding GetLayout uses to read it back.
        var sourceFileContent = Encoding.UTF8.GetBytes(item.LayoutFileContent);
        
        var profiles = _profileRepository.GetProfilesByIdsAndKeyPrefix(item.ProfileToIds, "WebClient.Layout");
        foreach (var profile in profiles)
        {
            // This match ignores the system flag, so a system file with the same key is passed on
            // as the existing file; null means none exists in this profile.
            var existsLayoutFile = profile.LayoutFiles.FirstOrDefault(x => x.Key == layoutFileCode);
            _profileRepository.AddOrUpdateLayoutFile(profile, existsLayoutFile, layoutFileCode, sourceFileName, sourceFileContent);
        }
        
        return Ok();
    }

    /// <summary>
    /// Удалить файл компоновки в профиле пользователя
    /// </summary>
    /// <param name="item">Входная модель</param>
    [HttpPost]
    [Route("unpublish-layout")]
    public ActionResult UnpublishLayout([FromBody] UnpublishLayoutInputDto item)
    {
        var layoutFileCode = GetLayoutFileCode(item.ViewCode, item.LayoutName);

        // The profile is loaded with the same key prefix as elsewhere, so a null result is
        // reported as a nonexistent profile.
        var profile = _profileRepository.GetProfileByIdAndKeyPrefix(item.ProfileId, "WebClient.Layout");
        if (profile == null)
        {
            return BadRequest($"Профиль пользователя с Id = {item.ProfileId} не существует!");
        }

        // Exact key match over all of the profile's files, system ones included.
        var layoutFile = profile.LayoutFiles.FirstOrDefault(x => x.Key == layoutFileCode);
        if (layoutFile == null)
        {
            return BadRequest($"Файл компоновки с Key = {layoutFileCode} для указанного профиля пользователя с Id = {item.ProfileId} не существует!");
        }

        // Deletion goes by the file's id, so only this profile's copy is removed even when other
        // profiles hold the same key.
        _profileRepository.DeleteLayoutFile(layoutFile.Id);
        
        return Ok();
    }

    private string GetLayoutFileCode(string viewCode, string layoutName)
    {
        // The prefix comes from LayoutFile.KeyPrefix, the same value passed as a literal to the
        // repository queries above.
        return $"{DomainModel.LayoutFile.KeyPrefix}.{viewCode}.{layoutName}";
    }

    private bool CurrentUserIsAdmin()
    {
        // Only the value 1 counts as admin; any other value means a regular user.
        return _mainSystemConnection.IsAdmin == 1;
    }
}
