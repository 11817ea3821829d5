/*
 * Holds one attribute value of a link entry; LinkEntryId uses the same _ID_LINKENTRY column as
 * GetLinkEntriesOutputDto, so values can be matched to their entry.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkEntryAttributeValuesOutputDto
{
    [Column("_ID_LINKENTRY")]
    public int LinkEntryId { get; set; }

    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ATTRTYPE")]
    public AttributeTypes Type { get; set; }

    [Column("_VALUE")]
    public string Value { get; set; }

    /// <summary>
    /// The unit id is kept as a string.
    /// </summary>
    [Column("_ID_UNIT")]
    public string UnitGuid { get; set; }

    [Column("_SYSTEM")]
    public bool IsSystem { get; set; }
}
