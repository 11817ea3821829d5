/*
 * Serves a read and a write endpoint for the server's own appsettings JSON file, with one
 * controller answering API versions 1.0 to 5.0. Each endpoint first checks the current session's
 * client id against a fixed value. The GET then checks that the file exists and deserializes it
 * into AppSettingsDto, mapping each failure to 403, 404 or 409. The PUT overwrites the whole file
 * with the posted SetAppSettingsDto. A static semaphore lets only one write run at a time, and
 * reads do not take it.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Controllers.AppSettings.DTO;
using Welletec.Plm.AppServer.WebApi.Controllers;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Text.Json;

namespace Welletec.Plm.AppServer.Controllers.AppSettings;

[Tags("AppSettings")]
[Route("api/v{version:apiVersion}/AppSettings")]
[ApiVersion("1.0"), ApiVersion("2.0"), ApiVersion("3.0"), ApiVersion("4.0"), ApiVersion("5.0")]
public sealed class AppSettingsControllerV1 : ApiController
{
    private static readonly string _correctClientUniqueId = "CLIENT_UNIQUE_ID_PLACEHOLDER";
    /// <summary>
    /// Static, so all per-request controller instances share it; a count of 1 admits one writer at
    /// a time in this process.
    /// </summary>
    private static readonly SemaphoreSlim _semaphore = new(1, 1);
    /// <summary>
    /// Shared by read and write. Skip lets the read accept comments in the file, but they are not
    /// written back. Keys match case-sensitively, so a key such as "httpsOptions" is ignored and
    /// its section reads as null.
    /// </summary>
    private static readonly JsonSerializerOptions _serializerOptions = new() { WriteIndented = true, ReadCommentHandling = JsonCommentHandling.Skip };

    private readonly string _appSettingsFileName;

    /// <summary>
    /// Resolved against the current working directory on each access, not against the application
    /// base directory.
    /// </summary>
    private string AppSettingsFilePath => Path.Combine(Directory.GetCurrentDirectory(), _appSettingsFileName);

    public AppSettingsControllerV1(IConfiguration configuration)
    {
        // Only an exact, case-sensitive "Development" picks the development file; any other value,
        // or none, selects appsettings.json.
        var environment = configuration["ASPNETCORE_ENVIRONMENT"];
        var fileName = environment == "Development"
            ? "appsettings.Development.json"
            : "appsettings.json";
        _appSettingsFileName = fileName;
    }

    [ApiExplorerSettings(IgnoreApi = true), HttpGet("get-appsettings")]
    public ActionResult<AppSettingsDto> GetAppsettings()
    {
        // Authorization runs before the existence test, so the 404 message, which holds the full
        // file path, reaches only an authorized client.
        var clientAuthorizationResult = ClientAuthorized();
        if (clientAuthorizationResult.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, clientAuthorizationResult.Error);
        }

        var appSettingFileResult = AppSettingsFileExists();
        if (appSettingFileResult.IsFailure)
        {
            return NotFound(appSettingFileResult.Error);
        }

        var appSettingsResult = ReadAppSettingsFile();
        if (appSettingsResult.IsFailure)
        {
            // Only a JsonException becomes 409; I/O errors from opening the file propagate as
            // exceptions.
            return StatusCode((int)HttpStatusCode.Conflict, appSettingsResult.Error);
        }
        return Ok(appSettingsResult.Value);
    }

    [ApiExplorerSettings(IgnoreApi = true), HttpPut("set-appsettings")]
    public async Task<ActionResult> SetAppSettings([FromBody] SetAppSettingsDto item)
    {
        var clientAuthorizationResult = ClientAuthorized();
        if (clientAuthorizationResult.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, clientAuthorizationResult.Error);
        }

        // No existence check: FileMode.Create makes the file if it is absent, so a PUT can create
        // the file that GET reports missing.
        await WriteAppSettingsFile(item);
        return Ok();
    }

    private Result AppSettingsFileExists()
    {
        return System.IO.File.Exists(AppSettingsFilePath)
            ? Result.Success()
            : Result.Failure($"Файл настроек \"{AppSettingsFilePath}\" не существует");
    }

    private Result<AppSettingsDto> ReadAppSettingsFile()
    {
        // Repeats the caller's checks but throws instead of returning a Result.
        var clientAuthorizationResult = ClientAuthorized();
        if (clientAuthorizationResult.IsFailure)
        {
            throw new InvalidOperationException(clientAuthorizationResult.Error);
        }

        var appSettingFileResult = AppSettingsFileExists();
        if (appSettingFileResult.IsFailure)
        {
            throw new InvalidOperationException(appSettingFileResult.Error);
        }

        // FileShare.ReadWrite lets this open succeed while a writer holds the file with
        // FileShare.Read.
        using var appSettingsFile = System.IO.File.Open(AppSettingsFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        try
        {
            // A file holding only the literal null yields a null model, which is still returned as
            // success.
            var appSettingsModel = JsonSerializer.Deserialize<AppSettingsDto>(appSettingsFile, _serializerOptions);
            return Result.Success(appSettingsModel);
        }
        catch (JsonException)
        {
            return Result.Failure<AppSettingsDto>($"Содержимое файла конфигурационных настроек {_appSettingsFileName} не соответствует формату JSON");
        }
    }

    private async Task WriteAppSettingsFile(SetAppSettingsDto item)
    {
        var clientAuthorizationResult = ClientAuthorized();
        if (clientAuthorizationResult.IsFailure)
        {
            throw new InvalidOperationException(clientAuthorizationResult.Error);
        }

        await _semaphore.WaitAsync();
        try
        {
            // Create truncates first, so the file ends up with only SetAppSettingsDto's sections,
            // and any other top-level key is dropped.
            using var jsonFile = System.IO.File.Open(AppSettingsFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            JsonSerializer.Serialize(jsonFile, item, _serializerOptions);
        }
        finally
        {
            // In finally, so a failed serialization does not leave the semaphore held and block
            // later writes.
            _semaphore.Release();
        }
    }

    /// <summary>
    /// Reads the ambient ServiceOperationContext.Current session and compares its ClientId with
    /// _correctClientUniqueId using ==.
    /// </summary>
    private static Result ClientAuthorized()
    {
        var session = global::Welletec.Plm.AppServer.Service.ServiceOperationContext.Current.Session;
        var clientSessionGuid = session.ClientId;
        return clientSessionGuid == _correctClientUniqueId
            ? Result.Success()
            : Result.Failure("Доступ запрещён, так как текущий пользователь не прошёл авторизацию");
    }
}
