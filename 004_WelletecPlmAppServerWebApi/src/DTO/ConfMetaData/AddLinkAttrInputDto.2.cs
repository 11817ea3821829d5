/*
 * Input naming a parent type, child type, link and attribute to attach.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddLinkAttrInputDto
{
	public string Parent { get; set; }
	public string Child { get; set; }
	public string Link { get; set; }
	public string Attr { get; set; }
}
