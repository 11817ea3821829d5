/*
 * Carries one attribute-definition row, each property tagged by a Column attribute;
 * GetAttributeList2OutputDto holds the same nine columns with the same property names and types.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode8outputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    /// <summary>
    /// Typed as the AttributeTypes enum, so an unset value is that enum's zero value.
    /// </summary>
    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_DEFAULT")]
    public string? Default { get; set; }

    [Column("_LIST")]
    public string? List { get; set; }

    [Column("_SYSTEM")]
    public int System { get; set; }

    [Column("_ONLYLISTITEMS")]
    public int OnlyListItems { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_ID_NATURE")]
    public string? IdNature { get; set; }
}
