/*
 * Type and two state names, without the int sign-role field of AddStateStateInputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class DelStateStateInputDto
	{
		public string Type { get; set; }
		public string PrevState { get; set; }
		public string NextState { get; set; }
	}
}
