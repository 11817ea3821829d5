/*
 * Extends the V1 layout-files controller, keeping its routes, and adds a content endpoint for API
 * versions 4 and 5. That endpoint loads a stored meta file through the inherited
 * `UserProfileRepository` and checks it with `LayoutFileService`. It then returns the result as
 * raw JSON text, or reports a missing file as 404 and invalid content as 400.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Users;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles;

/// <summary>
/// Контроллер управления файлами компоновок пользовательского интерфейса просмотра.
/// </summary>
[Tags("LayoutFiles")]
[Route("api/v{version:apiVersion}/layout-files")]
[ApiVersion("2.0"), ApiVersion("3.0"), ApiVersion("4.0"), ApiVersion("5.0")]
public class LayoutFilesControllerV2(
    CurrentUserRepository currentUserRepository,
    UserProfileRepository userProfileRepository) : LayoutFilesControllerV1(currentUserRepository, userProfileRepository)
{
    /// <summary>
    /// The service is created per controller instance rather than taken from dependency injection.
    /// </summary>
    private readonly LayoutFileService _layoutFileService = new();

    /// <summary>
    /// Получение содержимого файла компоновки.
    /// </summary>
    [TestCoverage("4.0")]
    [MapToApiVersion("4.0"), MapToApiVersion("5.0")]
    [HttpGet("{id:int}/content")]
    [ProducesResponseType<string>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status400BadRequest)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    public IActionResult GetLayoutFileContent(int id)
    {
        // A failed lookup is treated as a missing file, and its error text is returned as the 404
        // body.
        var getContentResult = _userProfileRepository.GetMetaFileById(id);

        if (getContentResult.IsFailure)
        {
            return NotFound(getContentResult.Error);
        }

        // The second tuple item of the lookup result is the file content that gets validated.
        var validateContentResult = _layoutFileService.GetValidatedLayoutJsonContent(getContentResult.Value.Item2);

        // On success the validated string is written as-is with an application/json content type,
        // not serialized again as a JSON string.
        return validateContentResult.IsFailure
            ? BadRequest(validateContentResult.Error)
            : Content(validateContentResult.Value, "application/json");
    }
}
