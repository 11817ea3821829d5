/*
 * Decodes Base64 text to bytes and accepts data-URI strings by dropping everything up to the first
 * comma; null or empty input returns null.
 */
namespace Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Converter;
public class Base64DataConverter
{
    public static byte[] ConvertBase64StringToBytes(string base64String)
    {
        if (string.IsNullOrEmpty(base64String))
            return null;
        if (base64String.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
        {
            int commaIndex = base64String.IndexOf(',');
            // With no comma, or nothing after it, the whole string is decoded as is.
            if (commaIndex > 0 && commaIndex < base64String.Length - 1)
            {
                string base64Data = base64String.Substring(commaIndex + 1);
                return Convert.FromBase64String(base64Data);
            }
        }
        return Convert.FromBase64String(base64String);
    }
}
