/*
 * Input for changing the link named Name; NewName, Order and Icon may be null, and UpdateIcon is a
 * separate flag alongside Icon.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class Config_UpdateLinkInputDto
{
	public string Name { get; set; }
	public string? NewName { get; set; }
	public string InverseName { get; set; }
	public int? Order { get; set; }
	public byte[]? Icon { get; set; }
	public bool UpdateIcon { get; set; }
}
