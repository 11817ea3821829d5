/*
 * Result rows for a fast linked-objects query, in three shapes. Each row describes one linked
 * version: link id, version id, type, name and version text, state, lock, access level, quantity
 * bounds, and unit and measure. The V3 shape drops the document, label and calculated bounds and
 * adds the version GUID. The V4 shape restores the document flag and calculated bounds, adds
 * location and link order, and marks its optional numeric columns with ColumnNullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedFast2OutputDto
{
    /// <summary>
    /// IdLink is a string here, while V3 and V4 read _ID_LINK as an int.
    /// </summary>
    [Column("_ID_LINK")]
    public string IdLink { get; set; }

    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    /// <summary>
    /// _DOCUMENT is an int here; V4 reads the same column as the bool IsDocument.
    /// </summary>
    [Column("_DOCUMENT")]
    public int Document { get; set; }

    /// <summary>
    /// Quantity bounds are nullable doubles here but use a plain Column attribute, not
    /// ColumnNullable.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    /// <summary>
    /// Label is an integer column; LabelName carries its text, and neither appears in V3 or V4.
    /// </summary>
    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    [Column("_ID_UNIT")]
    public string? IdUnit { get; set; }

    [Column("_ID_MEASURE")]
    public string? IdMeasure { get; set; }

    [Column("_UNIT")]
    public string? Unit { get; set; }

    [Column("_MEASURE")]
    public string? Measure { get; set; }

    /// <summary>
    /// MinCalc and MaxCalc are non-nullable doubles here. V4 reads the same columns as nullable
    /// floats under ColumnNullable.
    /// </summary>
    [Column("_MIN_CALC")]
    public double MinCalc { get; set; }

    [Column("_MAX_CALC")]
    public double MaxCalc { get; set; }
}

public class V3_GetLinkedFast2OutputDto
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_ID_LINK")]
    public int LinkId { get; set; }

    [Column("_ID_TYPE")]
    public int TypeId { get; set; }

    /// <summary>
    /// V3 exposes _PRODUCT as Name, where the first shape calls it Product.
    /// </summary>
    [Column("_PRODUCT")]
    public string Name { get; set; } = default!;

    [Column("_VERSION")]
    public string Version { get; set; } = default!;

    [Column("_ID_STATE")]
    public int StateId { get; set; }

    [Column("_ID_LOCK")]
    public int LockId { get; set; }

    /// <summary>
    /// AccessLevel is read into the AccessLevels enum instead of the plain int of the first shape.
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public Enums.AccessLevels AccessLevel { get; set; }

    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ID_MEASURE")]
    public string? MeasureId { get; set; }

    [Column("_ID_UNIT")]
    public string? UnitId { get; set; }

    [Column("_UNIT")]
    public string? Unit { get; set; }

    [Column("_MEASURE")]
    public string? Measure { get; set; }

    /// <summary>
    /// _GUID gives the version GUID as a string. This shape carries it and the first shape does
    /// not.
    /// </summary>
    [Column("_GUID")]
    public string VersionGuid { get; set; } = default!;
}

public class GetLinkedFast2OutputDto_V4
{
        [Column("_ID_LINK")]
        public int LinkId { get; set; }
        
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        [Column("_ID_TYPE")]
        public int TypeId { get; set; }

        [Column("_PRODUCT")]
        public string Name { get; set; } = default!;

        [Column("_VERSION")]
        public string Version { get; set; } = default!;

        [Column("_ID_STATE")]
        public int StateId { get; set; }

        /// <summary>
        /// The same _DOCUMENT column that the first shape reads as an int is read here as a bool.
        /// </summary>
        [Column("_DOCUMENT")]
        public bool IsDocument { get; set; }

        [ColumnNullable("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [ColumnNullable("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        [Column("_ACCESSLEVEL")]
        public Enums.AccessLevels AccessLevel { get; set; }

        [Column("_ID_LOCK")]
        public int LockId { get; set; }

        [Column("_ID_UNIT")]
        public string? UnitId { get; set; }

        [Column("_ID_MEASURE")]
        public string? MeasureId { get; set; }

        [Column("_UNIT")]
        public string? Unit { get; set; }

        [Column("_MEASURE")]
        public string? Measure { get; set; }

        /// <summary>
        /// Calculated bounds are floats here, which hold less precision than the doubles used for
        /// the same columns in the first shape.
        /// </summary>
        [ColumnNullable("_MIN_CALC")]
        public float? MinCalc { get; set; }

        [ColumnNullable("_MAX_CALC")]
        public float? MaxCalc { get; set; }

        [Column("_GUID")]
        public string VersionGuid { get; set; } = default!;
        
        /// <summary>
        /// Location is non-nullable and starts as default!, like the other required strings in this
        /// class.
        /// </summary>
        [Column("_OBJECT_LOCATION")]
        public string Location { get; set; } = default!;
        
        /// <summary>
        /// LinkOrder is an int? under ColumnNullable, so a link without an order value has null.
        /// </summary>
        [ColumnNullable("_LINK_ORDER")]
        public int? LinkOrder { get; set; }
}
