/*
 * Carries a BO link id, an attribute name and the link attribute's BO code for a mapping request.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class MapClassBOLinkAttrInputDto
{
    public int LinkBOId { get; set; }
    public string AttrName { get; set; }
    public string AttrLinkBOCode { get; set; }
}
