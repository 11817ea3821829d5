/*
 * Input linking a parent and child type through a named link, with quantity, multiplicity and
 * rights-transfer settings. It has the same settings as AddTypeLinkExInputDto under shorter names,
 * without the create-version and create-copy actions.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddTypeLinkInputDto
{
	public string Parent { get; set; }
	public string Child { get; set; }
	public string Link { get; set; }
	public bool Quantity { get; set; }
	public int MultLink { get; set; }
	public bool TransRight { get; set; }
}
