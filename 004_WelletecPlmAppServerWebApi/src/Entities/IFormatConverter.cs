/*
 * Converts a file's raw bytes into string output.
 */
namespace Welletec.Plm.AppServer.WebApi.Entities
{
	interface IFormatConverter
	{
		string Convert(byte[] content);
	}
}
