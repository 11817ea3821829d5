/*
 * Serves file downloads in two steps, each tracked by a Guid download session. A POST resolves the
 * file, either from the file manager (through the working copy or storage) or from the secondary
 * view system. It then opens a session through IDownloadsService, records the id in the current
 * operation session's Downloads set and returns 201 pointing at the matching GET. The GET accepts
 * only ids held in that set: it activates the session, streams the content and suspends the
 * session if building the result throws. A POST to the id closes the session and removes the id
 * from the set.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Asp.Versioning;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Files;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.Files;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Welletec.Plm.Common.Protect;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using AppServer.Contracts.DTO.Files;

namespace Welletec.Plm.AppServer.Controllers.Downloads;

[Tags("Downloads")]
[Route("api/downloads")]
[ApiVersion("1.0")]
public class DownloadsControllerV1 : ApiController
{
    /// <summary>
    /// Protected so DownloadsControllerV2, which derives from this class, can use the same file
    /// manager, object info and secondary view services.
    /// </summary>
    protected readonly DbSessionProvider _dbContextProvider;
    protected readonly IFileManager _fileManager;
    protected readonly ISecondaryViewSystem _secondaryViews;
    protected readonly ISecondaryViewFileProvider _secondaryViewFiles;
    protected readonly IObjectInfoContract _objectInfoSystem;

    /// <summary>
    /// Expression-bodied, so GetAuthDbSession is called on every access rather than once.
    /// </summary>
    private Welletec.Plm.DbAccess.DbSession DbContext => _dbContextProvider.GetAuthDbSession();

    /// <summary>
    /// Owns the download sessions keyed by Guid: CreateSession, Activate, Suspend, GetProperties
    /// and CloseSession are all addressed by the id it hands out.
    /// </summary>
    protected IDownloadsService Downloads { get; }

    public DownloadsControllerV1(
        DbSessionProvider dbContextProvider,
        IDownloadsService downloads, 
        IFileManager fileManager, 
        ISecondaryViewSystem secondaryViews, 
        ISecondaryViewFileProvider secondaryViewFiles,
        IObjectInfoContract objectInfoSystem)
    {
        _dbContextProvider = dbContextProvider;
        Downloads = downloads;
        _fileManager = fileManager;
        _secondaryViews = secondaryViews;
        _secondaryViewFiles = secondaryViewFiles;
        _objectInfoSystem = objectInfoSystem;
    }

    /// <summary>
    /// Resolves the file under the caller's lock id: a working-copy entry wins over the stored
    /// properties, but a new working entry, preloaded or not, is rejected with
    /// NotImplementedException.
    /// </summary>
    [HttpPost("file")]
    public IActionResult CreateDownload([FromBody] SimpleDownloadFileRequest request)
    {
        var session = ServiceOperationContext.Current.Session;
        var lockId = session.LockId;
        PdmFile file;
        // A null result means there is no working-copy entry under this lock, so the stored
        // properties are read instead.
        var workFile = _fileManager.GetStatus(lockId, request.DocumentId, request.Path);
        if (workFile != null)
        {
            if (workFile.Status.IsNew)
            {
                if (workFile.Status.IsPreloaded)
                {
                    // Выгрузка предварительно загруженного файла (есть в рабочей папке, храним тут)
                    throw new NotImplementedException("Выгрузка предварительно загруженного файла");
                }

                throw new NotImplementedException("Выгрузка несохраненного файла");
            }

            // For an existing working entry, the download is built from its Base file.
            file = workFile.Base;
        }
        else
        {
            file = _fileManager.GetProperties(lockId, request.DocumentId, request.Path);
        }

        var response = new DownloadFileResponse
        {
            DownloadId = Downloads.CreateSession(file),
            File = file
        };
        // Registering the id in the operation session is what lets GetObject and CompleteDownload
        // accept it later; without it the GET throws.
        session.Downloads.Add(response.DownloadId.Value);

        // The Location header points at GetObject, the plain file content GET.
        return CreatedAtAction(
            nameof(GetObject),
            new { sessionId = response.DownloadId },
            response);
    }

    /// <summary>
    /// Подготовить файл к извлечению на основе рабочей папки
    /// </summary>
    [HttpPost("work")]
    public IActionResult CreateDownload([FromBody] DownloadProjectFileRequest request, CancellationToken cancellation)
    {
        // When PrepareForExtraction returns false, no session is created and the response is 200
        // carrying only the file data, with no DownloadId; when it returns true, a session is
        // opened and registered.
        var prepared = _fileManager.PrepareForExtraction(request.DocumentId, request.Path, request.Properties, request.Options, out var file, request.VersionId);
        if (prepared)
        {
            var downloadId = Downloads.CreateSession(file);
            ServiceOperationContext.Current.Session.Downloads.Add(downloadId);

            return CreatedAtAction(
                nameof(GetObject),
                new
                {
                    sessionId = downloadId
                },
                new DownloadProjectFileResponse
                {
                    File = file,
                    DownloadId = downloadId,
                });
        }
        else
        {
            return Ok(new DownloadProjectFileResponse
            {
                File = file
            });
        }
    }

    /// <summary>
    /// Подготовить файл к извлечению на основе хранилища
    /// </summary>
    [HttpPost("view")]
    public IActionResult CreateDownload([FromBody] DownloadFileRequest request, CancellationToken cancellation)
    {
        // Same flow as the work route, but the response type is DownloadFileResponse.
        var prepared = _fileManager.PrepareForExtraction(request.DocumentId, request.Path, request.Properties, request.Options, out var file, request.VersionId);
        if (prepared)
        {
            var downloadId = Downloads.CreateSession(file);
            ServiceOperationContext.Current.Session.Downloads.Add(downloadId);

            return CreatedAtAction(
                nameof(GetObject),
                new {
                    sessionId = downloadId
                },
                new DownloadFileResponse
                {
                    File = file,
                    DownloadId = downloadId,
                });
        }
        else
        {
            return Ok(new DownloadFileResponse
            {
                File = file
            });
        }
    }

    /// <summary>
    /// Looks up a secondary view by revision. A missing revision gives 404 with an empty File.
    /// </summary>
    [HttpPost("secondaryview")]
    public IActionResult CreateDownload(
        [FromBody] DownloadSecondaryViewFileRequest request,
        CancellationToken cancellation)
    {
        var response = new DownloadSecondaryViewFileResponse() { File = _secondaryViews.GetRevision(request.RevisionId) };

        if (response.File == null)
        {
            return NotFound(response);
        }

        // Both Properties objects must be present for the comparison. If the client sends the same
        // ModifiedUtc as the stored one, it gets 200 with no DownloadId and no session is opened;
        // any other case opens a session.
        if (response.File.Properties != null && request.Properties != null &&
            response.File.Properties.ModifiedUtc == request.Properties.ModifiedUtc)
        {
            // not modified
            return Ok(response);
        }

        response.DownloadId = Downloads.CreateSession(response.File);
        var session = ServiceOperationContext.Current.Session;
        session.Downloads.Add(response.DownloadId.Value);

        return CreatedAtAction(
            nameof(Download),
            new { sessionId = response.DownloadId },
            response);
    }

    [HttpPost("secondaryview/bo")]
    public IActionResult CreateDownload(
        [FromBody] DownloadBoSecondaryViewFileRequest request,
        CancellationToken cancellation)
    {
        // RevisionId 0 or below selects the lookup by VersionId and Code. For example, RevisionId
        // = 0, VersionId = 12 and Code = "X" calls the two-argument overload, while RevisionId = 5
        // calls the revision overload.
        PdmSecondaryViewFile GetFile(DownloadBoSecondaryViewFileRequest d) =>
            d.RevisionId <= 0
            ? _secondaryViews.GetBoPresentation(d.VersionId, d.Code)
            : _secondaryViews.GetBoPresentation(d.RevisionId);

        // Unlike the other secondary view routes, there is no modified-time check here, so a found
        // file always gets a new session.
        var response = new DownloadSecondaryViewFileResponse() { File = GetFile(request) };

        if (response.File == null)
        {
            return NotFound(response);
        }

        response.DownloadId = Downloads.CreateSession(response.File);
        var session = ServiceOperationContext.Current.Session;
        session.Downloads.Add(response.DownloadId.Value);

        return CreatedAtAction(
            nameof(DownloadBo),
            new { sessionId = response.DownloadId },
            response);
    }

    [HttpPost("linksecondaryview")]
    public IActionResult CreateDownload(
        [FromBody] DownloadLinkSecondaryViewFileRequest request,
        CancellationToken cancellation)
    {
        // LinkId == 0 falls back to GetLinkSecondaryViewById with RevisionId; any other LinkId
        // looks the link up directly.
        var response = new DownloadSecondaryViewFileResponse() { 
            File = request.LinkId == 0
            ? _secondaryViews.GetLinkSecondaryViewById(request.RevisionId) 
            : _secondaryViews.GetLinkSecondaryView(request.LinkId) 
        };

        if (response.File == null)
        {
            return NotFound(response);
        }

        // Only request.Properties is null-checked here; the stored file's Properties is assumed
        // present.
        if (request.Properties != null &&
            response.File!.Properties.ModifiedUtc == request.Properties.ModifiedUtc)
        {
            // not modified
            return Ok(response);
        }

        response.DownloadId = Downloads.CreateSession(response.File);
        var session = ServiceOperationContext.Current.Session;
        session.Downloads.Add(response.DownloadId.Value);

        return CreatedAtAction(
            nameof(DownloadLink),
            new { sessionId = response.DownloadId },
            response);
    }

    /// <summary>
    /// Serves content for sessions created by the file, work and view POSTs.
    /// </summary>
    [HttpGet("{sessionId}")]
    public IActionResult GetObject(Guid sessionId, CancellationToken cancellation)
    {
        var session = ServiceOperationContext.Current.Session;
        if (!session.Downloads.Contains(sessionId))
        {
            // A plain Exception is thrown both for an unknown id and for an id registered in a
            // different operation session.
            throw new Exception($"Загрузка с идентификатором {sessionId} не существует");
        }

        // Activation comes before reading properties; the catch below undoes it through Suspend if
        // anything before the result is built throws.
        Downloads.Activate(sessionId);

        try
        {
            var file = Downloads.GetProperties(sessionId);
            var stream = _fileManager.Get(file);
            // The download name is taken from the stored path's Filename, with a generic binary
            // content type.
            return File(stream, "application/octet-stream", file.Path.Filename);
        }
        catch
        {
            Downloads.Suspend(sessionId);
            throw;
        }
    }

    [HttpGet("secondaryview/{sessionId}")]
    public async Task<IActionResult> Download(Guid sessionId, CancellationToken cancellation)
    {
        var session = ServiceOperationContext.Current.Session;
        if (!session.Downloads.Contains(sessionId))
        {
            throw new Exception($"Загрузка с идентификатором {sessionId} не существует");
        }

        Downloads.Activate(sessionId);

        try
        {
            // The cast assumes the session was created from a PdmSecondaryViewFile by the
            // secondaryview POST; a session of another file type throws here and is suspended.
            var file = (PdmSecondaryViewFile)Downloads.GetProperties(sessionId);
            Stream stream = await _secondaryViewFiles.GetContent(file, cancellation);

            // Last-Modified comes from Properties.ModifiedAt, or the current local time when
            // Properties is null. The final null leaves the entity tag unset.
            return File(stream, "application/octet-stream", file.Path.Filename, file.Properties?.ModifiedAt ?? DateTime.Now, null);
        }
        catch
        {
            Downloads.Suspend(sessionId);
            throw;
        }
    }

    [HttpGet("linksecondaryview/{sessionId}")]
    public async Task<IActionResult> DownloadLink(Guid sessionId, CancellationToken cancellation)
    {
        var session = ServiceOperationContext.Current.Session;
        if (!session.Downloads.Contains(sessionId))
        {
            throw new Exception($"Загрузка с идентификатором {sessionId} не существует");
        }

        Downloads.Activate(sessionId);

        try
        {
            var property = (PdmSecondaryViewFile)Downloads.GetProperties(sessionId);
            Stream stream = await _secondaryViewFiles.GetLinkContent(property, cancellation);

            // Unlike Download, this assumes Properties is non-null and uses its ModifiedAt without
            // a fallback.
            return File(stream, "application/octet-stream", property.Path.Filename, property.Properties!.ModifiedAt, null);
        }
        catch
        {
            Downloads.Suspend(sessionId);
            throw;
        }
    }

    [HttpGet("secondaryview/bo/{sessionId}")]
    public async Task<IActionResult> DownloadBo(Guid sessionId, CancellationToken cancellation)
    {
        var session = ServiceOperationContext.Current.Session;
        if (!session.Downloads.Contains(sessionId))
        {
            throw new Exception($"Загрузка с идентификатором {sessionId} не существует");
        }

        Downloads.Activate(sessionId);

        try
        {
            var file = (PdmSecondaryViewFile)Downloads.GetProperties(sessionId);
            Stream stream = await _secondaryViewFiles.GetBoContent(file, cancellation);

            // Last-Modified is always the current local time for business object presentations.
            return File(stream, "application/octet-stream", file.Path.Filename, DateTime.Now, null);
        }
        catch
        {
            Downloads.Suspend(sessionId);
            throw;
        }
    }

    /// <summary>
    /// The session is closed before the id is dropped, so if CloseSession throws, the id stays in
    /// the Downloads set.
    /// </summary>
    [HttpPost("work/{sessionId}")]
    public async Task<IActionResult> CompleteDownload(Guid sessionId, [FromBody] PdmProjectFile file, [FromQuery] int? versionId, CancellationToken cancellation)
    {
        await Downloads.CloseSession(sessionId, cancellation);

        var session = ServiceOperationContext.Current.Session;
        session.Downloads.Remove(sessionId);

        return Ok();
    }

    [HttpPost("view/{sessionId}")]
    public async Task<IActionResult> CompleteDownload(Guid sessionId, [FromBody] PdmFile file, [FromQuery] int? versionId, CancellationToken cancellation)
    {
        // The request body is replaced by the properties stored with the session, which must be a
        // PdmFile or the cast throws.
        file = (PdmFile)Downloads.GetProperties(sessionId);
        await Downloads.CloseSession(sessionId, cancellation);

        var session = ServiceOperationContext.Current.Session;
        session.Downloads.Remove(sessionId);

        return Ok();
    }

    /// <summary>
    /// A single completion action serves all three secondary view routes, since closing depends
    /// only on the session id.
    /// </summary>
    [HttpPost("linksecondaryview/{sessionId}")]
    [HttpPost("secondaryview/bo/{sessionId}")]
    [HttpPost("secondaryview/{sessionId}")]
    public async Task<IActionResult> CompleteDownload(Guid sessionId, [FromBody] PdmSecondaryViewFile file, CancellationToken cancellation)
    {
        await Downloads.CloseSession(sessionId, cancellation);

        var session = ServiceOperationContext.Current.Session;
        session.Downloads.Remove(sessionId);

        return Ok();
    }
}
