/*
 * Exposes HTTP endpoints for secondary views: revision info and files, view locks, annotation
 * files, source-mapping settings, and relayed calls to an external C3D service. Calls on the
 * secondary view contract return either data packets, which are read into DTOs, or PDM file
 * records, whose bytes come from the file provider. A file-processing request passes the opened
 * content stream to the processing service, and the status is read later by file name. Saving an
 * annotation takes the view lock, writes the text to a temp file, stores it, and then releases the
 * lock.
 */
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.C3d;
using Welletec.Plm.AppServer.WebApi.C3d.Config;
using Welletec.Plm.AppServer.WebApi.C3d.Params;
using Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Services;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Tools;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

[Tags("SecondaryView")]
[Route("api/secondary-view")]
[ApiVersion("1.0")]
public class C3DApiSecondaryViewControllerV1 : ApiController
{
    #region Fields

    private readonly ISecondaryViewContract _secondaryViewSystem;
    private readonly IMetaDataContract _metaDataSystem;
    private readonly IDisplayOptionsContract _displayOptionsSystem;
    private readonly IMainSystemConnectionContract _connection;
    /// <summary>
    /// Built once by the factory in the constructor. GetConfig returns it as-is, so every request
    /// sees the same settings instance.
    /// </summary>
    private readonly C3DServiceConfig _c3dServiceSettings;
    private readonly C3dFileProcessingService _c3dFileProcessingService;
    private readonly C3dApi _c3DApi;
    private readonly ISecondaryViewFileProvider _secondaryViewFileProvider;

    #endregion

    #region .ctor

    public C3DApiSecondaryViewControllerV1(
        ISecondaryViewContract secondaryViewSystem,
        IMainSystemConnectionContract connection,
        IMetaDataContract metaDataSystem,
        IDisplayOptionsContract displayOptionsSystem,
        C3DServiceConfigFactory c3DServiceConfigFactory,
        C3dFileProcessingService c3DFileProcessingService,
        C3dApi c3DApi,
        ISecondaryViewFileProvider secondaryViewFileProvider)
    {
        _secondaryViewSystem = secondaryViewSystem;
        _connection = connection;
        _metaDataSystem = metaDataSystem;
        _displayOptionsSystem = displayOptionsSystem;
        _c3dFileProcessingService = c3DFileProcessingService;
        _c3dServiceSettings = c3DServiceConfigFactory.Create();
        _c3DApi = c3DApi;
        _secondaryViewFileProvider = secondaryViewFileProvider;
    }

    #endregion

    #region Methods

    #region GetInfoAboutSecondaryViews

    /// <summary>
    /// Hidden from the API description through IgnoreApi but still routable. The empty-input guard
    /// below means a null or empty query returns an empty list without calling the contract.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    [Obsolete("Используй GetInfoAboutSecondaryViews")]
    [HttpGet]
    [Route("get-info-about-secondary-view")]
    public IEnumerable<RevisionFileInfoDto> GetInfoAboutSecondaryViews(string ids)
    {
        if (string.IsNullOrEmpty(ids))
        {
            return [];
        }

        // Turns a comma-separated query such as "3,7,12" into [3, 7, 12]. An empty or non-numeric
        // entry, as in "3,,7", makes int.Parse throw, and the request fails.
        var idsList = ids.Split(',')
            .Select(m => int.Parse(m))
            .ToArray();

        var sourcePackage = _secondaryViewSystem.GetInfoAboutSecondaryViews(idsList);
        // The packet's Value is cast to a byte array and read through DataPacketReader. DbMapper
        // maps its rows onto the DTO type.
        using var reader = new DataPacketReader((byte[])sourcePackage.Value);
        return DbMapper.MapToEnumerable<RevisionFileInfoDto>(reader);
    }

    #endregion

    #region GetSecondaryViewRevisions

    [ApiExplorerSettings(IgnoreApi = true)]
    [Obsolete("Используй GetSecondaryViewRevisions")]
    [HttpGet]
    [Route("get-revisions")]
    public IEnumerable<SecondaryViewDto> GetSecondaryViewRevisions(int documentId)
    {
        var sourcePackage = _secondaryViewSystem.GetSecondaryViewRevisions(documentId);
        using var reader = new DataPacketReader((byte[])sourcePackage.Value);
        return DbMapper.MapToEnumerable<SecondaryViewDto>(reader);
    }

    #endregion

    #region SetLock

