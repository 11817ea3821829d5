/*
 * Chooses which format converter to hand back, based on the requested output format and the source
 * file's extension. PlainText always gets a SimpleConverter, whatever the extension.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Entities;

internal class ConverterFactory : IConverterFactory
{
    public IFormatConverter CreateConverter(string fileExtension = "", FormatEnum outputFormat = FormatEnum.PlainText)
    {
        if (outputFormat == FormatEnum.PlainText)
        {
            return new SimpleConverter();
        }
        else
        {
            // The extension is lowercased first, so ".XML" with Json gives an XmlToJsonConverter.
            // Any other extension, and any non-PlainText format other than Json, falls through to
            // JsonToJsonConverter. A null fileExtension passed explicitly throws here.
            return fileExtension.ToLower() switch
            {
                ".ini" when outputFormat == FormatEnum.Json => new IniToJsonConverter(),
                ".xml" when outputFormat == FormatEnum.Json => new XmlToJsonConverter(),
                ".lld" when outputFormat == FormatEnum.Json => new XmlToJsonConverter(),
                ".json" when outputFormat == FormatEnum.Json => new JsonToJsonConverter(),
                ".txt" when outputFormat == FormatEnum.Json => new JsonToJsonConverter(),
                _ => new JsonToJsonConverter()
            };
        }
    }
}
