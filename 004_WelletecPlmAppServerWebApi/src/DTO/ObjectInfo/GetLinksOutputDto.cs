/*
 * Holds one link row of an object: link id, link type name, its kind as LinkTypeKinds and an
 * integer from _FLAG.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinksOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }
        
    [Column("_LINKTYPE")]
    public string LinkType { get; set; }
        
    [Column("_LINKKIND")]
    public LinkTypeKinds LinkKind { get; set; }
        
    [Column("_FLAG")]
    public int Flag { get; set; }
}
