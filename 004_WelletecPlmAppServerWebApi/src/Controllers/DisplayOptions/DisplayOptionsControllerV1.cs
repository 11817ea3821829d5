/*
 * Serves a user profile's metadata file over HTTP, converted from its stored format into a
 * requested output format. The GET action finds the profile and looks up the file by key. It
 * returns 404 if either is missing. Otherwise a converter, chosen from the file's extension and
 * the target format, produces the response body.
 */
using System;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Users;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;


namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions;

[Tags("DisplayOptions")]
[Route("api/DisplayOptions")]
[ApiVersion(ApiVersions.V1)]
public class DisplayOptionsControllerV1 : ApiController
{
    protected readonly CurrentUserRepository _currentUserRepository;
    protected readonly UserProfileRepository _userProfileRepository;

    public DisplayOptionsControllerV1(CurrentUserRepository currentUserRepository,
        UserProfileRepository userProfileRepository)
    {
        _currentUserRepository = currentUserRepository;
        _userProfileRepository = userProfileRepository;
    }


    [TestCoverage(ApiVersions.V1, ApiVersions.V2, ApiVersions.V3, ApiVersions.V4)]
    [IgnoreApiExceptVersionTo(ApiVersions.V4)]
    [IgnoreApiExceptVersionTo(ApiVersions.V3)]
    [IgnoreApiExceptVersionTo(ApiVersions.V2)]
    [IgnoreApiExceptVersionTo(ApiVersions.V1)]
    [Obsolete("Используй GetProfileMetaFileContent")]
    [HttpGet("get-profile-meta-file-content")]
    public IActionResult GetSettings(string key, int profileId = 0, FormatEnum outputFormat = FormatEnum.Json)
    {
        // A profileId of 0 is the parameter default, meaning none was supplied, so the current
        // user's own profile is used.
        if (profileId == 0)
        {
            profileId = _currentUserRepository.Get().ProfileId;
        }

        var getProfileResult = _userProfileRepository.GetById(profileId);

        if (getProfileResult.IsFailure)
        {
            return NotFound(getProfileResult.Error);
        }

        var metaFile = getProfileResult.Value.GetMetaFileByKey(key);

        if (metaFile is null)
        {
            return NotFound($"Файл метаданных с ключом \"{key}\" для профиля пользователя с идентификатором \"{profileId}\" не существует");
        }

        // suppressErrors keeps its default of false here, so an exception from the converter
        // propagates out of the action instead of becoming a failed result.
        var result = ConvertProfileMetaFileContent(metaFile, outputFormat).Value;
        return Ok(result);
    }

    /// <summary>
    /// Throws on a null metaFile. The converter is created outside the try, so errors from creating
    /// it are never suppressed. Exceptions from Convert become a failed Result carrying only the
    /// message when suppressErrors is true; otherwise they are rethrown with the original stack
    /// trace.
    /// </summary>
    protected static Result<string> ConvertProfileMetaFileContent(UserProfileMetaFile metaFile, FormatEnum outputFormat, bool suppressErrors = false)
    {
        ArgumentNullException.ThrowIfNull(metaFile, nameof(metaFile));
        IFormatConverter converter = new ConverterFactory().CreateConverter(metaFile.FileExtension, outputFormat);

        try
        {
            return converter.Convert(metaFile.Content);
        }
        catch (Exception e)
        {
            if (suppressErrors)
            {
                return Result.Failure<string>(e.Message);
            }

            throw;
        }
    }
}
