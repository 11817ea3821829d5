/*
 * Sits between the web API controllers and the global script service client and returns the
 * client's status code together with its envelope as a tuple. Most methods forward a call
 * unchanged: those suffixed _V4 go to the client's _V1 calls and those suffixed _V5 go to its _V2
 * calls. Replacing and deleting a script also touch local server reports. Both first fetch the
 * script to learn its folder guid; replace then repoints reports from that guid to the new one,
 * and delete is refused if any report still uses it. Interactive-script calls first resolve the
 * current database name and user login from the main system connection, answer 403 if either is
 * missing, and otherwise pass both on as callback data.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Enums;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using Report = Welletec.Plm.AppServer.WebApi.Entities.Report;

/// <summary>
/// Keeps no mutable state of its own: the four dependencies are set once in the constructor and are
/// shared by every call.
/// </summary>
public sealed class GSSFacade
{
    private readonly GSSClient                            _gssClient;
    private readonly IGlobalScriptServiceConnectionConfiguration _gssConnectionConfiguration;
    /// <summary>
    /// Used only by the replace and delete paths, to find server reports by script folder guid and
    /// to save repointed reports.
    /// </summary>
    private readonly ReportRepository                     _reportRepository;
    /// <summary>
    /// Supplies the current user and current database that the interactive-script methods forward
    /// as the caller's identity.
    /// </summary>
    private readonly IMainSystemConnectionContract        _mainSystemConnection;

    public GSSFacade(
        GSSClient                            gssClient,
        IGlobalScriptServiceConnectionConfiguration gssConnectionConfiguration,
        ReportRepository                     reportRepository,
        IMainSystemConnectionContract        mainSystemConnection)
    {
        // A null dependency throws here, so no later method has to check its fields for null.
        _gssClient                 = gssClient                 ?? throw new ArgumentNullException(nameof(gssClient));
        _gssConnectionConfiguration = gssConnectionConfiguration ?? throw new ArgumentNullException(nameof(gssConnectionConfiguration));
        _reportRepository          = reportRepository          ?? throw new ArgumentNullException(nameof(reportRepository));
        _mainSystemConnection      = mainSystemConnection      ?? throw new ArgumentNullException(nameof(mainSystemConnection));
    }

    public async Task<(int, Envelope<IReadOnlyList<ScriptEncodingFullDto>>)> GetScriptEncodingsAsync()
    {
        // Like most members below, this is a straight pass-through: status code and envelope come
        // back exactly as the client produced them.
        return await _gssClient.GetScriptEncodingsAsync_V1();
    }

    public async Task<(int, Envelope<int>)> RegisterScriptTypeAsync_V4(RegisterScriptTypeDto dto)
    {
        // The _V4 entry point maps to the client's _V1 call, and the _V5 entry point below maps to
        // _V2; the DTO types differ per version.
        return await _gssClient.RegisterScriptTypeAsync_V1(dto);
    }

    public async Task<(int, Envelope<int>)> RegisterScriptTypeAsync_V5(RegisterScriptTypeDto_V5 dto)
    {
        return await _gssClient.RegisterScriptTypeAsync_V2(dto);
    }

    public async Task<(int, Envelope)> UpdateScriptTypeAsync_V4(int id, UpdateScriptTypeDto dto)
    {
        return await _gssClient.UpdateScriptTypeAsync_V1(id, dto);
    }

    public async Task<(int, Envelope)> UpdateScriptTypeAsync_V5(int id, UpdateScriptTypeDto_V5 dto)
    {
        return await _gssClient.UpdateScriptTypeAsync_V2(id, dto);
    }

    public async Task<(int, Envelope)> DeleteScriptTypeAsync(int id)
    {
        return await _gssClient.DeleteScriptTypeAsync_V1(id);
    }

    public async Task<(int, Envelope<IReadOnlyList<ScriptTypeDto>>)> GetScriptTypesAsync_V4()
    {
        return await _gssClient.GetScriptTypesAsync_V1();
    }

    public async Task<(int, Envelope<IReadOnlyList<ScriptTypeDto_V5>>)> GetScriptTypesAsync_V5(ScriptWorkAreas? workArea = null)
    {
        // A null workArea is handed on as null; any filtering by work area is left to the client.
        return await _gssClient.GetScriptTypesAsync_V2(workArea);
    }

    public async Task<(int, Envelope<ScriptTypeDto>)> GetScriptTypeByIdAsync_V4(int id)
    {
        return await _gssClient.GetScriptTypeByIdAsync_V1(id);
    }

    public async Task<(int, Envelope<ScriptTypeDto_V5>)> GetScriptTypeByIdAsync_V5(int id)
    {
        return await _gssClient.GetScriptTypeByIdAsync_V2(id);
    }

    public async Task<(int, Envelope<int>)> RegisterScriptAsync_V4(RegisterScriptDto dto)
    {
        return await _gssClient.RegisterScriptAsync_V1(dto);
    }

    public async Task<(int, Envelope<int>)> RegisterScriptAsync_V5(RegisterScriptDto_V5 dto)
    {
        return await _gssClient.RegisterScriptAsync_V2(dto);
    }

    public async Task<(int, Envelope<Guid>)> ReplaceScriptAsync_V4(int id, ReplaceScriptDto dto)
    {
        // Looks the script up through the _V1 client call. On error it yields Guid.Empty, the
        // lookup status and the error converted to a plain envelope; on success it yields the
        // folder guid and a null error envelope, which the internal routine treats as success.
        async Task<(Guid FolderGuid, int StatusCode, Envelope ErrorEnvelope)> CheckScriptExists(int scriptId)
        {
            (int statusCode, Envelope<ScriptDto> scriptEnvelope) = await _gssClient.GetScriptByIdAsync_V1(id);
            if (scriptEnvelope.HasError)
            {
                return (Guid.Empty, statusCode, scriptEnvelope.ConvertToErrorEnvelope());
            }

            // The null-forgiving operator depends on Result being set whenever HasError is false.
            Guid folderGuid = scriptEnvelope.Result!.FolderGuid;
            return (folderGuid, statusCode, null);
        }

        // Passing the lookup and the replace call as delegates lets one internal routine serve
        // both API versions with the same report handling.
        return await ReplaceScriptAsyncInternal(
            id,
            checkScriptExists: CheckScriptExists,
            replaceScript: async () => await _gssClient.ReplaceScriptAsync_V1(id, dto));
    }
    
    public async Task<(int, Envelope<Guid>)> ReplaceScriptAsync_V5(int id, ReplaceScriptDto_V5 dto)
    {
        async Task<(Guid FolderGuid, int StatusCode, Envelope ErrorEnvelope)> CheckScriptExists(int scriptId)
        {
            (int statusCode, Envelope<ScriptDto_V5> scriptEnvelope) = await _gssClient.GetScriptByIdAsync_V2(id);
            if (scriptEnvelope.HasError)
            {
                return (Guid.Empty, statusCode, scriptEnvelope.ConvertToErrorEnvelope());
            }

            Guid folderGuid = scriptEnvelope.Result!.FolderGuid;
            return (folderGuid, statusCode, null);
        }

        return await ReplaceScriptAsyncInternal(
            id,
            checkScriptExists: CheckScriptExists,
            replaceScript: async () => await _gssClient.ReplaceScriptAsync_V2(id, dto));
    }

    /// <summary>
    /// Runs three steps in order: lookup, replace, report repointing. The folder guid must be read
    /// before the replace call, because the reports are found by the guid the script had
    /// beforehand.
    /// </summary>
    private async Task<(int, Envelope<Guid>)> ReplaceScriptAsyncInternal(
        int id,
        Func<int, Task<(Guid FolderGuid, int StatusCode, Envelope ErrorEnvelope)>> checkScriptExists,
        Func<Task<(int, Envelope<Guid>)>>                                       replaceScript)
    {
        (Guid scriptFolderGuid, int statusCode, Envelope errorEnvelope) = await checkScriptExists(id);
        // The property pattern is false for a null envelope, so the null error returned on a
        // successful lookup lets execution continue.
        if (errorEnvelope is { HasError: true })
        {
            // A failed lookup stops here with its own status code; the replace call is never sent
            // and no report is touched.
            return (statusCode, errorEnvelope.ConvertToErrorEnvelope<Guid>());
        }

        (statusCode, Envelope<Guid> scriptTypeGuidEnvelope) = await replaceScript();
        if (scriptTypeGuidEnvelope.HasError)
        {
            // If the service rejects the replacement, its status and envelope are returned as they
            // are and no report is changed.
            return (statusCode, scriptTypeGuidEnvelope);
        }

        // Необходимо заменить ссылки в отчетах, так как они ссылаются на папку скрипта, а не на сам скрипт
        foreach (Report report in _reportRepository.GetServerReportsByScriptGuid(scriptFolderGuid))
        {
            // Example: the lookup gave folder guid A and the replace returned B, so every server
            // report pointing at A is set to B and saved one at a time.
            report.SetScriptGuid(scriptTypeGuidEnvelope.Result);
            _reportRepository.Save(report);
        }

        // The status code returned is the one from the replace call, not from the lookup.
        return (statusCode, scriptTypeGuidEnvelope);
    }

    public async Task<(int, Envelope)> UpdateScriptAsync_V4(int id, UpdateScriptDto dto)
    {
        return await _gssClient.UpdateScriptAsync_V1(id, dto);
    }
    
    public async Task<(int, Envelope)> UpdateScriptAsync_V5(int id, UpdateScriptDto_V5 dto)
    {
        return await _gssClient.UpdateScriptAsync_V2(id, dto);
    }

    public async Task<(int, Envelope)> UpdateMainFilePathAsync(int id, UpdateScriptMainFilePathDto dto)
    {
        return await _gssClient.UpdateMainFilePathAsync_V1(id, dto);
    }

    public async Task<(int, Envelope)> DeleteScriptAsync_V4(int id)
    {
        async Task<(Guid FolderGuid, int StatusCode, Envelope ErrorEnvelope)> CheckScriptExists(int scriptId)
        {
            (int statusCode, Envelope<ScriptDto> scriptEnvelope) = await _gssClient.GetScriptByIdAsync_V1(id);
            if (scriptEnvelope.HasError)
            {
                return (Guid.Empty, statusCode, scriptEnvelope.ConvertToErrorEnvelope());
            }

            Guid folderGuid = scriptEnvelope.Result!.FolderGuid;
            return (folderGuid, statusCode, null);
        }

        // The client's delete method is passed as a method group that matches the Func<int,
        // Task<(int, Envelope)>> parameter.
        return await DeleteScriptAsyncInternal(id, CheckScriptExists, _gssClient.DeleteScriptAsync_V1);
    }
    
    public async Task<(int, Envelope)> DeleteScriptAsync_V5(int id)
    {
        async Task<(Guid FolderGuid, int StatusCode, Envelope ErrorEnvelope)> CheckScriptExists(int scriptId)
        {
            (int statusCode, Envelope<ScriptDto_V5> scriptEnvelope) = await _gssClient.GetScriptByIdAsync_V2(id);
            if (scriptEnvelope.HasError)
            {
                return (Guid.Empty, statusCode, scriptEnvelope.ConvertToErrorEnvelope());
            }

            Guid folderGuid = scriptEnvelope.Result!.FolderGuid;
            return (folderGuid, statusCode, null);
        }

        // The _V5 variant differs only in using the _V2 lookup and the _V2 delete call.
        return await DeleteScriptAsyncInternal(id, CheckScriptExists, _gssClient.DeleteScriptAsync_V2);
    }

    /// <summary>
    /// Follows the same lookup-first pattern as replace, but local reports are only checked, never
    /// changed.
    /// </summary>
    private async Task<(int, Envelope)> DeleteScriptAsyncInternal(
        int                                                                        id,
        Func<int, Task<(Guid FolderGuid, int StatusCode, Envelope ErrorEnvelope)>> checkScriptExists,
        Func<int, Task<(int, Envelope)>>                                           deleteScript)
    {
        (Guid scriptFolderGuid, int statusCode, Envelope errorEnvelope) = await checkScriptExists(id);
        if (errorEnvelope is { HasError: true })
        {
            // The lookup's error envelope is already a plain Envelope, so it is returned without
            // conversion.
            return (statusCode, errorEnvelope);
        }

        // Если к удаляемому скрипту есть привязки в серверных отчётах - удаление запрещено

        var scriptFolderReportIds = _reportRepository.GetServerReportsByScriptGuid(scriptFolderGuid).Select(r => r.Id).ToList();
        // Any single referencing report blocks deletion. Example: reports 7 and 12 use the folder,
        // so the message lists "7, 12", 409 is returned, and no delete request reaches the
        // service.
        if (scriptFolderReportIds.Count > 0)
        {
            string errorCode = "script.can.not.be.deleted";
            string errorMessage = $"Пользовательский скрипт с уникальным глобальным идентификатором архива {scriptFolderGuid} удалить нельзя, " +
                                  $"так как его используют серверные отчёты с идентификаторами {string.Join(", ", scriptFolderReportIds)}";
            // The numeric 409 (Conflict) is written as a literal, unlike the StatusCodes constants
            // used by the interactive methods.
            return (409, Envelope<string>.Create(errorCode, errorMessage));
        }

        // The delete request is sent only when no server report refers to the folder guid, and its
        // status code and envelope are returned as they are.
        return await deleteScript(id);
    }

    public async Task<(int, Envelope<IReadOnlyList<ScriptDto>>)> GetScriptsAsync_V4()
    {
        return await _gssClient.GetScriptsAsync_V1();
    }

    public async Task<(int, Envelope<IReadOnlyList<ScriptDto_V5>>)> GetScriptsAsync_V5(ScriptWorkAreas? workArea = null)
    {
        return await _gssClient.GetScriptsAsync_V2(workArea);
    }

    public async Task<(int, Envelope<ScriptDto>)> GetScriptByIdAsync_V4(int id)
    {
        return await _gssClient.GetScriptByIdAsync_V1(id);
    }

    public async Task<(int, Envelope<ScriptDto_V5>)> GetScriptByIdAsync_V5(int id)
    {
        return await _gssClient.GetScriptByIdAsync_V2(id);
    }

    public async Task<(int, Envelope<ScriptDto>)> GetScriptByFolderGuidAsync_V4(Guid folderGuid)
    {
        return await _gssClient.GetScriptByFolderGuidAsync_V1(folderGuid);
    }

    public async Task<(int, Envelope<ScriptDto_V5>)> GetScriptByFolderGuidAsync_V5(Guid folderGuid)
    {
        return await _gssClient.GetScriptByFolderGuidAsync_V2(folderGuid);
    }
    
    public async Task<(int, Envelope<ScriptDto_V5>)> GetByWorkflowDefinitionId(string workflowDefinitionId)
    {
        // Lookup by workflow definition id exists only as a _V2 client call, so it returns the _V5
        // script DTO.
        return await _gssClient.GetByWorkflowDefinitionId_V2(workflowDefinitionId);
    }

    public async Task<(int, Envelope<(Stream, string)>)> DownloadScriptArchiveAsync(int id)
    {
        // The envelope carries a stream paired with a string, both taken unchanged from the
        // client.
        return await _gssClient.DownloadScriptArchiveAsync_V1(id);
    }

    public async Task<(int, Envelope)> RunScriptAsync_V4(int id, RunScriptDto dto)
    {
        return await _gssClient.RunScriptAsync_V1(id, dto);
    }

    public async Task<(int, Envelope)> RunScriptAsync_V5(int id, RunScriptDto dto)
    {
        // Takes the same RunScriptDto as the _V4 variant but sends it through the client's _V2
        // call.
        return await _gssClient.RunScriptAsync_V2(id, dto);
    }

    public async Task<(int, Envelope<Guid>)> RunScriptAsync(int id, RunScriptAsyncDto dto)
    {
        // Overload keyed by RunScriptAsyncDto; its envelope carries a Guid rather than no result.
        return await _gssClient.RunScriptAsync_V1(id, dto);
    }

    public async Task<(int, Envelope<Guid>)> RunScriptInteractiveAsync(int id, RunInteractiveScriptInputDto dto)
    {
        // The database name is resolved before the login, so when both are unavailable the
        // database error is the one reported.
        Envelope<string> databaseNameEnvelope = GetCurrentDatabaseName();
        if (databaseNameEnvelope.HasError)
        {
            // Missing session data is reported as 403 Forbidden with the helper's error converted
            // to the Guid envelope type.
            return (StatusCodes.Status403Forbidden, databaseNameEnvelope.ConvertToErrorEnvelope<Guid>());
        }

        string databaseName = databaseNameEnvelope.Result!;

        Envelope<string> loginEnvelope = GetCurrentUserLogin();
        if (loginEnvelope.HasError)
        {
            return (StatusCodes.Status403Forbidden, loginEnvelope.ConvertToErrorEnvelope<Guid>());
        }

        string login = loginEnvelope.Result!;

        // A request without batch data still gets a batch, built from a default CreateBatchDto.
        CreateBatchDto createBatchData = dto.CreateBatchData ?? new CreateBatchDto();
        // Example: an Id that is null or Guid.Empty is replaced by a fresh Guid.NewGuid(), and an
        // Id that is already set is kept, so the service always receives a non-empty batch id.
        if (!createBatchData.Id.HasValue || createBatchData.Id.Value == Guid.Empty)
        {
            createBatchData.Id = Guid.NewGuid();
        }

        // Only the callback address and run data come from the caller; the database name and login
        // come from the main system connection.
        RunInteractiveScriptDto gssDto = new()
        {
            CreateBatchData = createBatchData,
            CallbackServerAddress = dto.CallbackServerAddress,
            CallbackDatabaseName = databaseName,
            UserLogin = login,
            RunScriptData = dto.RunScriptData
        };

        return await _gssClient.RunScriptInteractiveAsync_V2(id, gssDto);
    }

    public async Task<(int, Envelope<IReadOnlyList<InteractiveScriptRequestDto>>)> GetInteractionRequestsAsync(
        Guid   batchGuid,
        string callbackServerAddress)
    {
        // Uses the same identity checks and 403 responses as the interactive run, converted to
        // this method's result type.
        Envelope<string> databaseNameEnvelope = GetCurrentDatabaseName();
        if (databaseNameEnvelope.HasError)
        {
            return (StatusCodes.Status403Forbidden, databaseNameEnvelope.ConvertToErrorEnvelope<IReadOnlyList<InteractiveScriptRequestDto>>());
        }

        string databaseName = databaseNameEnvelope.Result!;

        Envelope<string> loginEnvelope = GetCurrentUserLogin();
        if (loginEnvelope.HasError)
        {
            return (StatusCodes.Status403Forbidden, loginEnvelope.ConvertToErrorEnvelope<IReadOnlyList<InteractiveScriptRequestDto>>());
        }

        string login = loginEnvelope.Result!;

        // The batch guid is sent together with the session's login and database so the service can
        // match the requests to this caller.
        return await _gssClient.GetBatchInteractionRequestsAsync_V2(
            batchGuid,
            userLogin: login,
            callbackDatabaseName: databaseName,
            callbackServerAddress);
    }

    public async Task<(int, Envelope<IReadOnlyList<ActiveInteractiveScriptRunDto>>)>
        GetActiveInteractionsAsync(string callbackServerAddress)
    {
        Envelope<string> databaseNameEnvelope = GetCurrentDatabaseName();
        if (databaseNameEnvelope.HasError)
        {
            return (StatusCodes.Status403Forbidden,
                databaseNameEnvelope.ConvertToErrorEnvelope<IReadOnlyList<ActiveInteractiveScriptRunDto>>());
        }

        string databaseName = databaseNameEnvelope.Result!;

        Envelope<string> loginEnvelope = GetCurrentUserLogin();
        if (loginEnvelope.HasError)
        {
            return (StatusCodes.Status403Forbidden,
                loginEnvelope.ConvertToErrorEnvelope<IReadOnlyList<ActiveInteractiveScriptRunDto>>());
        }

        string login = loginEnvelope.Result!;

        // Arguments are positional, in the order login, database name, callback server address.
        return await _gssClient.GetActiveInteractionsAsync_V2(login, databaseName, callbackServerAddress);
    }

    public async Task<(int, Envelope)> AnswerInteractionAsync(
        Guid                             runId,
        Guid                             interactionId,
        InteractiveScriptAnswerInputDto dto)
    {
        // The answer path needs the same session identity and fails with 403 in the same order:
        // database first, then login.
        Envelope<string> databaseNameEnvelope = GetCurrentDatabaseName();
        if (databaseNameEnvelope.HasError)
        {
            return (StatusCodes.Status403Forbidden, databaseNameEnvelope.ConvertToErrorEnvelope());
        }

        string databaseName = databaseNameEnvelope.Result!;

        Envelope<string> loginEnvelope = GetCurrentUserLogin();
        if (loginEnvelope.HasError)
        {
            return (StatusCodes.Status403Forbidden, loginEnvelope.ConvertToErrorEnvelope());
        }

        string login = loginEnvelope.Result!;

        // Copies the caller's status, value and error message and adds the login and database name
        // from the session.
        InteractiveScriptAnswerDto gssDto = new()
        {
            UserLogin             = login,
            CallbackDatabaseName   = databaseName,
            CallbackServerAddress  = dto.CallbackServerAddress,
            Status                 = dto.Status,
            Value                  = dto.Value,
            ErrorMessage           = dto.ErrorMessage
        };

        // Both the run id and the interaction id go into the client call along with the assembled
        // answer.
        return await _gssClient.AnswerInteractionAsync_V2(runId, interactionId, gssDto);
    }

    public async Task<(int, Envelope)> RunScriptOnTheFlyAsync(RunScriptOnTheFlyDto dto)
    {
        return await _gssClient.RunScriptOnTheFlyAsync_V1(dto);
    }

    public async Task<(int, Envelope<ArchiveFolderDto>)> GetScriptFolderStructureAsync(Guid folderGuid)
    {
        // The archive members below address a script's files by its folder guid plus a path inside
        // the folder, not by script id.
        return await _gssClient.GetScriptFolderStructureAsync_V1(folderGuid);
    }

    public async Task<(int, Envelope<(Stream, string)>)> DownloadScriptFolderFileAsync(Guid folderGuid, string path)
    {
        return await _gssClient.DownloadScriptFolderFileAsync_V1(folderGuid, path);
    }

    public async Task<(int, Envelope<(Stream, string)>)> DownloadScriptFolderDirectoryAsync(
        Guid   folderGuid,
        string path)
    {
        return await _gssClient.DownloadScriptFolderDirectoryAsync_V1(folderGuid, path);
    }

    public async Task<(int, Envelope)> CreateArchiveDirectoryAsync(
        Guid                     folderGuid,
        CreateArchiveDirectoryDto dto)
    {
        return await _gssClient.CreateArchiveDirectoryAsync_V1(folderGuid, dto);
    }

    public async Task<(int, Envelope)> CreateArchiveFileAsync(
        Guid                 folderGuid,
        CreateArchiveFileDto dto)
    {
        return await _gssClient.CreateArchiveFileAsync_V1(folderGuid, dto);
    }

    public async Task<(int, Envelope)> UpdateArchiveDirectoryAsync(
        Guid                     folderGuid,
        string                   path,
        UpdateArchiveDirectoryDto dto)
    {
        return await _gssClient.UpdateArchiveDirectoryAsync_V1(folderGuid, path, dto);
    }

    public async Task<(int, Envelope)> UpdateArchiveFileAsync(
        Guid                 folderGuid,
        string               path,
        UpdateArchiveFileDto dto)
    {
        return await _gssClient.UpdateArchiveFileAsync_V1(folderGuid, path, dto);
    }

    public async Task<(int, Envelope)> DeleteArchiveDirectoryAsync(Guid folderGuid, string path)
    {
        return await _gssClient.DeleteArchiveDirectoryAsync_V1(folderGuid, path);
    }

    public async Task<(int, Envelope)> DeleteArchiveFileAsync(Guid folderGuid, string path)
    {
        return await _gssClient.DeleteArchiveFileAsync_V1(folderGuid, path);
    }

    public async Task<(int, Envelope<BatchStatusDto>)> AbortScriptBatch(Guid batchGuid)
    {
        // Abort returns the batch status reported by the service, the same DTO type as the status
        // query below.
        return await _gssClient.AbortScriptBatch_V1(batchGuid);
    }

    public async Task<(int, Envelope<BatchStatusDto>)> GetScriptBatchStatus(Guid batchGuid)
    {
        return await _gssClient.GetScriptBatchStatus_V1(batchGuid);
    }

    public async Task<(int, Envelope<GSSHealthCheckDto>)> HealthCheck()
    {
        return await _gssClient.HealthCheck_V1();
    } 

    public string GetGlobalScriptServiceUrl()
    {
        // Read from the connection configuration; no request is sent to the service.
        return _gssConnectionConfiguration.GetGlobalScriptServiceUrl();
    }

    public async Task<(int, Envelope<IReadOnlyList<ScriptMainFileDto>>)> GetScriptMainFiles(int id)
    {
        return await _gssClient.GetScriptMainFiles_V1(id);
    }
    
    /// <summary>
    /// Converts CurrentUser to text. A null user, an empty string or whitespace all produce the
    /// "current.user.is.not.available" error envelope instead of a login.
    /// </summary>
    private Envelope<string> GetCurrentUserLogin()
    {
        string login = _mainSystemConnection.CurrentUser?.ToString();
        if (!string.IsNullOrWhiteSpace(login))
        {
            return Envelope<string>.Create(login);
        }

        string errorCode = "current.user.is.not.available";
        string errorMessage = "Текущий пользователь недоступен";
        return Envelope<string>.Create(errorCode, errorMessage);
    }

    /// <summary>
    /// Same rule as the login helper, applied to CurrentBase: a null or blank value gives the
    /// "current.database.is.not.available" error envelope.
    /// </summary>
    private Envelope<string> GetCurrentDatabaseName()
    {
        string databaseName = _mainSystemConnection.CurrentBase?.ToString();
        if (!string.IsNullOrWhiteSpace(databaseName))
        {
            return Envelope<string>.Create(databaseName);
        }

        string errorCode = "current.database.is.not.available";
        string errorMessage = "Текущая база данных недоступна";
        return Envelope<string>.Create(errorCode, errorMessage);
    }
}
