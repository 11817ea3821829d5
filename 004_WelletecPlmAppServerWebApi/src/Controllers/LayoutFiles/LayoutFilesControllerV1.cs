/*
 * Serves layout files, which are stored as meta files on user profiles: it lists them, returns one
 * file's content, checks whether profiles already hold a layout, publishes a layout to profiles
 * and removes one from a profile. Every profile is read through the user profile repository.
 * Lookups of one layout use a key built by CreateLayoutFileKey from a view code and a layout name.
 * Endpoints that change a profile edit the loaded profile and then call Save on it.
 */
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Users;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles;

/// <summary>
/// Файлы компоновки
/// </summary>
[ApiVersion("1.0")]
[Route("api/layout-files")]
[Tags("LayoutFiles")]
public class LayoutFilesControllerV1 : ApiController
{
    /// <summary>
    /// Protected so that derived controllers can use the current user and profile lookups directly.
    /// </summary>
    protected readonly CurrentUserRepository _currentUserRepository;
    protected readonly UserProfileRepository _userProfileRepository;

    public LayoutFilesControllerV1(CurrentUserRepository currentUserRepository,
        UserProfileRepository userProfileRepository)
    {
        _currentUserRepository = currentUserRepository;
        _userProfileRepository = userProfileRepository;
    }

    /// <summary>
    /// Возвращает список файлов компоновки
    /// </summary>
    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [HttpGet, Route("get-layout-files")]
    public ActionResult<IEnumerable<LayoutFileOutputDto>> GetLayoutFiles()
    {
        var currentUser = _currentUserRepository.Get();
        // Starts empty, so a non-admin whose profile lookup fails gets an empty list with status
        // 200, not an error.
        IEnumerable<UserProfile> profiles = new List<UserProfile>();
        if (currentUser.IsAdmin)
        {
            // Admins see files from every profile. Other users see only the profile named by their
            // own ProfileId.
            profiles = _userProfileRepository.GetAll();
        }
        else
        {
            Result<UserProfile> profile =_userProfileRepository.GetById(currentUser.ProfileId);
            if (profile.IsSuccess)
                profiles = new List<UserProfile> {profile.Value};
        }

        var res = new List<LayoutFileOutputDto>();
        foreach (var profile in profiles)
        {
            // Admins get only active non-system files, while a user viewing their own profile gets
            // ActiveLayoutFiles. Each DTO carries its profile's id and name so results from many
            // profiles can be told apart.
            var fileDtos = (currentUser.IsAdmin ? profile.ActiveNonSystemLayoutFiles : profile.ActiveLayoutFiles)
                .Select(x => new LayoutFileOutputDto
                {
                    Id = x.Id, Key = x.Key, SourceFileName = x.Name, IsSystem = x.IsSystem, IsActive = x.IsActive,
                    ProfileId = profile.Id, ProfileName = profile.Name
                }).ToList();
            res.AddRange(fileDtos);
        }

        return Ok(res);
    }

    /// <summary>
    /// Возвращает файл компоновки
    /// </summary>
    [Obsolete("Используй GetLayoutFileContent")]
    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [IgnoreApiExceptVersionTo("4.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("1.0")]
    [HttpGet, Route("get-layout")]
    public ActionResult<object> GetLayout(int layoutId)
    {
        // The repository returns the owning profile together with the meta file, and only the file
        // (Item2) is used here.
        Result<(UserProfile, UserProfileMetaFile)> res = _userProfileRepository.GetMetaFileById(layoutId);
        var bytes = res.IsSuccess ? res.Value.Item2.Content : null;
        // The stored bytes are decoded as UTF-8 JSON and deserialized as dynamic, which
        // System.Text.Json gives back as a JsonElement, so the stored document is returned without
        // a typed model.
        var resultObj = System.Text.Json.JsonSerializer.Deserialize<dynamic>(System.Text.Encoding.UTF8.GetString(bytes));
        return Ok(resultObj);
    }

    /// <summary>
    /// Проверяет наличие компоновки у пользователей
    /// </summary>
    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [HttpPost, Route("check-layout-publication-exists")]
    public ActionResult<IEnumerable<int>> CheckLayoutPublicationExists(CheckLayoutPublicationExistsInputDto item)
    {
        var usersWithExistingLayout = new List<int>();
        // Only profiles that GetByIds returns are checked. The response lists the ids of those
        // that already hold a non-system file under the layout key.
        var profiles = _userProfileRepository.GetByIds(item.ProfileToIds);
        foreach (UserProfile profile in profiles)
        {
            var layoutKey = UserProfileMetaFile.CreateLayoutFileKey(item.ViewCode, item.LayoutName);
            var layoutFile = profile.GetNonSystemMetaFileByKey(layoutKey);
            if (layoutFile != null)
                usersWithExistingLayout.Add(profile.Id);
        }

        return Ok(usersWithExistingLayout);
    }

    /// <summary>
    /// Опубликовать файл компоновки
    /// </summary>
    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [HttpPost, Route("publish-layout")]
    public ActionResult PublishLayout(PublishLayoutInputDto item)
    {
        var profiles = _userProfileRepository.GetByIds(item.ProfileToIds);
        foreach (UserProfile profile in profiles)
        {
            var layoutKey = UserProfileMetaFile.CreateLayoutFileKey(item.ViewCode, item.LayoutName);
            // An existing file with the same key is reused, so publishing again overwrites its
            // content instead of adding a second file. GetMetaFileByKey is used here, not the
            // non-system lookup used by the existence check.
            var layoutFile = profile.GetMetaFileByKey(layoutKey) ?? UserProfileMetaFile.CreateLayoutFile(item.ViewCode, item.LayoutName);
            layoutFile.SetContent(item.LayoutFileContent);
            profile.AddMetaFile(layoutFile);
            // Each profile is saved inside the loop. If a later Save throws, the profiles saved
            // before it keep the published layout.
            _userProfileRepository.Save(profile);
        }

        return Ok();
    }

    /// <summary>
    /// Снять с публикации файл компоновки
    /// </summary>
    [TestCoverage("1.0", "2.0", "3.0", "4.0")]
    [HttpPost, Route("unpublish-layout")]
    public ActionResult UnpublishLayout(UnpublishLayoutInputDto item)
    {
        var profileResult = _userProfileRepository.GetById(item.ProfileId);
        if (profileResult.IsFailure)
        {
            // A missing profile returns 404 with the repository's error text.
            return NotFound(profileResult.Error);
        }

        var layoutKey = UserProfileMetaFile.CreateLayoutFileKey(item.ViewCode, item.LayoutName);
        var layoutFile = profileResult.Value.GetMetaFileByKey(layoutKey);
        if (layoutFile is null)
        {
            return NotFound($"Файл компоновки с ключом \"{layoutKey}\" для профиля пользователя с идентификатором \"{item.ProfileId}\" не существует");
        }

        // The file is removed from the loaded profile in memory, and Save then persists the
        // change.
        profileResult.Value.DeleteMetaFile(layoutFile);
        _userProfileRepository.Save(profileResult.Value);
        return Ok();
    }
}
