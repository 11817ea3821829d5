/*
 * Input selecting a type and a state by id, to list their allowed sign roles.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetAllowedTypeStateSignRolesListInputDto
{
	public int TypeId { get; set; }
	public int StateId { get; set; }
}
