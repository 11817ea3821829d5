/*
 * Picks an IFormatConverter from the requested output format and the file extension. PlainText
 * goes straight to SimpleConverter whatever the extension. For other formats the lowercased
 * extension is matched, so ".XML" with Json yields XmlToJsonConverter. Any unmatched extension or
 * format falls back to JsonToJsonConverter.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Entities;

internal class ConverterFactory : IConverterFactory
{
    public IFormatConverter CreateConverter(string fileExtension = "",
        FormatEnum outputFormat = FormatEnum.PlainText)
    {
        if (outputFormat == FormatEnum.PlainText)
        {
            return new SimpleConverter();
        }

        return fileExtension.ToLower() switch
        {
            ".ini" when outputFormat == FormatEnum.Json
                => new IniToJsonConverter(),

            ".xml" when outputFormat == FormatEnum.Json
                => new XmlToJsonConverter(),

            ".lld" when outputFormat == FormatEnum.Json
                => new XmlToJsonConverter(),

            ".json" when outputFormat == FormatEnum.Json
                => new JsonToJsonConverter(),

            ".txt" when outputFormat == FormatEnum.Json
                => new JsonToJsonConverter(),

            _ => new JsonToJsonConverter(),
        };
    }
}
