using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Utils
{
  /// <summary>
  /// Вспомогательный сервис, упрощающий работу с файловой системой
  /// </summary>
  public class FileSystemHelper
  {
    /// <summary>
    /// Создает путь к файлу из переданных частей пути
    /// </summary>
    /// <param name="parts">Части пути</param>
    /// <returns>Путь к файлу</returns>
    public static string ConcatPartsToFilePath(params string[] parts)
    {
      // Null parts become empty strings, because Path.Combine throws on null. Empty parts are then
      // ignored by Combine.
      parts = parts.Select(x => x ?? "").ToArray();

      // Path.Combine drops everything before a rooted part. For example, ("a", "/b") gives "/b",
      // so callers must reject rooted parts themselves.
      return Path.Combine(parts);
    }

    /// <summary>
    /// Возвращает путь до текущей директории, где расположен запущенный исполняемый файл
    /// </summary>
    /// <returns>Путь до текущей директории, где расположен запущенный исполняемый файл.</returns>
    public static string GetDefaultApplicationDirectoryPath()
    {
      return AppDomain.CurrentDomain.BaseDirectory;
    }

    /// <summary>
    /// Проверяет что указанны путь в файловой системе является абсолютным для текущей папки исполняемого файла, а не относительным (./, .., ./.., ..)
    /// </summary>
    /// <param name="urlPath">Путь</param>
    /// <returns>true если указан абсолютный путь (./..), в ином случае - false</returns>
    public static bool IsAbsolutePath(string urlPath)
    {
      // This only checks whether the path is rooted. A relative path with ".." still returns
      // false.
      return Path.IsPathRooted(urlPath);
    }

    /// <summary>
    /// Возвращает файл по его пути
    /// </summary>
    /// <param name="filePath">Путь до файла</param>
    /// <returns>Файл iff он был найден в ином случае <see cref="Result"/> с текстовой причиной ошибки
    /// </returns>
    public Result<Stream> GetFileByPath(string filePath)
    {
      // A missing file returns a failure without raising an exception. Read errors after this
      // check are caught below.
      if (!File.Exists(filePath))
      {
        return Result.Failure<Stream>($"Файл по пути {filePath} не существует");
      }

      Stream fileStream;

      try
      {
        // The caller owns the returned stream and must dispose it.
        fileStream = File.OpenRead(filePath);
      }
      catch (Exception ex)
      {
        return Result.Failure<Stream>(ex.Message);
      }

      return Result.Success(fileStream);
    }
    /// <summary>
    /// Возвращает структурированное представление папок и файлов в директории и лежащие внутри поддиректории
    /// </summary>
    /// <param name="directoryPath">Путь до папки, содержимое которой требуется получить</param>
    /// <returns>Структурированное представление папок и файлов в директории и лежащие внутри поддиректории iff путь до папки существует, иначе <see cref="Result"/> с причиной ошибки</returns>
    public Result<DirectoryContent> ReadDirectoryAndSubDirectories(string directoryPath)
    {
      // Only the root and its direct subfolders are read. Deeper folders are skipped.
      if (!Directory.Exists(directoryPath))
      {
        return Result.Failure<DirectoryContent>($"Папка по пути {directoryPath} не существует");
      }

      string directoryName = new DirectoryInfo(directoryPath).Name;

      IReadOnlyList<FileContent> rootDirectoryFiles = ReadDirectoryFiles(directoryPath).ToList();

      IReadOnlyList<DirectoryContent> directories = Directory.GetDirectories(directoryPath)
        .Select(x =>
          new DirectoryContent(
            directoryName: new DirectoryInfo(x).Name,
            directories: new List<DirectoryContent>(),
            files: ReadDirectoryFiles(x)
          )
        ).ToList();

      var result = new DirectoryContent(
        directoryName: directoryName,
        directories: directories,
        files: rootDirectoryFiles
      );

      return Result.Success(result);
    }

    /// <summary>
    /// Every file is read fully as text, whatever its type or size. A read error is not caught and
    /// propagates.
    /// </summary>
    private static IReadOnlyList<FileContent> ReadDirectoryFiles(string directoryPath)
    {
      return Directory.GetFiles(directoryPath)
        .Select(x =>
          new FileContent(
            fileName: Path.GetFileName(x),
            text: File.ReadAllText(x)
          )
        ).ToList();
    }
  }
}
