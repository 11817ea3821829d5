/*
 * One image attribute with id, name, type and raw image bytes; Type maps _ATTRTYPE to int, not to
 * AttributeTypes as the other attribute rows do.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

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
