/*
 * Input that selects one attribute value by link effectivity id and attribute name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DeleteLinkEffectivityAttributeValueInputDto
{
    public int LinkEffectivityId { get; set; }
    public string AttributeName { get; set; }
}
