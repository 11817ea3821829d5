/*
 * One attribute row with id, name and type; _ATTR_TYPE is typed as the AttributeTypes enum rather
 * than a raw int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using Welletec.Plm.Common.Mapping;

    public class GetEffTypeAttributesOutputDto
    {
        [Column("_ATTR_ID")]
        public int AttrId { get; set; }

        [Column("_ATTR_NAME")]
        public string AttrName { get; set; }

        [Column("_ATTR_TYPE")]
        public AttributeTypes AttrType { get; set; }
    }
}
