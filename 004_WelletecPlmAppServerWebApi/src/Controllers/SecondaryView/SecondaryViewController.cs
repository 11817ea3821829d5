/*
 * Serves the secondary-view endpoints under api/secondary-view by passing requests to injected
 * contracts and services and shaping their results into HTTP responses. Revision lists come back
 * from ISecondaryViewContract as byte arrays, which a DataPacketReader maps into DTOs. Revision
 * files are streamed through ISecondaryViewFileProvider and are then either returned to the client
 * or handed to C3dFileProcessingService. The C3D workspace actions forward to C3dApi and replace
 * an HttpRequestException with a fixed-message exception. Annotations are written to a temporary
 * UTF-8 file whose path is passed to the contract, and on save the document's view lock is held
 * across the write and the save.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.C3d;
using Welletec.Plm.AppServer.WebApi.C3d.Config;
using Welletec.Plm.AppServer.WebApi.C3d.Params;
using Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Tools;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Welletec.Plm.Shared.Tools;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Services;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView
{
    [ApiController]
    [Route("api/secondary-view")]
    [ApiVersion("1.0")]
    public class SecondaryViewController : ApiController
    {
        private readonly ISecondaryViewContract _secondaryViewSystem;
        private readonly IMetaDataContract _metaDataSystem;
        private readonly IDisplayOptionsContract _displayOptionsSystem;
        private readonly IMainSystemConnectionContract _connection;
        /// <summary>
        /// Built once in the constructor by the factory and returned unchanged by GetConfig.
        /// </summary>
        private readonly C3DServiceConfig _c3dServiceSettings;
        private readonly C3dFileProcessingService _c3dFileProcessingService;
        private readonly C3dApi _c3DApi;
        private readonly ISecondaryViewFileProvider _secondaryViewFileProvider;

        public SecondaryViewController(ISecondaryViewContract secondaryViewSystem, IMainSystemConnectionContract connection, IMetaDataContract metaDataSystem, IDisplayOptionsContract displayOptionsSystem, C3DServiceConfigFactory c3DServiceConfigFactory, C3dFileProcessingService c3DFileProcessingService, C3dApi c3DApi, ISecondaryViewFileProvider secondaryViewFileProvider)
        {
            _secondaryViewSystem = secondaryViewSystem;
            _connection = connection;
            _metaDataSystem = metaDataSystem;
            _displayOptionsSystem = displayOptionsSystem;
            _c3dFileProcessingService = c3DFileProcessingService;
            // ASP.NET Core creates a controller for each request by default, so the factory's
            // Create runs once per request.
            _c3dServiceSettings = c3DServiceConfigFactory.Create();
            _c3DApi = c3DApi;
            _secondaryViewFileProvider = secondaryViewFileProvider;
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetInfoAboutSecondaryViews")]
        [HttpGet]
        [Route("get-info-about-secondary-view")]
        public IEnumerable<RevisionFileInfoDto> GetInfoAboutSecondaryViews(string ids)
        {
            // A null or empty query returns an empty list without calling the contract.
            if (string.IsNullOrEmpty(ids))
            {
                return Enumerable.Empty<RevisionFileInfoDto>();
            }

            // Parses a comma-separated list, for example "3, 17" into [3, 17], because int.Parse
            // accepts surrounding spaces. An empty part such as in "3,,17", or a trailing comma,
            // makes int.Parse throw a FormatException.
            int[] vaIds = ids.Split(',').Select(m => int.Parse(m)).ToArray();

#pragma warning disable CS0612 // Тип или член устарел
            // The contract's Value is cast straight to byte[], so any other runtime type throws an
            // InvalidCastException before mapping begins.
            using (var reader = new DataPacketReader((byte[])_secondaryViewSystem.GetInfoAboutSecondaryViews(vaIds).Value))
            {
                return reader.MapToEnumerable<RevisionFileInfoDto>();
            }
#pragma warning restore CS0612 // Тип или член устарел
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetSecondaryViewRevisions")]
        [HttpGet]
        [Route("get-revisions")]
        public IEnumerable<SecondaryViewDto> GetSecondaryViewRevisions(int documentId)
        {
#pragma warning disable CS0612 // Тип или член устарел
            // Same read-and-map pattern as above, keyed by a single document id.
            using (var reader = new DataPacketReader((byte[])_secondaryViewSystem.GetSecondaryViewRevisions(documentId).Value))
            {
                return reader.MapToEnumerable<SecondaryViewDto>();
            }
#pragma warning restore CS0612 // Тип или член устарел
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй SetViewLock")]
        [HttpPost]
        [Route("set-view-lock")]
        public IActionResult SetLock(int documentId, bool isLock)
        {
            try
            {
#pragma warning disable CS0612 // Тип или член устарел
                // Sets the lock state directly and reports true once the contract call returns
                // without throwing.
                _secondaryViewSystem.SetViewLock(documentId, isLock);
#pragma warning restore CS0612 // Тип или член устарел
                return Ok(true);
            }
            catch (Exception)
            {
                throw;
            }
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй DelSecondaryViewRevision")]
        [HttpDelete]
        [Route("delete-revision")]
        public IActionResult DeleteRevision(int documentId, int revisionId)
        {
            try
            {
#pragma warning disable CS0612 // Тип или член устарел
                _secondaryViewSystem.DelSecondaryViewRevision(documentId, revisionId);
#pragma warning restore CS0612 // Тип или член устарел
                return Ok();
            }
            catch (Exception)
            {
                throw;
            }
        }

        [HttpGet]
        [Route("file")]
        public async Task<IActionResult> GetSecondaryViewRevisionFile(int revisionId, bool returnFile)
        {
            PdmSecondaryViewFile file = _secondaryViewSystem.GetRevision(revisionId);
            // CancellationToken.None means an aborted request does not stop the content read here,
            // unlike in the "open" action.
            Stream ms = await _secondaryViewFileProvider.GetContent(file, CancellationToken.None);

            if (returnFile)
            {
                // FileStreamResult disposes the stream after writing it, and sends the revision's
                // file name as the download name.
                return File(ms, "application/octet-stream", file.Path.Filename);
            }

            // The return value of StartC3dFileProcessing is not awaited or used, and the response
            // carries no body. Processing state is read later through GetC3dFileStatus by file
            // name.
            _c3dFileProcessingService.StartC3dFileProcessing((string)_connection.CurrentBase, file, ms);
            return Ok();
        }

        [HttpGet]
        [Route("open")]
        public async Task<IActionResult> GetSecondaryViewRevisionFile(int revisionId, CancellationToken cancellation)
        {
            PdmSecondaryViewFile file = _secondaryViewSystem.GetRevision(revisionId);
            Stream ms = await _secondaryViewFileProvider.GetContent(file, cancellation);
            // No download name is given, so the response has no attachment disposition, and the
            // content type comes from the file name through GetFileMimeType.
            return File(ms, GetFileMimeType(file.Path.Filename));
        }

        [HttpGet]
        [Route("get-c3d-file-status")]
        public IActionResult GetC3dFileStatus(string fileName)
        {
            return Ok(_c3dFileProcessingService.GetC3dFileStatus(fileName));
        }

        [HttpGet]
        [Route("source-mapping")]
        public IActionResult GetSourceMapping()
        {
            // Only the first returned user's profile is used, and an empty user list gives 404.
            UserDto[] users = _metaDataSystem.GetUserInfo().ReadToEnumerable<UserDto>().ToArray();
            if (users.Length == 0) return NotFound();

            // When the profile has no meta file with this key, the result is 200 with no body
            // instead of 404.
            LayoutFileOutputDto? СonfigFile = _displayOptionsSystem.GetProfileMetaFiles(users[0].idProfile).ReadToEnumerable<LayoutFileOutputDto>()
                .FirstOrDefault(x => x.Key == "Client.SecondaryView.SourceMapping");
            if (СonfigFile == null) return Ok();

            using Stream s = Win1251ToUtf8Converter.ConvertToStream(_displayOptionsSystem.GetProfileMetaFileContent(СonfigFile.Id));
            var config = new ConfigurationBuilder().AddIniStream(s).Build();
            // AsEnumerable includes the section itself with a null value. For example, "[Options]
            // Zoom=1" yields ("Options", null) and ("Options:Zoom", "1").
            var result = new SourceMappingOutputDto(config.GetSection("Options").AsEnumerable(), config.GetSection("Source").AsEnumerable());
            return Ok(result);
        }

        [HttpPost]
        [Route("init-c3d")]
        public async Task<IActionResult> InitC3d()
        {
            try
            {
                // Only an HttpRequestException is replaced, and the new exception carries no inner
                // exception, so callers see only the fixed message. Other exceptions propagate
                // unchanged.
                await _c3DApi.InitC3dService();
            }
            catch (HttpRequestException)
            {
                throw new Exception("c3dservice недоступен");
            }
            return Ok();
        }

        [HttpPost]
        [Route("update-c3d-session")]
        public async Task<IActionResult> UpdateC3dSession(C3dSessionInputDto inDto)
        {
            try
            {
                // Adds the given models to the workspace named by uuid, and withCleaning is passed
                // through as is.
                await _c3DApi.AddModelsToWorkspace(inDto.uuid, new AddModelsToWorkspaceParams
                {
                    WithCleaning = inDto.withCleaning,
                    Models = inDto.models
                });
            }
            catch (HttpRequestException)
            {
                throw new Exception("c3dservice недоступен");
            }
            return Ok();
        }

        [HttpPost]
        [Route("delete-c3d-session")]
        public async Task<IActionResult> DeleteC3dSession(C3dSessionInputDto inDto)
        {
            try
            {
                // Removes the listed models from the workspace named by uuid, with the same error
                // translation as above.
                await _c3DApi.DeleteModelsFromWorkspace(inDto.uuid, new DeleteModelsFromWorkspaceParams
                {
                    Models = inDto.models
                });
            }
            catch (HttpRequestException)
            {
                throw new Exception("c3dservice недоступен");
            }
            return Ok();
        }

        [HttpGet]
        [Route("get-node")]
        public async Task<IActionResult> GetNode(string workspaceUUID, string modelUUID, string nodeUUID)
        {
            try
            {
                // The node returned by C3dApi is sent back unchanged.
                var result = await _c3DApi.GetNode(workspaceUUID, modelUUID, nodeUUID);
                return Ok(result);
            }
            catch (HttpRequestException)
            {
                throw new Exception("c3dservice недоступен");
            }
        }
        
        [HttpGet]
        [Route("config")]
        public IActionResult GetConfig()
        {
            return Ok(_c3dServiceSettings);
        }

        [HttpPost]
        [Route("save-annotation-file")]
        public async Task<IActionResult> SaveAnnotationFile(AnnotationInputDto model)
        {
            bool isLocked = false;
            try
            {
                // This throw happens inside the try, so the finally still runs, but it unlocks
                // nothing because no lock has been taken yet.
                if (model == null || string.IsNullOrEmpty(model.annotation))
                {
                    throw new Exception("Отсутствуют данные для добавления в ревизию.");
                }

                // The lock is taken only after validation, and it stays held until
                // SaveAnnotationFile returns or throws.
                _secondaryViewSystem.SetViewLock(model.documentId, true);
                isLocked = true;

                // A GUID name gives each call its own temporary file with the .c3dcomment
                // extension.
                var file = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.c3dcomment");
                using (var writer = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    // Encoding.UTF8.GetBytes writes no byte order mark, so the file holds only the
                    // encoded text.
                    byte[] messageBytes = Encoding.UTF8.GetBytes(model.annotation);
                    await writer.WriteAsync(messageBytes, 0, messageBytes.Length);
                }

                // Runs after the using block has closed the FileStream, so the contract sees the
                // fully written file.
                _secondaryViewSystem.SaveAnnotationFile(model.documentId, file);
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
                    // model is non-null here, because isLocked becomes true only after validation
                    // passed.
                    _secondaryViewSystem.SetViewLock(model.documentId, false);
                }
            }
        }

        [HttpPut]
        [Route("update-annotation-file")]
        public IActionResult UpdateAnnotationFile(int revisionId, AnnotationInputDto model)
        {
            try
            {
                // Same validation as in SaveAnnotationFile, but no view lock is taken on this
                // path.
                if (model == null || string.IsNullOrEmpty(model.annotation))
                {
                    throw new Exception("Отсутствуют данные для добавления в ревизию.");
                }

                var file = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.c3dcomment");
                using (var writer = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    byte[] messageBytes = Encoding.UTF8.GetBytes(model.annotation);
                    writer.Write(messageBytes, 0, messageBytes.Length);
                }

                // The temporary file is identified by revision id instead of document id.
                _secondaryViewSystem.UpdateAnnotationFile(revisionId, file);
                return Ok(true);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
