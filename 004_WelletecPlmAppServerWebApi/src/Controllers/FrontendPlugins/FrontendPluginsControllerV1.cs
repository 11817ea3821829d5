/*
 * Serves frontend plugins over HTTP by listing plugin descriptions and streaming single plugin
 * files. Plugins come from two sources: a folder on the application server disk, read through the
 * file system helper, and COD service storage, read through the COD helper built from the injected
 * file manager. The infrastructure service supplies the paths for both sources. The listing merges
 * both sources, while a content request tries the local folder first and falls back to COD
 * storage.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins;

using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Utils;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using FrontendPlugins;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;

#pragma warning disable S125

/// <summary>
/// Управляет плагинами для Interface
/// </summary>
[Tags("FrontendPlugins")]
[Route("api/FrontendPlugins")]
[ApiExplorerSettings(IgnoreApi = true)]
[ApiVersion("1.0")]
public class FrontendPluginsControllerV1 : ApiController
{
	#region private_constants

	/// <summary>
	/// Case-insensitive matching lets plugin description JSON use any casing for property names;
	/// the derived controller shares these options.
	/// </summary>
	protected static readonly JsonSerializerOptions _jsonSerializerOptions = new() { PropertyNameCaseInsensitive = true, };

	#endregion

	#region fields

	/// <summary>
	/// The helpers are built per controller instance and are protected so the versioned subclass
	/// can reuse them in its own listing action.
	/// </summary>
	protected readonly FrontendPluginsManager _frontendPluginsManager;

	protected readonly FileSystemHelper _fileSystemHelper;

	protected readonly CodServiceHelper _codServiceHelper;

	protected readonly FrontendPluginsInfrastructureService _frontendPluginsService;

	#endregion

	#region constructors

	public FrontendPluginsControllerV1(ICodFileManager codFileManager)
	{
		// Only the COD file manager is injected, and a null one is rejected before any helper is
		// built.
		if (codFileManager == null)
		{
			throw new ArgumentNullException(nameof(codFileManager));
		}

		_frontendPluginsManager = new FrontendPluginsManager();
		_fileSystemHelper = new FileSystemHelper();

		_codServiceHelper = new CodServiceHelper(codFileManager);

		_frontendPluginsService = new FrontendPluginsInfrastructureService();
	}

	#endregion

	#region public methods

	/// <summary>
	/// Получить список фронтенд плагинов
	/// </summary>
	[HttpGet]
	public virtual async Task<ActionResult<IEnumerable<LoodsmanFrontendPluginOutputDto>>> GetPluginsList()
	{
		// A failed read of either source is skipped without error, so the response is 200 whether
		// it holds local plugins, COD plugins, both or none.
		var dtos = new List<LoodsmanFrontendPluginOutputDto>();

		/// local plugins
		var appServerPluginsPath = _frontendPluginsService.GetAppServerPluginsPath();
		var getDirectoryContentResult = _fileSystemHelper.ReadDirectoryAndSubDirectories(appServerPluginsPath);
		if (getDirectoryContentResult.IsSuccess)
		{
			// The true flag passed to GetPlugins here is the only difference from the V2 listing,
			// which passes false.
			foreach (var pluginsFile in _frontendPluginsManager.GetPlugins(getDirectoryContentResult.Value, true))
			{
				// Each plugin file's text is parsed as a description, and its name is then
				// overwritten with the file name, so any name inside the JSON is ignored.
				var pluginDescriptionDto = JsonSerializer.Deserialize<LoodsmanFrontendPluginOutputDto>(pluginsFile.Text, _jsonSerializerOptions);
				pluginDescriptionDto.Name = pluginsFile.FileName;
				dtos.Add(pluginDescriptionDto);
			}
		}

		/// cod plugins
		var cODServicePluginsPath = _frontendPluginsService.GetCODServicePluginsPath();
		var getEntriesResult = await _codServiceHelper.ReadEntriesAndEntryFiles(cODServicePluginsPath);
		if (getEntriesResult.IsSuccess)
		{
			foreach (var entryFile in _frontendPluginsManager.GetPlugins(getEntriesResult.Value, true))
			{
				var pluginDescriptionDto = JsonSerializer.Deserialize<LoodsmanFrontendPluginOutputDto>(entryFile.Data, _jsonSerializerOptions);
				pluginDescriptionDto.Name = entryFile.EntryFileName;
				dtos.Add(pluginDescriptionDto);
			}
		}

		// remove duplicates
		dtos = dtos.Distinct().ToList();
		// The Distinct call above uses the DTO type's default equality, so a plugin found in both
		// sources collapses to one entry only if that comparison treats the two DTOs as equal.
		return Ok(dtos);
	}

	/// <summary>
	/// Получить контент из папки плагина
	/// </summary>
	/// <param name="pluginName">
	/// Имя плагина
	/// </param>
	/// <param name="contentUrlPath">
	/// Путь к контенту в плагине
	/// </param>
	[HttpGet("{pluginName}/{**contentUrlPath}")]
	public virtual async Task<IActionResult> GetContent(string pluginName, string contentUrlPath)
	{
		// The content path is converted and checked before the plugin name, and either failure
		// gives 400 without touching the disk or COD storage.
		var getFilePathResult = _frontendPluginsService.GetFilePathFromUrl(contentUrlPath);
		if (getFilePathResult.IsFailure)
		{
			return BadRequest(getFilePathResult.Error);
		}

		// The plugin name must be a single folder name inside the plugins folder.
		if (string.IsNullOrEmpty(pluginName)
			|| pluginName.Contains("..")
			|| pluginName.IndexOfAny(new[] { '/', '\\', '%' }) >= 0
			|| Path.IsPathRooted(pluginName))
		{
			// For example, "charts" passes, while "../x", "a/b", "a%2Fb" and a rooted path are
			// each rejected.
			return BadRequest("Invalid plugin name.");
		}

		/// local plugin path
		var filePath = _frontendPluginsService.GetAppServerPluginPath(pluginName, getFilePathResult.Value);

		var getFileByPath = _fileSystemHelper.GetFileByPath(filePath);
		if (getFileByPath.IsSuccess)
		{
			// A local hit wins, and the MIME type comes from the requested URL path rather than
			// the resolved file path.
			return File(getFileByPath.Value, GetFileMimeType(contentUrlPath));
		}

		/// cod plugin path
		var fileCODPath = _frontendPluginsService.GetCODServicePluginPath(pluginName, getFilePathResult.Value);
		var getFileFromCODServiceFilesResult = await _codServiceHelper.GetFileByPathAsync(fileCODPath);
		if (getFileFromCODServiceFilesResult.IsFailure)
		{
			// 404 is returned only when the COD lookup also fails, and it carries the COD error
			// rather than the local one.
			return NotFound(getFileFromCODServiceFilesResult.Error);
		}

		return File(getFileFromCODServiceFilesResult.Value, GetFileMimeType(contentUrlPath));
	}

	#endregion
}
