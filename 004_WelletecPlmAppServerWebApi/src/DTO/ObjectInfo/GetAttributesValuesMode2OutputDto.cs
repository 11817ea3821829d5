/*
 * Mode2 result row: the inherited attribute-value columns plus the link id read from _ID_LINK.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetAttributesValuesMode2OutputDto : GetAttributesValuesOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }
}
