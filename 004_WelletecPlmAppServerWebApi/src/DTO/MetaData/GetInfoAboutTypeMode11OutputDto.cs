/*
 * Carries one link row for a type: the linked type and the link name, an int direction, a
 * link-type id, an inverse name, optional icon bytes, and int order and kind columns, each tagged
 * by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutTypeMode11OutputDto
{
    [Column("_TYPE")]
    public string? Type { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_DIRECTION")]
    public int Direction { get; set; }

    [Column("_ID_LINKTYPE")]
    public int IdLinkType { get; set; }

    [Column("_INVERSENAME")]
    public string? InverseName { get; set; }

    [Column("_LINKICON")]
    public byte[]? LinkIcon { get; set; }

    [Column("_LINKORDER")]
    public int LinkOrder { get; set; }

    [Column("_LINKKIND")]
    public int LinkKind { get; set; }
}
