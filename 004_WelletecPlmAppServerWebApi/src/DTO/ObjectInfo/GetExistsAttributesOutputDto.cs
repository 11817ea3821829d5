/*
 * Carries the same five columns as the variant suffixed 2: id, name, enum attribute type, integer
 * access level and integer _SYSTEM value.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetExistsAttributesOutputDto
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
