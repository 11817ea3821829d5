/*
 * Carries one attribute-list row, each property tagged by a Column attribute. Its columns match
 * CurrentBaseInfoMode8outputDto property for property, and GetInfoAboutTypeMode12OutputDto holds
 * them too, except _ID_NATURE.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetAttributeList2OutputDto
{
    [Column("_ID")] 
    public int Id { get; set; }

    [Column("_NAME")] 
    public string? Name { get; set; }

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

    /// <summary>
    /// Text, although the other id column here is an int.
    /// </summary>
    [Column("_ID_NATURE")] 
    public string? IdNature { get; set; }
}
