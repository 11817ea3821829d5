/*
 * Request to change the translator given by Id: its name, description, direction and language
 * enums, and its running code bytes; unlike the create request, it carries no ProxyId.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class UpdateTranslatorInputDto
    {
        public int Id { get; set; }

        public string TranslatorName { get; set; }

        public string Description { get; set; }

        public ProxyTranslatorDirectionTypes DirectionType { get; set; }

        public ProxyTranslatorLanguageTypes LanguageType { get; set; }

        public byte[] RunningCode { get; set; }
    }
}
