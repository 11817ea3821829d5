/*
 * Lists frontend plugin descriptors for version 2.0 on a route hidden from API exploration. It
 * gathers them from two sources in turn: a folder tree on the application server, then a path in
 * the COD service. The JSON content of each plugin is deserialized into an output DTO, and its
 * Name is then replaced with the file or entry name. A source whose read does not succeed is
 * skipped, and the request still answers with what the other source gave.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Text.Json;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiExplorerSettings(IgnoreApi = true)]
    [ApiVersion("2.0")]
    public sealed class FrontendPluginsController : Controllers.FrontendPlugins.FrontendPluginsController
    {
        public FrontendPluginsController(ICodFileManager codFileManager) : base(codFileManager)
        { }

        [HttpGet]
        public async Task<ActionResult<IEnumerable<LoodsmanFrontendPluginOutputDto>>> GetPluginsList()
        {
            var dtos = new List<LoodsmanFrontendPluginOutputDto>();
            var appServerPluginsPath = _frontendPluginsService.GetAppServerPluginsPath();
            // Reads the folder and its subfolders. When the result is not a success, no
            // application-server plugins are added.
            var directoryResult = _fileSystemHelper.ReadDirectoryAndSubDirectories(appServerPluginsPath);
            if (directoryResult.IsSuccess)
            {
                var plugins = _frontendPluginsManager.GetPlugins(directoryResult.Value, false);
                foreach (var plugin in plugins)
                {
                    var dto = JsonSerializer.Deserialize<LoodsmanFrontendPluginOutputDto>(plugin.Text, _jsonSerializerOptions);
                    dto.Name = plugin.FileName;
                    dtos.Add(dto);
                }
            }
            var codServicePluginsPath = _frontendPluginsService.GetCODServicePluginsPath();
            // Awaited only after the folder pass has finished, so application-server plugins come
            // before COD service plugins in the list.
            var entriesResult = await _codServiceHelper.ReadEntriesAndEntryFiles(codServicePluginsPath);
            if (entriesResult.IsSuccess)
            {
                var plugins = _frontendPluginsManager.GetPlugins(entriesResult.Value, false);
                foreach (var plugin in plugins)
                {
                    var dto = JsonSerializer.Deserialize<LoodsmanFrontendPluginOutputDto>(plugin.Data, _jsonSerializerOptions);
                    dto.Name = plugin.EntryFileName;
                    dtos.Add(dto);
                }
            }
            // Distinct relies on the equality that the output DTO defines. Whether entries found
            // in both sources collapse into one depends on that equality.
            dtos = dtos.Distinct().ToList();
            return Ok(dtos);
        }
    }
}
