/*
 * Input that selects one attribute value by abs link id and attribute name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelAbsLinkAttributeValueInputDto
{
    public int AbsLinkId { get; set; }
    public string AttributeName { get; set; }
}
