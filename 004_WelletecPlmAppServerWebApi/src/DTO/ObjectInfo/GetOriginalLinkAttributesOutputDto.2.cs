/*
 * Has the same layout as the version attribute row, but is keyed by _ID_LINK instead of
 * _ID_VERSION, so each row describes an attribute of a link. It carries the current and original
 * values, unit, measure and base value, with the type held as the AttributeTypes enum.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetOriginalLinkAttributesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        [Column("_ATTR_ID")]
        public int AttrId { get; set; }
        [Column("_ATTR_NAME")]
        public string AttrName { get; set; }
        [Column("_ATTR_TYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_IS_SYSTEM")]
        public int IsSystem { get; set; }
        [Column("_VALUE")]
        public string Value { get; set; }
        [Column("_ORIGINAL_VALUE")]
        public string OriginalValue { get; set; }
        [Column("_ID_UNIT")]
        public string IdUnit { get; set; }
        [Column("_UNIT")]
        public string Unit { get; set; }
        [Column("_ID_MEASURE")]
        public string IdMeasure { get; set; }
        [Column("_MEASURE")]
        public string Measure { get; set; }
        [Column("_BASE_VALUE")]
        public string BaseValue { get; set; }
    }
}