    [ApiExplorerSettings(IgnoreApi = true)]
    [Obsolete("Используй SetViewLock")]
    [HttpPost]
    [Route("set-view-lock")]
    public IActionResult SetLock(
        int documentId,
        bool isLock)
    {
        try
        {
            // The flag goes straight to the contract. SaveAnnotationFile passes true before
            // writing and false afterwards to release. The response body is the literal true.
            _secondaryViewSystem.SetViewLock(documentId, isLock);
            return Ok(true);
        }
        catch (Exception)
        {
            throw;
        }
    }

    #endregion

    #region DeleteRevision

    [ApiExplorerSettings(IgnoreApi = true)]
    [Obsolete("Используй DelSecondaryViewRevision")]
    [HttpDelete]
    [Route("delete-revision")]
    public IActionResult DeleteRevision(
        int documentId,
        int revisionId)
    {
        try
        {
            _secondaryViewSystem.DelSecondaryViewRevision(documentId, revisionId);
            return Ok();
        }
        catch (Exception)
        {
            throw;
        }
    }

    #endregion

    #region GetSecondaryViewRevisionFile

    [HttpGet]
    [Route("file")]
    public async Task<IActionResult> GetSecondaryViewRevisionFile(int revisionId, bool returnFile)
    {
        // A revision id the contract does not know returns 404 before any content is fetched.
        var pdmFile = _secondaryViewSystem.GetRevision(revisionId);
        if (pdmFile == null)
            return NotFound();
        var stream = await _secondaryViewFileProvider.GetContent(pdmFile, CancellationToken.None);
        // With returnFile the stream goes back as a download under the stored file name. Otherwise
        // the content is handed to the processing service and the response is an empty 200.
        if (returnFile)
        {
            return File(stream, "application/octet-stream", pdmFile.Path.Filename);
        }

        // The processing service gets the current base as a string.
        var currentBase = _connection.CurrentBase;
        // The opened stream is passed along with the current base, and this method does not
        // dispose it. Progress is queried later through GetC3dFileStatus.
        _c3dFileProcessingService.StartC3dFileProcessing(currentBase, pdmFile, stream);

        return Ok();
    }

    [HttpGet]
    [Route("open")]
    public async Task<IActionResult> GetSecondaryViewRevisionFile(int revisionId, CancellationToken cancellation)
    {
        // Same lookup as the "file" route. Here the content type is chosen from the file name, and
        // the request's cancellation token reaches the provider.
        var file = _secondaryViewSystem.GetRevision(revisionId);
        if (file == null)
            return NotFound();
        var stream = await _secondaryViewFileProvider.GetContent(file, cancellation);
        return File(stream, GetFileMimeType(file.Path.Filename));
    }

    #endregion

    #region GetC3dFileStatus

    [HttpGet]
    [Route("get-c3d-file-status")]
    public IActionResult GetC3dFileStatus(string fileName)
    {
        var res = _c3dFileProcessingService.GetC3dFileStatus(fileName);
        return Ok(res);
    }

    #endregion

    #region GetSourceMapping

    [HttpGet]
    [Route("source-mapping")]
    public IActionResult GetSourceMapping()
    {
        // Only the first user returned is used to find the profile. An empty result gives 404.
        var users = _metaDataSystem.GetUserInfo().ReadToEnumerable<AuthUserDto>(true).ToArray();
        if (users.Length == 0)
        {
            return NotFound();
        }

        // Searches that profile's meta files for the one keyed for secondary-view source mapping.
        // If none exists, the response is an empty 200, not 404.
        var sourceMappingFile = _displayOptionsSystem.GetProfileMetaFiles(users[0].idProfile)
            .ReadToEnumerable<LayoutFileOutputDto>()
            .FirstOrDefault(x => x.Key == "Client.SecondaryView.SourceMapping");
        if (sourceMappingFile == null)
        {
            return Ok();
        }
        using var iniStream = _displayOptionsSystem.GetProfileMetaFileContent(sourceMappingFile.Id).ConvertToStream();
        // The file content is parsed as INI. Each section is flattened with AsEnumerable, which
        // yields the section key itself with a null value plus prefixed children. For example,
        // "[Options] A=1" gives ("Options", null) and ("Options:A", "1").
        var configuration = new ConfigurationBuilder().AddIniStream(iniStream).Build();
        var outdto = new SourceMappingOutputDto(
            configuration.GetSection("Options").AsEnumerable(),
            configuration.GetSection("Source").AsEnumerable());
        return Ok(outdto);
    }

    #endregion

    #region InitC3d

    [HttpPost]
    [Route("init-c3d")]
    public async Task<IActionResult> InitC3d()
    {
        try
        {
            // An HttpRequestException from the C3D service becomes a plain Exception with a fixed
            // message. Other exceptions propagate unchanged. The three calls below handle errors
            // the same way.
            await _c3DApi.InitC3dService();
            return Ok();
        }
        catch (HttpRequestException)
        {
            throw new Exception($"c3dservice недоступен");
        }
    }

