/*
 * Carries one attribute row, each property tagged by a Column attribute; it holds the same columns
 * as the Mode8 attribute row except _ID_NATURE, listed in a different order.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutAttributeMode1OutputDto
{
    [Column("_ID")] 
    public int Id { get; set; }

    [Column("_NAME")] 
    public string? Name { get; set; }

    /// <summary>
    /// Uses the AttributeTypes enum, so an unset value holds the enum's zero value.
    /// </summary>
    [Column("_ATTRTYPE")] 
    public AttributeTypes AttrType { get; set; }

    [Column("_DEFAULT")] 
    public string? Default { get; set; }

    [Column("_LIST")] 
    public string? List { get; set; }

    [Column("_ACCESSLEVEL")] 
    public int AccessLevel { get; set; }

    [Column("_ONLYLISTITEMS")] 
    public int OnlyListItems { get; set; }

    [Column("_SYSTEM")] 
    public int System { get; set; }
}
