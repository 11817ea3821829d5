/*
 * Carries optional role and user ids for adding a letter recipient.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class AddLetterRecipientInputDto
{
    public int? RoleId { get; set; }
    public int? UserId { get; set; }
}
