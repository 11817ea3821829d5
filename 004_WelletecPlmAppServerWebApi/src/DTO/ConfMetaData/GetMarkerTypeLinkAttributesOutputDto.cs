/*
 * A marker value on an attribute of a parent-to-child type link, identified by
 * _TYPESANDLINKATTRID. The parent and child types, the attribute and the link type are all given
 * by name, and only the parent side carries a document flag, held as bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerTypeLinkAttributesOutputDto
{
    [Column("_MARKERID")]
    public int MarkerId { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_TYPESANDLINKATTRID")]
    public int RelationTypeLinkAttributeId { get; set; }

    [Column("_PARENTTYPENAME")]
    public string ParentTypeName { get; set; }

    [Column("_ISPARENTDOCUMENT")]
    public bool ParentTypeIsDocument { get; set; }

    [Column("_CHILDTYPENAME")]
    public string ChildTypeName { get; set; }

    [Column("_ATTRIBUTENAME")]
    public string AttributeName { get; set; }

    [Column("_LINKTYPENAME")]
    public string LinkTypeName { get; set; }

    [Column("_MARKERVALUE")]
    public string MarkerValue { get; set; }

    [Column("_ID")]
    public int ElementId { get; set; }
}
