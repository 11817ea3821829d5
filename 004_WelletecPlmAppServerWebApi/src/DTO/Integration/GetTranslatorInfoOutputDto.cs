/*
 * Full record of one translator. It has the same id, name, description, direction and language
 * columns as the translator listing, plus its content as a byte array from _CONTENT.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetTranslatorInfoOutputDto
    {
        [ColumnAttribute("_ID")]
        public int Id { get; set; }

        [ColumnAttribute("_NAME")]
        public string Name { get; set; }

        [ColumnAttribute("_DESCRIPTION")]
        public string Description { get; set; }

        [ColumnAttribute("_DIRECTION")]
        public ProxyTranslatorDirectionTypes DirectionType { get; set; }

        [ColumnAttribute("_LANG")]
        public ProxyTranslatorLanguageTypes LanguageType { get; set; }

        [ColumnAttribute("_CONTENT")]
        public byte[] Content { get; set; }
    }
}
