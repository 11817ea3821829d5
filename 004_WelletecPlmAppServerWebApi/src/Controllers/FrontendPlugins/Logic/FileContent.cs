namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic
{
  /// <summary>
  /// Представляет файл с текстом, находящийся в полученной директории
  /// </summary>
  public class FileContent
  {
    /// <summary>
    /// Название файла
    /// </summary>
    public string FileName { get; }

    /// <summary>
    /// Содержимое файла
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// Конструктор класса <see cref="FileContent"/>
    /// </summary>
    /// <param name="fileName">Название файла</param>
    /// <param name="text">Содержимое файла</param>
    public FileContent(string fileName, string text)
    {
      this.FileName = fileName;
      this.Text = text;
    }
  }
}
