/*
 * One attribute definition row: identity, alias, description and native name, a default value,
 * method and list strings, and three short fields. OnlyListItems, DefAccess and System are shorts
 * rather than bools, so callers compare numbers instead of testing truth.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetAttrsOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Typed as the AttributeTypes enum instead of a raw number; GetTypeAttrsOutputDto fills the
    /// same enum from _TYPE_ATTR.
    /// </summary>
    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_DEFAULT")]
    public string Default { get; set; }

    [Column("_ALIAS")]
    public string Alias { get; set; }

    [Column("_DESCRIPTION")]
    public string Description { get; set; }

    [Column("_NATIVENAME")]
    public string NativeName { get; set; }

    [Column("_METHOD")]
    public string Method { get; set; }

    [Column("_LIST")]
    public string List { get; set; }

    [Column("_ONLYLISTITEMS")]
    public short OnlyListItems { get; set; }
    
    [Column("_DEF_ACCESS")]
    public short DefAccess { get; set; }
    
    [Column("_SYSTEM")]
    public short System { get; set; }
}
