/*
 * Output row with full translator details. It has the same first five columns as
 * GetProxyTranslatorsOutputDto, plus the translator body as a byte array in Content.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetTranslatorInfoOutputDto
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
        [Column("_CONTENT")]
        public byte[] Content { get; set; }
    }
}
