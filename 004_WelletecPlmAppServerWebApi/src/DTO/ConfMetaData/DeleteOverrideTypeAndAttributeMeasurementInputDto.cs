/*
 * Adds MeasureGuid, held as a plain string, to the type and attribute names.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
	public sealed class DeleteOverrideTypeAndAttributeMeasurementInputDto
	{
		public string TypeName { get; set; }
		public string AttributeName { get; set; }
		public string MeasureGuid { get; set; }
    }
}
