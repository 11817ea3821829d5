/*
 * One effectivity attribute value on a version: effectivity id, type id and name, attribute id,
 * name and AttributeTypes type, and the value as text, with the same columns as the link and
 * occurrence rows.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using Welletec.Plm.Common.Mapping;

    public class GetVersionEffAttrValuesOutputDto
    {
        [Column("_EFF_ID")]
        public int EffId { get; set; }

        [Column("_EFF_TYPE_ID")]
        public int EffTypeId { get; set; }

        [Column("_EFF_TYPE_NAME")]
        public string EffTypeName { get; set; }

        [Column("_ATTR_ID")]
        public int AttrId { get; set; }

        [Column("_ATTR_NAME")]
        public string AttrName { get; set; }

        [Column("_ATTR_TYPE")]
        public AttributeTypes AttrType { get; set; }

        [Column("_ATTR_VALUE")]
        public string AttrValue { get; set; }
    }
}
