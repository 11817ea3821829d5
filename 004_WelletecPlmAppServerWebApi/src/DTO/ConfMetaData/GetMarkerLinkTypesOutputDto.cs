/*
 * A marker value on a link type: marker id and type, the link type's id, its name and inverse
 * name, the value, and the element id read from _ID.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerLinkTypesOutputDto
{
    [Column("_MARKERID")]
    public int MarkerId { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_LINKTYPEID")]
    public int LinkTypeId { get; set; }

    [Column("_LINKTYPENAME")]
    public string LinkTypeName { get; set; }

    [Column("_LINKTYPEINVERSENAME")]
    public string LinkTypeInverseName { get; set; }

    [Column("_MARKERVALUE")]
    public string MarkerValue { get; set; }

    [Column("_ID")]
    public int ElementId { get;set; }
}
