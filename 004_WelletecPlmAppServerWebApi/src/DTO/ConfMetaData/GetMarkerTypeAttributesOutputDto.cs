/*
 * A marker value on a type and attribute pairing, identified by _TYPESATTRID. The type is given by
 * name plus an _ISDOCUMENT bool, unlike the short IsDocument of the type rows, and the attribute
 * is given by name only.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerTypeAttributesOutputDto
{
    [Column("_MARKERID")]
    public int MarkerId { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_TYPESATTRID")]
    public int RelationTypeAttributeId { get; set; }

    [Column("_TYPENAME")]
    public string TypeName { get; set; }

    [Column("_ISDOCUMENT")]
    public bool TypeIsDocument { get; set; }

    [Column("_ATTRNAME")]
    public string AttributeName { get; set; }

    [Column("_MARKERVALUE")]
    public string MarkerValue { get; set; }

    [Column("_ID")]
    public int ElementId { get; set; }
}
