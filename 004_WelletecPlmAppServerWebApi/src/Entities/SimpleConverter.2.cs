/*
 * Decodes bytes to text, as UTF-8 when EncodingChecker accepts them and as code page 1251
 * otherwise. Unlike the JSON converters, it returns an empty string for an empty array instead of
 * throwing. Only null raises an argument exception, and decoding failures are wrapped in a general
 * Exception.
 */
using System.Text;
using Welletec.Plm.AppServer.WebApi.Utilities;

namespace Welletec.Plm.AppServer.WebApi.Entities;

internal class SimpleConverter: IFormatConverter
{
    /// <summary>
    /// Преобразует массив байт в последовательность символов.
    /// Предварительно проверяется кодировка.
    /// </summary>
    /// <param name="content">Массив байт.</param>
    /// <returns>Результат преобразования в последовательность символов.</returns>
    public string Convert(byte[] content)
    {
        if (content == null)
        {
            throw new ArgumentNullException(nameof(content));
        }

        try
        {
            return content is { Length: > 0 }
                ? DecodeContent(content)
                : "";
        }
        catch (Exception ex)
        {
            throw new Exception("Не удалось преобразовать массив байт в текст", ex);
        }
    }

    private static string DecodeContent(byte[] content)
    {
        if (!EncodingChecker.IsUtf8(content))
        {
            return Encoding.GetEncoding(1251).GetString(content);
        }

        return Encoding.UTF8.GetString(content);
    }
}
