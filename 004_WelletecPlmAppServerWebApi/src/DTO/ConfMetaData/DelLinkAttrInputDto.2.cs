/*
 * Same fields as AddLinkAttrInputDto, naming the link attribute to remove.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelLinkAttrInputDto
{
	public string Parent { get; set; }
	public string Child { get; set; }
	public string Link { get; set; }
	public string Attr { get; set; }
}
