/*
 * Raw marker content as a byte array, keyed by the marker-element relation id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerContentOutputDto
{
    [Column("_MARKERCONTENT")]
    public byte[] MarkerContent { get; set; }

    [Column("_ID")]
    public int RelationMarkerElementId { get;set; }
}
