/*
 * A marker value on a type and state pairing, identified by _TYPESTATEID, with the type given by
 * name and an _ISDOCUMENT bool and the state by name. It mirrors GetMarkerTypeAttributesOutputDto
 * with a state in place of an attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerTypeStatesOutputDto
{
    [Column("_MARKERID")]
    public int MarkerId { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_TYPESTATEID")]
    public int RelationTypeStateId { get; set; }

    [Column("_TYPENAME")]
    public string TypeName { get; set; }

    [Column("_ISDOCUMENT")]
    public bool TypeIsDocument { get; set; }

    [Column("_STATENAME")]
    public string StateName { get; set; }

    [Column("_MARKERVALUE")]
    public string MarkerValue { get; set; }

    [Column("_ID")]
    public int ElementId { get; set; }
}
