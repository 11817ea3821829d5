/*
 * A marker value on a parent-to-child type link, identified by _TYPESTYPESID. It matches
 * GetMarkerTypeLinkAttributesOutputDto except for the missing attribute name and its own relation
 * id column: parent and child type names, a parent document bool, the link type name and the
 * element id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerTypeLinksOutputDto
{
    [Column("_MARKERID")]
    public int MarkerId { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_TYPESTYPESID")]
    public int RelationTypeLinkId { get; set; }

    [Column("_PARENTTYPENAME")]
    public string ParentTypeName { get; set; }

    [Column("_ISPARENTDOCUMENT")]
    public bool ParentTypeIsDocument { get; set; }

    [Column("_CHILDTYPENAME")]
    public string ChildTypeName { get; set; }

    [Column("_LINKTYPENAME")]
    public string LinkTypeName { get; set; }

    [Column("_MARKERVALUE")]
    public string MarkerValue { get; set; }

    [Column("_ID")]
    public int ElementId { get; set; }
}