    #endregion

    #region UpdateC3dSession

    [HttpPost]
    [Route("update-c3d-session")]
    public async Task<IActionResult> UpdateC3dSession(C3dSessionInputDto inDto)
    {
        try
        {
            // Forwards the session uuid, the cleaning flag and the model list as they came in the
            // DTO.
            await _c3DApi.AddModelsToWorkspace(inDto.uuid, new AddModelsToWorkspaceParams()
            {
                WithCleaning = inDto.withCleaning,
                Models = inDto.models
            });
            return Ok();
        }
        catch (HttpRequestException)
        {
            throw new Exception($"c3dservice недоступен");
        }
    }

    #endregion

    #region DeleteC3dSession

    [HttpPost]
    [Route("delete-c3d-session")]
    public async Task<IActionResult> DeleteC3dSession(C3dSessionInputDto inDto)
    {
        try
        {
            // Uses the same input DTO as update-c3d-session, but only its uuid and model list;
            // withCleaning is ignored.
            await _c3DApi.DeleteModelsFromWorkspace(inDto.uuid, new DeleteModelsFromWorkspaceParams()
            {
                Models = inDto.models
            });
            return Ok();
        }
        catch (HttpRequestException)
        {
            throw new Exception($"c3dservice недоступен");
        }
    }

    #endregion

    #region GetNode

    [HttpGet]
    [Route("get-node")]
    public async Task<IActionResult> GetNode(string workspaceUUID, string modelUUID, string nodeUUID)
    {
        try
        {
            var node = await _c3DApi.GetNode(workspaceUUID, modelUUID, nodeUUID);
            return Ok(node);
        }
        catch (HttpRequestException)
        {
            throw new Exception($"c3dservice недоступен");
        }
    }

    #endregion

    #region GetConfig

    [HttpGet]
    [Route("config")]
    public IActionResult GetConfig()
    {
        return Ok(_c3dServiceSettings);
    }

    #endregion

    #region SaveAnnotationFile

    [HttpPost]
    [Route("save-annotation-file")]
    public async Task<IActionResult> SaveAnnotationFile(AnnotationInputDto model)
    {
        bool isLocked = false;
        try
        {
            // Validation happens before the lock is taken. A missing body or empty annotation
            // therefore throws with isLocked still false, and the finally block leaves the lock
            // alone.
            if (model == null || string.IsNullOrEmpty(model.annotation))
            {
                throw new Exception("Отсутствуют данные для добавления в ревизию.");
            }

            _secondaryViewSystem.SetViewLock(model.documentId, true);
            // Set only after SetViewLock returns. If taking the lock throws, this request does not
            // try to release a lock it never obtained.
            isLocked = true;

            // A new GUID per request gives each request its own temp file name, so concurrent
            // saves do not overwrite each other.
            string tempFilePath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.c3dcomment");
            using (var fileStream = new FileStream(tempFilePath, FileMode.Create, FileAccess.Write))
            {
                var data = System.Text.Encoding.UTF8.GetBytes(model.annotation);
                await fileStream.WriteAsync(data, 0, data.Length);
            }
            // Called after the using block has closed the file, so the whole UTF-8 text is on disk
            // before the contract reads the path.
            _secondaryViewSystem.SaveAnnotationFile(
                model.documentId,
                tempFilePath);

            return Ok(true);
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            // The unlock runs only when this request took the lock.
            if (isLocked)
            {
                _secondaryViewSystem.SetViewLock(model.documentId,false);
            }
        }
    }

    [HttpPut]
    [Route("update-annotation-file")]
    public IActionResult UpdateAnnotationFile(int revisionId, AnnotationInputDto model)
    {
        try
        {
            if (model == null || string.IsNullOrEmpty(model.annotation))
            {
                throw new Exception("Отсутствуют данные для добавления в ревизию.");
            }

            // Unlike SaveAnnotationFile, this writes synchronously and hands the file to the
            // contract by revision id without taking or releasing the view lock.
            string tempFilePath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.c3dcomment");
            using (var fileStream = new FileStream(tempFilePath, FileMode.Create, FileAccess.Write))
            {
                var data = System.Text.Encoding.UTF8.GetBytes(model.annotation);
                fileStream.Write(data, 0, data.Length);
            }
            _secondaryViewSystem.UpdateAnnotationFile(
                revisionId,
                tempFilePath);

            return Ok(true);
        }
        catch (Exception)
        {
            throw;
        }
    }

    #endregion

    #endregion
}
