/*
 * Input that selects one attribute value by abs link effectivity id and attribute name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelAbsLinkEffectivityAttributeValueInputDto
{
    public int AbsLinkEffectivityId { get; set; }
    public string AttributeName { get; set; }
}
