/*
 * Input removing a marker from an element, given by marker-element id and element type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelMarkerForElementInputDto
{
	public int MarkerElementId { get; set; }
	public int ElementType { get; set; }
}
