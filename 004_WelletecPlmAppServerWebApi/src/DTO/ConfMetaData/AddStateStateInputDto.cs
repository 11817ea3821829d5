/*
 * Names a type and two states as strings, with the sign-role value carried as an int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddStateStateInputDto
	{
		public string Type { get; set; }
		public string PrevState { get; set; }
		public string NextState { get; set; }
		public int TransSignRole { get; set; }
	}
}
