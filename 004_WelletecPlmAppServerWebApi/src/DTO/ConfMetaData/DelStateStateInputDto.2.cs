/*
 * Names a type's transition from PrevState to NextState to delete; it has no sign-role field.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelStateStateInputDto
{
	public string Type { get; set; }
	public string PrevState { get; set; }
	public string NextState { get; set; }
}
