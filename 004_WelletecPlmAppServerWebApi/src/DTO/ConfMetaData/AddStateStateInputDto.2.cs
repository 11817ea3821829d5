/*
 * Input for a type's transition from PrevState to NextState, with TransSignRole as an int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddStateStateInputDto
{
	public string Type { get; set; }
	public string PrevState { get; set; }
	public string NextState { get; set; }
	public int TransSignRole { get; set; }
}
