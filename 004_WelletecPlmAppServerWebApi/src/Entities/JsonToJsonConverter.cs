using Welletec.Plm.AppServer.WebApi.Utilities;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.Entities;

/// <summary>
///     Класс для конвертирования содержимого в формат json
/// </summary>
internal class JsonToJsonConverter : IFormatConverter
{
    /// <summary>
    ///     Конвертирует содержимое файла в json формат, т.е. парсит содержимое и
    //      собирает его вновь, но отформатированным по нашим предпочтениям
    /// </summary>
    /// <param name="content">Содержимое файла</param>
    /// <exception cref="ArgumentNullException">Переданное в метод содержимое файла равно null</exception>
    /// <exception cref="ArgumentOutOfRangeException">Переданное в метод содержимое файла не содержит байты</exception>
    /// <exception cref="Exception">
    ///     Произошла ошибка при преобразовании переданного массива байт в виде строки в
    //      формат json
    /// </exception>
    public string Convert(byte[] content)
    {
        if (content == null)
        {
            throw new ArgumentNullException(nameof(content));
        }

        if (content.Length == 0)
        {
            throw new ArgumentOutOfRangeException(nameof(content));
        }

        try
        {
            string decodedText = DecodeContent(content);

            // Deserializing to dynamic yields a JsonElement, so serializing it again writes the
            // same structure, only re-indented; invalid JSON throws and is wrapped below.
            dynamic? dynamicJson = JsonSerializer.Deserialize<dynamic>(decodedText);
            // Relaxed escaping keeps non-ASCII text readable in the output.
            var options = new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                WriteIndented = true
            };
            return JsonSerializer.Serialize(dynamicJson, options);
        }
        catch (Exception ex)
        {
            throw new Exception("Не удалось преобразовать содержимое в json", ex);
        }
    }

    /// <summary>
    ///     Декодирует содержимое json файла из массива байт
    /// </summary>
    /// <param name="content">Содержимое файла</param>
    private static string DecodeContent(byte[] content)
    {
        // Non-UTF-8 bytes are read as code page 1251, which needs the code-pages provider on .NET
        // 8.
        if (!EncodingChecker.IsUtf8(content))
        {
            return Encoding.GetEncoding(1251).GetString(content);
        }

        return Encoding.UTF8.GetString(content);
    }
}
