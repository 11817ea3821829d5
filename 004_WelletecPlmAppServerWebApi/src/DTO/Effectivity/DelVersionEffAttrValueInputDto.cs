/*
 * Input that selects one attribute value by version effectivity id and attribute name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelVersionEffAttrValueInputDto
{
    public int VersionEffId { get; set; }
    public string AttrName { get; set; }
}
