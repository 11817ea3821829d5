using Welletec.Plm.AppServer.WebApi.Utilities;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Entities;

/// <summary>
///     Класс для конвертирования массива байт в текст
/// </summary>
internal class SimpleConverter : IFormatConverter
{
    /// <summary>
    ///     Преобразует массив байт в текст
    /// </summary>
    /// <param name="content">Содержимое файла</param>
    /// <exception cref="ArgumentNullException">Переданное в метод содержимое файла равно null</exception>
    /// <exception cref="Exception">Произошла ошибка во время преобразования переданного массива байтов в строку</exception>
    public string Convert(byte[] content)
    {
        // Unlike the other converters, an empty array is allowed here.
        if (content == null)
        {
            throw new ArgumentNullException(nameof(content));
        }

        try
        {
            // An empty array returns an empty string without decoding.
            string result = content != null && content.Length > 0 ? DecodeContent(content) : "";

            return result;
        }
        catch (Exception ex)
        {
            throw new Exception("Не удалось преобразовать массив байт в текст", ex);
        }
    }

    /// <summary>
    ///     Декодирует массив байт
    /// </summary>
    /// <param name="content">Содержимое файла</param>
    private static string DecodeContent(byte[] content)
    {
        // Non-UTF-8 bytes are read as code page 1251, which requires the code-pages encoding
        // provider on .NET 8.
        if (!EncodingChecker.IsUtf8(content))
        {
            return Encoding.GetEncoding(1251).GetString(content);
        }

        return Encoding.UTF8.GetString(content);
    }
}
