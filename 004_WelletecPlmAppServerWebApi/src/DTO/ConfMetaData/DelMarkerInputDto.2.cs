/*
 * Input naming a marker, by name alone, for deletion.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelMarkerInputDto
{
	public string Name { get; set; }
}
