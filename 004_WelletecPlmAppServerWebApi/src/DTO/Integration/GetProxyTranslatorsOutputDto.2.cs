/*
 * Output row for a proxy's translators. DirectionType and LanguageType are plain ints whose values
 * are not interpreted here.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetProxyTranslatorsOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_DESCRIPTION")]
        public string Description { get; set; }
        [Column("_DIRECTION")]
        public int DirectionType { get; set; }
        [Column("_LANG")]
        public int LanguageType { get; set; }
    }
}
