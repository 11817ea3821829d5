/*
 * Carries one row pairing a name with an object attribute name and its AttributeTypes value, each
 * property tagged by a Column attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutTypeMode10OutputDto
{
    [Column("_NAME")] 
    public string? Name { get; set; }

    [Column("_OBJECTATTRIBUTENAME")]
    public string? ObjectAttributeName { get; set; }

    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }
}
