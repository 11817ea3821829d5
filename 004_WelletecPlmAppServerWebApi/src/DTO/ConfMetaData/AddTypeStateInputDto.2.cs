/*
 * Input adding a state to a type, with a versioning flag and an int AllowedSignRoles setting.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddTypeStateInputDto
{
	public string Type { get; set; }
	public string State { get; set; }
	public bool Versioning { get; set; }
	public int AllowedSignRoles { get; set; }
}
