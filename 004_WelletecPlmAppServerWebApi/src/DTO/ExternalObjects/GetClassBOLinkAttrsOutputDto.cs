/*
 * Holds one attribute of a class BO link: the attribute id and name, its AttributeTypes type, an
 * int read from _SYSTEM, the BO link id and the link attribute code.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetClassBOLinkAttrsOutputDto
{
    [Column("_ATTR_ID")]
    public int AttrId { get; set; }
    [Column("_ATTR_NAME")]
    public string AttrName { get; set; }
    [Column("_ATTR_TYPE")]
    public AttributeTypes AttrType { get; set; }
    [Column("_SYSTEM")]
    public int System { get; set; }
    [Column("_BO_LINK_ID")]
    public int BoLinkId { get; set; }
    [Column("_BO_LINK_ATTR_CODE")]
    public string BoLinkAttrCode { get; set; }
}
