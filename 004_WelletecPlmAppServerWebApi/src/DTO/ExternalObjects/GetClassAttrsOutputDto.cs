/*
 * Holds one class attribute row: its name, its type carried as the AttributeTypes enum, and the BO
 * attribute read from _BO_ATTR.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetClassAttrsOutputDto
{
    [Column("_ATTR_NAME")]
    public string AttrName { get; set; }
    [Column("_ATTR_TYPE")]
    public AttributeTypes AttrType { get; set; }
    [Column("_BO_ATTR")]
    public string BoAttr { get; set; }
}
