/*
 * One marker value set on an attribute: marker id and type, the attribute's id and name, the
 * value, and _ID, which here is stored as ElementId.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerAttributesOutputDto
{
    [Column("_MARKERID")]
    public int MarkerId { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_ATTRIBUTEID")]
    public int AttributeId { get; set; }

    [Column("_ATTRIBUTENAME")]
    public string AttributeName { get; set; }

    [Column("_MARKERVALUE")]
    public string MarkerValue { get; set; }

    [Column("_ID")]
    public int ElementId { get;set; }
}
