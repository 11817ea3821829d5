/*
 * Carries every column of GetAllTypeLinksOutputDto plus int ids for the parent, child and link
 * types and flags for mapped, structural and ordered links. Several properties take longer names
 * than in that class, such as ParentTypeName for _PARENT and MultiplicityRule for _RULE.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetAllTypeLinksOutputDto_V4
{
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Each type name column has a matching id column here, e.g. _ID_PARENT beside _PARENT.
    /// </summary>
    [Column("_ID_PARENT")]
    public int ParentTypeId { get; set; }

    [Column("_PARENT")]
    public string ParentTypeName { get; set; }

    [Column("_ID_CHILD")]
    public int ChildTypeId { get; set; }

    [Column("_CHILD")]
    public string ChildTypeName { get; set; }

    [Column("_CHILD_ALIAS")]
    public string ChildTypeAlias { get; set; }

    [Column("_ID_LINK")]
    public int LinkTypeId { get; set; }

    [Column("_LINK")]
    public string LinkTypeName { get; set; }

    [Column("_LINK_ALIAS")]
    public string LinkTypeAlias { get; set; }

    [Column("_IS_QUANTITY")]
    public short IsQuantity { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }

    [Column("_RULE")]
    public TypesLinkRules MultiplicityRule { get; set; }

    /// <summary>
    /// IsTransferRights reads _IS_TRANS_RIGHT as a short, the same column that
    /// GetAllTypeLinksOutputDto maps to IsTransRight.
    /// </summary>
    [Column("_IS_TRANS_RIGHT")]
    public short IsTransferRights { get; set; }

    [Column("_LINKS_META_TYPE")]
    public LinksMetaTypes LinksMetaType { get; set; }
    
    /// <summary>
    /// Node belongs to Mapped Type?
    /// </summary>
    [Column("_IS_MAPPED")]
    public bool IsMapped { get; set; }

    /// <summary>
    /// IsMapped above is a bool, while IsStructural and IsOrdered below stay shorts, unlike the
    /// bools GetAllTypeParentsOutputDto_V4 uses for the same columns.
    /// </summary>
    [Column("_ON_CREATE_VERSION")]
    public TypesLinkActionsOnCreateVersion OnCreateVersion { get; set; }

    [Column("_ON_CREATE_COPY")]
    public TypesLinkActionsOnCreateCopy OnCreateCopy { get; set; }

    /// <summary>
    /// Is Structural Link?
    /// </summary>
    [Column("_IS_STRUCTURAL")]
    public short IsStructural { get; set; }

    /// <summary>
    /// Is Ordered Link?
    /// </summary>
    [Column("_IS_ORDERED")]
    public short IsOrdered { get; set; }
}
