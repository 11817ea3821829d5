/*
 * Declares a factory that picks a format converter from a file extension and a target FormatEnum.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
    internal interface IConverterFactory
    {
        IFormatConverter CreateConverter(string fileExtension, FormatEnum outputFormat);
    }
}
