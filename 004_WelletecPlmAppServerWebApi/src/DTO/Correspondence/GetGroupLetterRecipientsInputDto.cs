/*
 * Request with letter ids, an empty list by default, and a recipient deletion filter.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetGroupLetterRecipientsInputDto
{
    public List<int> LetterIds { get; set; } = [];
    public RecipientDeletionFilters RecipientDeletionFilter { get; set; }
}
