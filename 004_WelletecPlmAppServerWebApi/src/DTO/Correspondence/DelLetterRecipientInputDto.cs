/*
 * Role and user ids for removing a recipient; an id left unset stays 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class DelLetterRecipientInputDto
{
    public int RoleId { get; set; }
    public int UserId { get; set; }
}
