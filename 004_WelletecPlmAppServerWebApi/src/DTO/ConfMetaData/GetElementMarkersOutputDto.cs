/*
 * Ties one marker to an element: marker id, type, name and value, with the _ID column landing in
 * RelationMarkerElementId.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetElementMarkersOutputDto
{
    [Column("_MARKERID")]
    public int MarkerId { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_MARKERNAME")]
    public string MarkerName { get; set; }

    [Column("_MARKERVALUE")]
    public string MarkerValue { get; set; }

    [Column("_ID")]
    public int RelationMarkerElementId { get;set; }
}
