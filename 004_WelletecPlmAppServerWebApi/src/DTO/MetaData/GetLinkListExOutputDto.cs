/*
 * Holds one link-type row between two types: each side's id and name, an alias for the second side
 * only, the link type's id, name, inverse name, kind and alias, and integer columns from
 * _DIRECTION through _LINKS_META_TYPE. The string in each Column attribute, not the property name,
 * names the source column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetLinkListExOutputDto
{
    /// <summary>
    /// Side 1 carries only an id and a name; only side 2 has an alias column.
    /// </summary>
    [Column("_TYPE_ID_1")]
    public int TypeId1 { get; set; }

    [Column("_TYPE_NAME_1")]
    public string? TypeName1 { get; set; }

    [Column("_TYPE_ID_2")]
    public int TypeId2 { get; set; }

    [Column("_TYPE_NAME_2")]
    public string? TypeName2 { get; set; }

    [Column("_TYPE_ALIAS_2")]
    public string? TypeAlias2 { get; set; }

    [Column("_ID_LINKTYPE")]
    public int IdLinkType { get; set; }

    [Column("_LINKTYPE")]
    public string? LinkType { get; set; }

    [Column("_INVERSENAME")]
    public string? InverseName { get; set; }

    [Column("_LINKKIND")]
    public int LinkKind { get; set; }

    [Column("_LINK_ALIAS")]
    public string? LinkAlias { get; set; }

    [Column("_DIRECTION")]
    public int Direction { get; set; }

    [Column("_IS_QUANTITY")]
    public int IsQuantity { get; set; }

    [Column("_IS_MAP_BO")]
    public int IsMapBo { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }

    [Column("_RULE")]
    public int Rule { get; set; }

    [Column("_IS_TRANS_RIGHT")]
    public int IsTransRight { get; set; }

    /// <summary>
    /// The property name LinkMetaType drops the plural used in the column string _LINKS_META_TYPE.
    /// </summary>
    [Column("_LINKS_META_TYPE")]
    public int LinkMetaType { get; set; }
}
