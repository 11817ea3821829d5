/*
 * Names the type and state whose pairing is removed.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelTypeStateInputDto
{
	public string Type { get; set; }
	public string State { get; set; }
}
