/*
 * Input listing the session ids to end, as strings; the list is null unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DbAdministrator;

public class KillSessionsInputDto
{
	public List<string> SessionIds { get; set; }
}
