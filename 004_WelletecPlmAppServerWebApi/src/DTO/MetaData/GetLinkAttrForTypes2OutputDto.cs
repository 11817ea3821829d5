/*
 * Holds one link attribute row: id, name, attribute type, default and list strings, and integer
 * columns for system, access level, list-only input, mapping, and what happens on version or copy
 * creation. The enum import is used only by AttrType.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetLinkAttrForTypes2OutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    /// <summary>
    /// Typed as the AttributeTypes enum rather than int, so the _ATTRTYPE value reaches callers as
    /// that enum.
    /// </summary>
    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_DEFAULT")]
    public string? Default { get; set; }

    [Column("_LIST")]
    public string? List { get; set; }

    [Column("_SYSTEM")]
    public int System { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_ONLYLISTITEMS")]
    public int OnlyListItems { get; set; }

    [Column("_IS_MAP_BO")]
    public int IsMapBo { get; set; }

    [Column("_ON_CREATE_VERSION")]
    public int OnCreateVersion { get; set; }

    [Column("_ON_CREATE_COPY")]
    public int OnCreateCopy { get; set; }
}
