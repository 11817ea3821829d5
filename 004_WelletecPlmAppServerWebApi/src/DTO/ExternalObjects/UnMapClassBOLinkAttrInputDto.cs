/*
 * Carries the BO link id and the attribute name whose mapping is removed.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UnMapClassBOLinkAttrInputDto
{
    public int LinkBOId { get; set; }
    public string AttrName { get; set; }
}
