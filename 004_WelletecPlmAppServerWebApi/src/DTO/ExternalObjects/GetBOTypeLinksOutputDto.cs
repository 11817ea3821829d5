/*
 * Holds one link between a parent type and a child type, each given by id and name, with the
 * child's alias, the link type's id, name and alias, and a quantity flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOTypeLinksOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    [Column("_ID_PARENT")]
    public int IdParent { get; set; }
    [Column("_PARENT_NAME")]
    public string ParentName { get; set; }
    [Column("_ID_CHILD")]
    public int IdChild { get; set; }
    [Column("_CHILD_NAME")]
    public string ChildName { get; set; }
    [Column("_CHILD_ALIAS")]
    public string ChildAlias { get; set; }
    /// <summary>
    /// IdLinkType is the id of the link type whose name and alias are held in LinkName and
    /// LinkAlias.
    /// </summary>
    [Column("_ID_LINK_TYPE")]
    public int IdLinkType { get; set; }
    [Column("_LINK_NAME")]
    public string LinkName { get; set; }
    [Column("_LINK_ALIAS")]
    public string LinkAlias { get; set; }
    [Column("_IS_QUANTITY")]
    public bool IsQuantity { get; set; }
}
