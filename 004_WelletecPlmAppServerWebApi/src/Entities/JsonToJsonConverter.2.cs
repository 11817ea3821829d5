/*
 * Re-formats JSON bytes. After the same UTF-8 or code page 1251 decoding used by the other
 * converters, the text is parsed into an untyped object and serialized again, indented and with
 * relaxed escaping, so the content stays the same but the layout is normalized. ConverterFactory
 * also routes .txt and unknown extensions here, so such files fail with a wrapped exception unless
 * they hold valid JSON. Null and empty input raise argument exceptions outside the try block.
 */
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using Welletec.Plm.AppServer.WebApi.Utilities;

namespace Welletec.Plm.AppServer.WebApi.Entities;

internal class JsonToJsonConverter : IFormatConverter
{
    /// <summary>
    /// Преобразует массив байт в json
    /// Предварительно проверяется кодировка
    /// </summary>
    /// <param name="content">Массив байт</param>
    /// <returns>Результат преобразования в json формат</returns>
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
            var json = JsonSerializer.Deserialize<object>(DecodeContent(content));

            var options = new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                WriteIndented = true
            };

            return JsonSerializer.Serialize(json, options);
        }
        catch (Exception ex)
        {
            throw new Exception("Не удалось преобразовать содержимое в json", ex);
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
