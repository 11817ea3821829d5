/*
 * Picks an IFormatConverter from a file extension and a target FormatEnum.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
	interface IConverterFactory
	{
		IFormatConverter CreateConverter(string fileExtension, FormatEnum outputFormat);
	}
}
