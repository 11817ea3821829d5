/*
 * Names a parent, child, link and attribute by string; any left unset stays null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddLinkAttrInputDto
	{
		public string Parent { get; set; }
		public string Child { get; set; }
		public string Link { get; set; }
		public string Attr { get; set; }
	}
}
