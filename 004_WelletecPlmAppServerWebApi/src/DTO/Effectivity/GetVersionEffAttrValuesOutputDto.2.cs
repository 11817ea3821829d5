/*
 * Holds one attribute value of a version's eff entry: the eff id, type id and type name, the
 * attribute id, name and AttributeTypes kind, and the value as text, matching the occurrence
 * variant field for field.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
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
