/*
 * Defines a request shape and its matching result row for fetching objects linked to a set of
 * objects. The input class carries plain properties with no Column attributes. The output class
 * binds every property to a result column and adds link, parent, child, unit and measure fields.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjectsForObjectsInputDto
{
    /// <summary>
    /// ObjectsIds and LinksTypesIds are single strings, not collections, so any list of ids must
    /// already be packed into one string by the caller. This class does no splitting or validation.
    /// </summary>
    public string ObjectsIds { get; set; }
    public string LinksTypesIds { get; set; }
    /// <summary>
    /// Left unset, Inverse is false.
    /// </summary>
    public bool Inverse { get; set; }
}

public class GetLinkedObjectsForObjectsOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }

    [Column("_ID_PARENT")]
    public int IdParent { get; set; }

    [Column("_ID_CHILD")]
    public int IdChild { get; set; }

    [Column("_ID_LINK_TYPE")]
    public int IdLinkType { get; set; }

    [Column("_LINK_TYPE_NAME")]
    public string LinkTypeName { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [Column("_UNIT")]
    public string Unit { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }

    [Column("_MIN_CALC")]
    public double MinCalc { get; set; }

    [Column("_MAX_CALC")]
    public double MaxCalc { get; set; }

    [Column("_GUID")]
    public string Guid { get; set; }
}
