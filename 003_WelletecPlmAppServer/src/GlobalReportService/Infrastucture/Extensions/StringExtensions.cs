namespace Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Extensions;
public static class StringExtensions
{
    public static string EscapeXml(this string value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;

        // The ampersand is replaced first so entities produced by later replacements are not
        // escaped again. For example, a<b gives a&lt;b.
        return value
            .Replace("&", "&amp;")
            .Replace("<", "&lt;")
            .Replace(">", "&gt;")
            .Replace("\"", "&quot;")
            .Replace("'", "&apos;");
    }
}
