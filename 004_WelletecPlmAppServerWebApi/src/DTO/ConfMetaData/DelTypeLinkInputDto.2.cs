/*
 * Names the parent, child and link of a type link to remove.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelTypeLinkInputDto
{
	public string Parent { get; set; }
	public string Child { get; set; }
	public string Link { get; set; }
}
