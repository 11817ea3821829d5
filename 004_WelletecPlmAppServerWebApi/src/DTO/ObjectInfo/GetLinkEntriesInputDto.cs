/*
 * Carries the link ids whose entries are requested, as an int array.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetLinkEntriesInputDto
{
    public int[] LinkIds { get; set; }
}
