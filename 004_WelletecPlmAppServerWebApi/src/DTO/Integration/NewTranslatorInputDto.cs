/*
 * Request to add a translator to the proxy given by ProxyId, with a name, a description, direction
 * and language enums, and its running code as bytes.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class NewTranslatorInputDto
    {
        public int ProxyId { get; set; }

        public string TranslatorName { get; set; }

        public string Description { get; set; }

        public ProxyTranslatorDirectionTypes DirectionType { get; set; }

        public ProxyTranslatorLanguageTypes LanguageType { get; set; }

        public byte[] RunningCode { get; set; }
    }
}
