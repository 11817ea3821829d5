/*
 * Output formats that the converter factory takes: PlainText is 0 and therefore the default, and
 * Json is 1.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum FormatEnum
    {
        PlainText = 0,
        Json = 1
    }
}
