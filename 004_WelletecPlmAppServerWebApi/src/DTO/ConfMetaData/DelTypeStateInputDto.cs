/*
 * Names a type and one state, both as strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class DelTypeStateInputDto
	{
		public string Type { get; set; }
		public string State { get; set; }
	}
}
