/*
 * One row of type links: an id, names for parent, child and link, aliases for child and link, and
 * the link's rule, flags and actions.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetAllTypeLinksOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_PARENT")]
    public string Parent { get; set; }

    [Column("_CHILD")]
    public string Child { get; set; }

    [Column("_CHILD_ALIAS")]
    public string ChildAlias { get; set; }

    [Column("_LINK")]
    public string Link { get; set; }

    [Column("_LINK_ALIAS")]
    public string LinkAlias { get; set; }

    /// <summary>
    /// IsQuantity and IsTransRight are shorts, so each holds a number rather than true or false.
    /// </summary>
    [Column("_IS_QUANTITY")]
    public short IsQuantity { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }

    /// <summary>
    /// The multiplicity rule, meta type and the actions on version and on copy are all typed as
    /// enums from the Enums namespace.
    /// </summary>
    [Column("_RULE")]
    public TypesLinkRules Rule { get; set; }

    [Column("_IS_TRANS_RIGHT")]
    public short IsTransRight { get; set; }

    [Column("_LINKS_META_TYPE")]
    public LinksMetaTypes LinksMetaType { get; set; }

    [Column("_ON_CREATE_VERSION")]
    public TypesLinkActionsOnCreateVersion OnCreateVersion { get; set; }

    [Column("_ON_CREATE_COPY")]
    public TypesLinkActionsOnCreateCopy OnCreateCopy { get; set; }
}
