/*
 * Same as DeleteOverrideTypeAndLinkAttrInputDto, plus MeasureGuid held as a string rather than a
 * Guid.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
	public sealed class DeleteOverrideTypeAndLinkAttrMeasurementInputDto
	{
		public int TypeTypeLinkId { get; set; }
		public string AttributeName { get; set; }
		public string MeasureGuid { get; set; }
    }
}
