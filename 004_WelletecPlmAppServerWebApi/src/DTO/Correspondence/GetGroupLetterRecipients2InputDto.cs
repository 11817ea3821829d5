/*
 * Request listing letter ids; defaults to an empty array, not null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetGroupLetterRecipients2InputDto
{
    public int[] LetterIds { get; set; } = [];
}
