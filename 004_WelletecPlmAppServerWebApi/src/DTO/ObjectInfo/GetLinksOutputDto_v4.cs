/*
 * Holds the same link row as GetLinksOutputDto under other property names, plus an optional link
 * order.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinksOutputDto_V4
{
    [Column("_ID_LINK")]
    public int LinkId { get; set; }
        
    [Column("_LINKTYPE")]
    public string LinkTypeName { get; set; }
        
    [Column("_LINKKIND")]
    public LinkTypeKinds LinkTypeKind { get; set; }
        
    /// <summary>
    /// WhoParent carries the _FLAG integer.
    /// </summary>
    [Column("_FLAG")]
    public int WhoParent { get; set; }
    
    [ColumnNullable("_LINK_ORDER")]
    public int? LinkOrder { get; set; }
}
