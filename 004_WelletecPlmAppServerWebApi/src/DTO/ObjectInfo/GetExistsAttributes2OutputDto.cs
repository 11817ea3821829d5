/*
 * Result row for existing-attribute listings: id, name, attribute type as an enum, an integer
 * access level and an integer _SYSTEM value.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
public class GetExistsAttributes2OutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }
    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_SYSTEM")]
    public int System { get; set; }
}
