/*
 * Holds only a marker name; if unset, it is null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class DelMarkerInputDto
	{
		public string Name { get; set; }
	}
}
