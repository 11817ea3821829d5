/*
 * Output formats that IConverterFactory can target: plain text or JSON.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum FormatEnum
	{
		PlainText = 0,
		Json = 1
	}
}
