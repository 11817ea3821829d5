/*
 * Row listing one proxy translator: its id, name and description, plus the _DIRECTION and _LANG
 * columns, which are typed as the ProxyTranslatorDirectionTypes and ProxyTranslatorLanguageTypes
 * enums.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetProxyTranslatorsOutputDto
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
    }
}
