/*
 * Carries one attribute row for a type, each property tagged by a Column attribute. It holds the
 * attribute columns of the Mode8 row except _ID_NATURE, and adds _OBLIGATORY, _OBJECTATTRIBUTENAME
 * and two copy columns.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutTypeMode12OutputDto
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

    [Column("_ACCESSLEVEL")] 
    public int AccessLevel { get; set; }

    [Column("_ONLYLISTITEMS")] 
    public int OnlyListItems { get; set; }

    [Column("_OBLIGATORY")] 
    public int Obligatory { get; set; }

    [Column("_OBJECTATTRIBUTENAME")] 
    public string? ObjectAttributeName { get; set; }

    /// <summary>
    /// Typed short rather than int like the other numeric columns, and both copy columns read 0
    /// when unset.
    /// </summary>
    [Column("_COPY_ON_CREATE_VERSION")] 
    public short CopyOnCreateVersion { get; set; }

    [Column("_COPY_ON_CREATE_COPY")] 
    public short CopyOnCreateCopy { get; set; }
}
