/*
 * Holds only the destination role id; left unset, it is 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class CopyRoleStateTransitionsRightsInputDto
    {
	    public int DestinationRoleId { get; set; }
	}
}
