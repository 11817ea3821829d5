using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Common
{
  /// <summary>
  /// Reads files and folder listings from internal storage.
  /// </summary>
  public interface ICodFileManager
  {
    /// <summary>
    /// Получить файл
    /// </summary>
    /// <param name="sourceEncoding">Перекодировать с типа encoding, null - get original</param>
    /// <param name="targetEncoding">Перекодировать в тип encoding, null - get original</param>
    Task<Stream> GetFileAsync(
            string fileName,
            Encoding sourceEncoding = null,
            Encoding targetEncoding = null);

    /// <summary>
    /// Получить файл из любой папки на диске
    /// </summary>
    /// <param name="relativeFilePath">Относительный путь к файлу</param>
    Task<Stream> GetFileByPathAsync(
            string relativeFilePath);

    /// <summary>
    /// Получение списка файлов и папок
    /// </summary>
    /// <param name="relativeFilePath">Путь к папке относительно корневой папки СОД(внутренних данных)</param>
    Task<IEnumerable<FileSystemObject>> GetEntries(string relativeFilePath);
  }
}
