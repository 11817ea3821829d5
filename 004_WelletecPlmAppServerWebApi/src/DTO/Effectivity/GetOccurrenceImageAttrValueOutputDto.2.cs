/*
 * Holds an image attribute's id, name, integer attribute type and raw image bytes, each tagged
 * with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class GetOccurrenceImageAttrValueOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_ATTRTYPE")]
        public int Type { get; set; }
        [Column("_IMAGE")]
        public byte[] Image { get; set; }
    }
}
