namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic
{
  /// <summary>
  /// Представление структурированного представления папок и файлов, храняшихся
  /// в полученной директории и в поддиректориях
  /// </summary>
  public class DirectoryContent
  {
    /// <summary>
    /// Название интересующей папки
    /// </summary>
    public string DirectoryName { get; }

    /// <summary>
    /// Папки, находящиеся в интересующей папке
    /// </summary>
    public IReadOnlyList<DirectoryContent> Directories { get; }

    /// <summary>
    /// Файлы, находящиеся в интересующей папке
    /// </summary>
    public IReadOnlyList<FileContent> Files { get; }

    /// <summary>
    /// Конструктор класса <see cref="DirectoryContent"/>
    /// </summary>
    /// <param name="directoryName">Название интересующей папки</param>
    /// <param name="directories">Папки, находящиеся в интересующей папку</param>
    /// <param name="files">Файлы, находящиеся в интересующей папке</param>
    /// <exception cref="ArgumentNullException">Параметр <paramref name="directories"/> равен null</exception>
    /// <exception cref="ArgumentNullException">Параметр <paramref name="files"/> равен null</exception>
    public DirectoryContent(string directoryName, IEnumerable<DirectoryContent> directories, IEnumerable<FileContent> files)
    {
      this.DirectoryName = directoryName;
      // The collections are copied, and only a null collection throws; the name is not checked.
      this.Directories = directories?.ToList() ?? throw new ArgumentNullException(nameof(directories));
      this.Files = files?.ToList() ?? throw new ArgumentNullException(nameof(files));
    }
  }
}
