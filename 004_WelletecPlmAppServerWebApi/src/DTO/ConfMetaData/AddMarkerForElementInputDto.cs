/*
 * Pairs a named marker, its text value and raw byte content with an element given by int id and
 * int type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddMarkerForElementInputDto
	{
		public string MarkerName { get; set; }

		public int ElementId { get; set; }

		public int ElementType { get; set; }

		public string MarkerValue { get; set; }

		public byte[] MarkerContent { get; set; }
	}
}
