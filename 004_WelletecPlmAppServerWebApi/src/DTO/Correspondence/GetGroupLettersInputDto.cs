/*
 * Request listing letter ids, defaulting to an empty array rather than null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetGroupLettersInputDto
{
    public int[] LetterIds { get; set; } = [];
}
