namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic
{
  /// <summary>
  /// Представляет файл, находящийся в полученной директории
  /// </summary>
  public class CodServiceEntryFileContent
  {
    /// <summary>
    /// Название файла
    /// </summary>
    public string EntryFileName { get; }

    /// <summary>
    /// Содержимое файла
    /// </summary>
    public byte[] Data { get; }

    /// <summary>
    /// Конструктор класса <see cref="CodServiceEntryFileContent"/>
    /// </summary>
    /// <param name="entryFileName">Название файла</param>
    /// <param name="data">Содержимое файла</param>
    public CodServiceEntryFileContent(string entryFileName, byte[] data)
    {
      this.EntryFileName = entryFileName;
      this.Data = data;
    }
  }
}
