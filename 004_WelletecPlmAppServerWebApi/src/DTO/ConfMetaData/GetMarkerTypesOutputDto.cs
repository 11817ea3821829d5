/*
 * A marker value placed directly on a type: marker id and type, the type's id, its name and a bool
 * document flag, the value, and the element id from _ID.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerTypesOutputDto
{
    [Column("_MARKERID")]
    public int MarkerId { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_TYPEID")]
    public int TypeId { get; set; }

    [Column("_TYPENAME")]
    public string TypeName { get; set; }

    [Column("_ISDOCUMENT")]
    public bool IsDocument { get; set; }

    [Column("_MARKERVALUE")]
    public string MarkerValue { get; set; }

    [Column("_ID")]
    public int ElementId { get; set; }
}
