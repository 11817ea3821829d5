/*
 * Serves the web client's Loodsman frontend plugins from two sources: a folder under the
 * application directory, and the same relative folder in Cod.Service. GetPluginsList reads both
 * trees and keeps the subfolders that FrontendPluginsManager accepts as plugins. It turns each
 * plugin's config into a DTO named after its folder and drops repeated names. GetContent checks
 * the plugin name and URL path, tries the file on disk first and falls back to Cod.Service only
 * when that fails. The constructor builds the helpers itself; only the Cod.Service helper uses the
 * injected file manager.
 */
using Welletec.Plm.AppServer.Common;
using CSharpFunctionalExtensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Utils;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins
{
  /// <summary>
  /// Контроллер выдачи информации о файлах плагинов Loodsman для Web-клиента
  /// </summary>
  /// <remarks>
  /// Конструктор контроллера
  /// </remarks>
  /// <param name="codFileManager">FileManager</param>
  /// <exception cref="ArgumentNullException">Параметр <paramref name="codFileManager"/> пуст</exception>
  [ApiController]
  [Route("api/[controller]")]
  [ApiExplorerSettings(IgnoreApi = true)]
  [ApiVersion("1.0")]
  public class FrontendPluginsController : ApiController
  {
    /// <summary>
    /// Менеджер плагинов клиентской платформы Loodsman
    /// </summary>
    protected readonly FrontendPluginsManager _frontendPluginsManager;

    /// <summary>
    /// Вспомогательный сервис работы с файловой системой
    /// </summary>
    protected readonly FileSystemHelper _fileSystemHelper;

    /// <summary>
    /// Вспомогательный сервис, упрощающий работу с информационной системой "Cod.Service"
    /// </summary>
    protected readonly CodServiceHelper _codServiceHelper;

    /// <summary>
    /// Инфраструктурный сервис плагинов платформы Loodsman
    /// </summary>
    protected readonly FrontendPluginsInfrastructureService _frontendPluginsService;

    /// <summary>
    /// Объект, используемый для сериализации json в объект (без учета регистра)
    /// </summary>
    protected static readonly JsonSerializerOptions _jsonSerializerOptions = new JsonSerializerOptions() { PropertyNameCaseInsensitive = true };

    /// <summary>
    /// Конструктор контроллера
    /// </summary>
    /// <param name="codFileManager">FileManager</param>
    /// <exception cref="ArgumentNullException">Параметр <paramref name="codFileManager"/> пуст</exception>
    public FrontendPluginsController(ICodFileManager codFileManager)
    {
      // A null file manager is rejected before any helper is built, so CodServiceHelper never
      // receives null.
      if (codFileManager == null)
      {
        throw new ArgumentNullException(nameof(codFileManager));
      }

      this._frontendPluginsManager = new FrontendPluginsManager();
      this._fileSystemHelper = new FileSystemHelper();
      this._codServiceHelper = new CodServiceHelper(codFileManager);
      this._frontendPluginsService = new FrontendPluginsInfrastructureService();
    }

    /// <summary>
    /// Возвращает конфигурацию плагинов платформы Loodsman
    /// </summary>
    /// <returns>Список плагинов платформы Loodsman</returns>
    [MapToApiVersion("1.0")]
    [HttpGet]
    public async Task<ActionResult<IEnumerable<LoodsmanFrontendPluginOutputDto>>> GetPluginsList()
    {
      List<LoodsmanFrontendPluginOutputDto> dtos = new List<LoodsmanFrontendPluginOutputDto>();

      #region Через файловую систему

      // Resolves to WebApp/WebLoodsmanPlugins/FrontendPlugins under the application base
      // directory; if the folder is missing the result fails and this source simply adds nothing.
      string appServerPluginsDirPath = this._frontendPluginsService.GetAppServerPluginsPath();
      Result<DirectoryContent> appServerPluginsDirectoryResult = this._fileSystemHelper.ReadDirectoryAndSubDirectories(appServerPluginsDirPath);

      if (appServerPluginsDirectoryResult.IsSuccess)
      {
        IEnumerable<FileContent> pluginsFileContent = this._frontendPluginsManager.GetPlugins(appServerPluginsDirectoryResult.Value, true);
        foreach (FileContent plugin in pluginsFileContent)
        {
          // The JSON is read case-insensitively, so "forceLoad" fills ForceLoad; any Name in the
          // file is overwritten by the plugin folder name that GetPlugins stored in FileName.
          LoodsmanFrontendPluginOutputDto dto = JsonSerializer.Deserialize<LoodsmanFrontendPluginOutputDto>(plugin.Text, _jsonSerializerOptions)!;
          dto.Name = plugin.FileName;

          dtos.Add(dto);
        }
      }

      #endregion

      #region Через Cod.Service

      string codServicePluginsDirPath = this._frontendPluginsService.GetCODServicePluginsPath();
      // Cod.Service is asked only for the relative path WebLoodsmanPlugins/FrontendPlugins; a
      // FileNotFoundException there becomes a failed result, which skips this block.
      Result<CodServiceEntryContent> codServicePluginsDirectoryResult = await this._codServiceHelper.ReadEntriesAndEntryFiles(codServicePluginsDirPath);

      if (codServicePluginsDirectoryResult.IsSuccess)
      {
        IEnumerable<CodServiceEntryFileContent> pluginsFileContent= this._frontendPluginsManager.GetPlugins(codServicePluginsDirectoryResult.Value, true);
        foreach (CodServiceEntryFileContent plugin in pluginsFileContent)
        {
          // Data holds the raw config bytes, read as JSON with the same options; EntryFileName
          // carries the plugin entry name, not the config file name.
          LoodsmanFrontendPluginOutputDto dto = JsonSerializer.Deserialize<LoodsmanFrontendPluginOutputDto>(plugin.Data, _jsonSerializerOptions)!;
          dto.Name = plugin.EntryFileName;

          dtos.Add(dto);
        }
      }

      #endregion

      // Distinct uses the DTO's Equals, which compares Name only, and keeps the first occurrence,
      // so disk plugins win over Cod.Service ones of the same name: disk "viewer" plus Cod.Service
      // "viewer" and "editor" gives the disk viewer and editor.
      dtos = dtos.Distinct()
        .ToList();

      return Ok(dtos);
    }

    /// <summary>
    /// Возвращает запрошенный на клиенте файл
    /// </summary>
    /// <param name="pluginName">Имя плагина</param>
    /// <param name="contentUrlPath">Путь до файла</param>
    /// <returns>Запрощенный пользователем файл iff он был найдет, иначе <see cref="NotFoundResult"/></returns>
    [HttpGet("{pluginName}/{**contentUrlPath}")]
    public async Task<IActionResult> GetContent(string pluginName, string contentUrlPath)
    {
      // The plugin name must be a single folder name; blank input, "..", either slash or a rooted
      // path gets 400 before any path is built.
      if (string.IsNullOrWhiteSpace(pluginName)
        || pluginName.Contains("..")
        || pluginName.IndexOfAny(new[] { '/', '\\' }) >= 0
        || FileSystemHelper.IsAbsolutePath(pluginName))
      {
        return BadRequest("Указано некорректное имя плагина");
      }

      // After URL-decoding, the path is split on both slashes and rejoined as a relative path,
      // e.g. "js/remoteEntry.js" becomes js and remoteEntry.js joined by the platform separator;
      // blank, ".." or rooted input returns 400 with the service's message.
      Result<string> filePathRelativeToPlugin = this._frontendPluginsService.GetFilePathFromUrl(contentUrlPath);
      if (filePathRelativeToPlugin.IsFailure)
      {
        return BadRequest(filePathRelativeToPlugin.Error);
      }

      #region Через файловую систему

      string filePathInAppServerPlugins = this._frontendPluginsService.GetAppServerPluginPath(pluginName, filePathRelativeToPlugin.Value);

      // Any disk failure here, missing file or open error, falls through silently to Cod.Service.
      Result<Stream> appServerPluginFileStream = this._fileSystemHelper.GetFileByPath(filePathInAppServerPlugins);
      if (appServerPluginFileStream.IsSuccess)
      {
        return File(appServerPluginFileStream.Value, GetFileMimeType(contentUrlPath));
      }

      #endregion

      #region Через Cod.Service

      string filePathInCodService = this._frontendPluginsService.GetCODServicePluginPath(pluginName, filePathRelativeToPlugin.Value);

      Result<Stream> codServicePluginFileStream = await this._codServiceHelper.GetFileByPathAsync(filePathInCodService);
      if (codServicePluginFileStream.IsFailure)
      {
        // Only the Cod.Service error reaches the client as 404; the disk lookup's message is
        // discarded.
        return NotFound(codServicePluginFileStream.Error);
      }

      return File(codServicePluginFileStream.Value, GetFileMimeType(contentUrlPath));

      #endregion
    }
  }
}
