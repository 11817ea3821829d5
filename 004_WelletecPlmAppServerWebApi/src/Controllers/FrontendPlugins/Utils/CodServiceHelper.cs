using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Utils
{
  /// <summary>
  /// Вспомогательный сервис, упрощающий работу с информационной системой "Cod.Service"
  /// </summary>
  public class CodServiceHelper
  {
    private readonly ICodFileManager _codFileManager;

    /// <summary>
    /// Конструктор вспомогательного сервиса
    /// </summary>
    /// <param name="codFileManager">FileManager</param>
    public CodServiceHelper(ICodFileManager codFileManager)
    {
      this._codFileManager = codFileManager;
    }

    /// <summary>
    /// Возвращает файл по его пути
    /// </summary>
    /// <param name="filePath">Путь до файла</param>
    /// <returns>Файл iff он был найден в ином случае <see cref="Result"/> с текстовой причиной ошибки
    /// </returns>
    public async Task<Result<Stream>> GetFileByPathAsync(string filePath)
    {
      // Only FileNotFoundException becomes a failure. Any other exception from the file manager
      // reaches the caller.
      Stream fileStream;

      try
      {
        fileStream = await this._codFileManager.GetFileByPathAsync(filePath);
      }
      catch (FileNotFoundException ex)
      {
        return Result.Failure<Stream>(ex.Message);
      }

      // A null stream counts as a failure, so callers always get a non-null stream on success.
      if (fileStream == null)
      {
        return Result.Failure<Stream>("Файл является пустым");
      }

      return Result.Success(fileStream);
    }

    /// <summary>
    /// Возвращает структурированное представление сущностей и файлов, храняшихся в директории
    /// </summary>
    /// <param name="mainEntryPath">Путь до папки, содержимое которой требуется получить</param>
    /// <returns>Структурированное представление сущностей и файлов, храняшихся в директории iff папка существует, иначе <see cref="Result"/> с текстовой причиной ошибки.</returns>
    public async Task<Result<CodServiceEntryContent>> ReadEntriesAndEntryFiles(string mainEntryPath)
    {
      IEnumerable<FileSystemObject> entries;

      try
      {
        // These entries are used as names of child entries. Each child is then listed again by
        // ReadEntryFiles.
        entries = await this._codFileManager.GetEntries(mainEntryPath);
      }
      catch (FileNotFoundException ex)
      {
        return Result.Failure<CodServiceEntryContent>(ex.Message);
      }

      // The root entry's name is always null. Only the children's names are used by the plugin
      // manager.
      string mainEntryName = null;
      var mainEntryFiles = await this.ReadEntryFiles(mainEntryPath);
      var mainEntrySubEntries = new List<CodServiceEntryContent>();

      foreach (FileSystemObject entry in entries)
      {
        string entryFilesPath = FileSystemHelper.ConcatPartsToFilePath(mainEntryPath, entry.Name);
        var subEntryFiles = await this.ReadEntryFiles(entryFilesPath);

        var subEntry = new CodServiceEntryContent(entry.Name, new List<CodServiceEntryContent>(), subEntryFiles);

        mainEntrySubEntries.Add(subEntry);
      }

      return Result.Success(new CodServiceEntryContent(mainEntryName, mainEntrySubEntries, mainEntryFiles));
    }

    /// <summary>
    /// A missing path gives an empty list. Files that cannot be fetched are skipped without error.
    /// </summary>
    private async Task<IReadOnlyList<CodServiceEntryFileContent>> ReadEntryFiles(string entryFilesPath)
    {
      List<CodServiceEntryFileContent> entryFiles = new List<CodServiceEntryFileContent>();

      IEnumerable<FileSystemObject> mainEntryFiles;

      try
      {
        mainEntryFiles = await this._codFileManager.GetEntries(entryFilesPath);
      }
      catch (FileNotFoundException)
      {
        return entryFiles;
      }

      foreach (FileSystemObject mainEntryFile in mainEntryFiles)
      {
        string entryFilePath = FileSystemHelper.ConcatPartsToFilePath(entryFilesPath, mainEntryFile.Name);
        Result<Stream> mainEntryFileFileStream = await this.GetFileByPathAsync(entryFilePath);

        if (mainEntryFileFileStream.IsFailure)
        {
          continue;
        }

        using (Stream sourceStream = mainEntryFileFileStream.Value)
        using (var ms = new MemoryStream())
        {
          // Each file is fully buffered into memory. The source stream is disposed after copying.
          sourceStream.CopyTo(ms);
          byte[] data = ms.ToArray();

          var entryFileContent = new CodServiceEntryFileContent(mainEntryFile.Name, data);

          entryFiles.Add(entryFileContent);
        }
      }

      return entryFiles;
    }
  }
}
