/*
 * Picks a marker element by int id, together with an int element type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class DelMarkerForElementInputDto
	{
		public int MarkerElementId { get; set; }

		public int ElementType { get; set; }
	}
}
