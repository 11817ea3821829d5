/*
 * One link in a tree, given as the link id, the parent and child ids, and the GUIDs of parent and
 * child.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V3_GetFullTreeOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }

    [Column("_ID_PARENT")]
    public int IdParent { get; set; }

    [Column("_ID_CHILD")]
    public int IdChild { get; set; }

    [Column("_PARENT_GUID")]
    public string? ParentGuid { get; set; }

    [Column("_CHILD_GUID")]
    public string? ChildGuid { get; set; }
}
