using CSharpFunctionalExtensions;
using System.Text;
using System.Web;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Utils
{
  /// <summary>
  /// Инфраструктурный сервис плагинов платформы Loodsman
  /// </summary>
  public class FrontendPluginsInfrastructureService
  {
    /// <summary>
    /// Возвращает путь до папки плагинов платформы Loodsman на сервере приложения
    /// </summary>
    /// <returns>Путь до папки плагинов платформы Loodsman на сервере приложения</returns>
    public string GetAppServerPluginsPath()
    {
      return FileSystemHelper.ConcatPartsToFilePath(GetAppServerPath(), GetWebPluginsRelativePath());
    }

    /// <summary>
    /// Возвращает путь до указанного файла в указанном плагине на сервере приложения
    /// </summary>
    /// <param name="pluginName">Директория плагина</param>
    /// <param name="filePath">Путь до файла</param>
    /// <returns>Путь до указанного файла в указанном плагине на сервере приложения</returns>
    public string GetAppServerPluginPath(string pluginName, string filePath)
    {
      return FileSystemHelper.ConcatPartsToFilePath(GetAppServerPath(), GetWebPluginsRelativePath(), pluginName, filePath);
    }

    /// <summary>
    /// Возвращает путь до папки плагинов платформы Loodsman на сервере "Cod.Service"
    /// </summary>
    /// <returns>Путь до папки плагинов платформы Loodsman на сервере "Cod.Service"</returns>
    public string GetCODServicePluginsPath()
    {
      return GetWebPluginsRelativePath();
    }

    /// <summary>
    /// Возвращает путь до указанного файла в указанном плагине на сервере "Cod.Service"
    /// </summary>
    /// <param name="pluginName">Директория плагина</param>
    /// <param name="filePath">Путь до файла</param>
    /// <returns>Путь до указанного файла в указанном плагине на сервере "Cod.Service"</returns>
    public string GetCODServicePluginPath(string pluginName, string filePath)
    {
      return FileSystemHelper.ConcatPartsToFilePath(GetWebPluginsRelativePath(), pluginName, filePath);
    }

    /// <summary>
    /// Возвращает путь до файла на основании переданного пути Url
    /// </summary>
    /// <param name="url">Url путь</param>
    /// <returns>Путь до файла, если он является корректным ("..", don-rooted path не указаны в пути), в ином случае <see cref="Result"/> с текстовой причиной ошибки</returns>
    public Result<string> GetFilePathFromUrl(string url)
    {
      // This first check runs before decoding, so a raw ".." is rejected.
      if (string.IsNullOrWhiteSpace(url) || url.Contains(".."))
      {
        return Result.Failure<string>("Указан некорректный путь к файлу");
      }

      // Decoding happens here, so encoded forms such as %2e%2e become ".." only now. Both kinds of
      // slash split the path, and empty segments are dropped.
      string[] parts = HttpUtility.UrlDecode(url, Encoding.UTF8).Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
      string path = FileSystemHelper.ConcatPartsToFilePath(parts);

      // After the split a leading slash is gone, but a drive segment such as "C:" can still leave
      // the path rooted.
      if (FileSystemHelper.IsAbsolutePath(path))
      {
        return Result.Failure<string>($"Путь к папке с файлом не может быть абсолютным. {path}");
      }

      // This repeats the ".." check on the decoded path, since decoding can produce new dots.
      if (path.Contains(".."))
      {
        return Result.Failure<string>("Указан некорректный путь к файлу");
      }

      return Result.Success(path);
    }

    /// <summary>
    /// The local plugins folder sits under "WebApp" in the application base directory. Cod.Service
    /// uses the same relative path without this prefix.
    /// </summary>
    private static string GetAppServerPath()
    {
      return FileSystemHelper.ConcatPartsToFilePath(FileSystemHelper.GetDefaultApplicationDirectoryPath(), "WebApp");
    }

    private static string GetWebPluginsRelativePath()
    {
      return FileSystemHelper.ConcatPartsToFilePath("WebLoodsmanPlugins", "FrontendPlugins");
    }
  }
}
