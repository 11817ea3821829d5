namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic
{
  /// <summary>
  /// Представление структурированного представления сущностей и файлов, храняшихся в полученной директории
  /// </summary>
  public class CodServiceEntryContent
  {
    /// <summary>
    /// Название интересующей папки
    /// </summary>
    public string EntryName { get; }

    /// <summary>
    /// Сущности, находящиеся в интересующей папке
    /// </summary>
    public IReadOnlyList<CodServiceEntryContent> Entries { get; }

    /// <summary>
    /// Файлы, находящиеся в интересующей папке
    /// </summary>
    public IReadOnlyList<CodServiceEntryFileContent> EntryFiles { get; }

    /// <summary>
    /// Конструктор класса <see cref="CodServiceEntryContent"/>
    /// </summary>
    /// <param name="entryName">Название интересующей папки</param>
    /// <param name="entries">Сущности, находящиеся в интересующей папку</param>
    /// <param name="entryFiles">Файлы, находящиеся в интересующей папке</param>
    /// <exception cref="ArgumentNullException">Параметр <paramref name="entries"/> равен null</exception>
    /// <exception cref="ArgumentNullException">Параметр <paramref name="entryFiles"/> равен null</exception>
    public CodServiceEntryContent(string entryName, IEnumerable<CodServiceEntryContent> entries, IEnumerable<CodServiceEntryFileContent> entryFiles)
    {
      // The name may be null, as it is for the root entry.
      this.EntryName = entryName;
      // The lists are copied, so later changes to the source collections do not affect this
      // object.
      this.Entries = entries?.ToList() ?? throw new ArgumentNullException(nameof(entries));
      this.EntryFiles = entryFiles?.ToList() ?? throw new ArgumentNullException(nameof(entryFiles));
    }
  }
}
