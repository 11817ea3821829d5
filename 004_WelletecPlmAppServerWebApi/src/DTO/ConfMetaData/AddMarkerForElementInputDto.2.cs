/*
 * Input attaching a named marker to an element, given by id and numeric type, with text value or
 * byte content.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddMarkerForElementInputDto
{
	public string MarkerName { get; set; }
	public int ElementId { get; set; }
	public int ElementType { get; set; }

	public string MarkerValue { get; set; }
	public byte[] MarkerContent { get; set; }
}
