/*
 * Edge rows of an object tree: each row ties a parent id to a child id through the id of the link
 * between them.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;


public class GetFullTreeOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }

    [Column("_ID_PARENT")]
    public int IdParent { get; set; }

    [Column("_ID_CHILD")]
    public int IdChild { get; set; }
}

/// <summary>
/// Same three edge columns, plus the GUID of each end as a string next to its integer id.
/// </summary>
public class V3_GetFullTreeOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }

    [Column("_ID_PARENT")]
    public int IdParent { get; set; }

    [Column("_ID_CHILD")]
    public int IdChild { get; set; }

    [Column("_PARENT_GUID")]
    public string ParentGuid { get; set; }

    [Column("_CHILD_GUID")]
    public string ChildGuid { get; set; }
}
