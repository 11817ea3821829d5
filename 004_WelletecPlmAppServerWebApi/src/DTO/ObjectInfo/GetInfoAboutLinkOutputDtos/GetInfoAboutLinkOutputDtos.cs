/*
 * Row shapes for a link query that returns two kinds of rows, Mode1 and Mode2, each in three
 * variants that read the same result-set columns. Each property is filled from the column named in
 * its attribute. This lets the variants rename properties, reorder them or change nullability
 * without changing which column is read. Mode1 rows describe a link's type name, quantity bounds
 * and measure and unit pairs. Mode2 rows describe a link together with its parent and child
 * versions.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutLinkOutputDtos
{
    /// <summary>
    /// Quantity bounds are double? so a row can leave either bound empty, while the measure and
    /// unit identifiers are read as strings rather than numbers.
    /// </summary>
    public class GetInfoAboutLinkMode1OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }
        [Column("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }
        [Column("_ID_MEASURE")]
        public string IdMeasure { get; set; }
        [Column("_MEASURE")]
        public string Measure { get; set; }
        [Column("_ID_UNIT")]
        public string IdUnit { get; set; }
        [Column("_UNIT")]
        public string Unit { get; set; }
    }

    /// <summary>
    /// Same columns and property names as GetInfoAboutLinkMode1OutputDto; only the text properties
    /// are annotated as nullable.
    /// </summary>
    public class V3_GetInfoAboutLinkMode1OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string? Name { get; set; }
        [Column("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }
        [Column("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }
        [Column("_ID_MEASURE")]
        public string? IdMeasure { get; set; }
        [Column("_MEASURE")]
        public string? Measure { get; set; }
        [Column("_ID_UNIT")]
        public string? IdUnit { get; set; }
        [Column("_UNIT")]
        public string? Unit { get; set; }
    }

    /// <summary>
    /// Renames the properties while keeping the columns: _ID becomes LinkId, _NAME becomes
    /// LinkTypeName, and the measure and unit identifiers become MeasureGuid and UnitGuid. It also
    /// reads the extra _LINK_ORDER column.
    /// </summary>
    public class GetInfoAboutLinkMode1OutputDto_V4
    {
        [Column("_ID")]
        public int LinkId { get; set; }
        [Column("_NAME")]
        public string? LinkTypeName { get; set; }
        /// <summary>
        /// The quantity and order columns use ColumnNullable instead of Column, paired with their
        /// nullable property types.
        /// </summary>
        [ColumnNullable("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }
        [ColumnNullable("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }
        [Column("_ID_MEASURE")]
        public string? MeasureGuid { get; set; }
        [Column("_MEASURE")]
        public string? Measure { get; set; }
        [Column("_ID_UNIT")]
        public string? UnitGuid { get; set; }
        [Column("_UNIT")]
        public string? Unit { get; set; }
        [ColumnNullable("_LINK_ORDER")]
        public int? LinkOrder { get; set; }
    }

    public class GetInfoAboutLinkMode2OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_PARENT_TYPE")]
        public string ParentType { get; set; }
        [Column("_PARENT_PRODUCT")]
        public string ParentProduct { get; set; }
        [Column("_PARENT_VERSION")]
        public string ParentVersion { get; set; }
        [Column("_ID_CHILD")]
        public int IdChild { get; set; }
        [Column("_CHILD_TYPE")]
        public string ChildType { get; set; }
        [Column("_CHILD_PRODUCT")]
        public string ChildProduct { get; set; }
        [Column("_CHILD_VERSION")]
        public string ChildVersion { get; set; }
    }

    /// <summary>
    /// Of the text columns only _NAME is nullable here; the parent and child type, product and
    /// version stay non-nullable strings.
    /// </summary>
    public class V3_GetInfoAboutLinkMode2OutputDto
    {
        [Column("_NAME")]
        public string? Name { get; set; }
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_PARENT_TYPE")]
        public string ParentType { get; set; }
        [Column("_PARENT_PRODUCT")]
        public string ParentProduct { get; set; }
        [Column("_PARENT_VERSION")]
        public string ParentVersion { get; set; }
        [Column("_ID_CHILD")]
        public int IdChild { get; set; }
        [Column("_CHILD_TYPE")]
        public string ChildType { get; set; }
        [Column("_CHILD_PRODUCT")]
        public string ChildProduct { get; set; }
        [Column("_CHILD_VERSION")]
        public string ChildVersion { get; set; }
    }

    /// <summary>
    /// Reads the same ten Mode2 columns plus _LINK_ORDER, with _NAME placed last and exposed as
    /// LinkTypeName; IdLink, IdParent and IdChild become LinkId, ParentId and ChildId.
    /// </summary>
    public class GetInfoAboutLinkMode2OutputDto_V4
    {
        [Column("_ID_LINK")]
        public int LinkId { get; set; }
        [Column("_ID_PARENT")]
        public int ParentId { get; set; }
        [Column("_PARENT_TYPE")]
        public string ParentTypeName { get; set; }
        [Column("_PARENT_PRODUCT")]
        public string ParentProduct { get; set; }
        [Column("_PARENT_VERSION")]
        public string ParentVersion { get; set; }
        [Column("_ID_CHILD")]
        public int ChildId { get; set; }
        [Column("_CHILD_TYPE")]
        public string ChildTypeName { get; set; }
        [Column("_CHILD_PRODUCT")]
        public string ChildProduct { get; set; }
        [Column("_CHILD_VERSION")]
        public string ChildVersion { get; set; }
        [Column("_NAME")]
        public string? LinkTypeName { get; set; }
        [ColumnNullable("_LINK_ORDER")]
        public int? LinkOrder { get; set; }
    }
}
