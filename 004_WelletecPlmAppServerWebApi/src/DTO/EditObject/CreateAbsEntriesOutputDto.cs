/*
 * Result of creating borrowed entries: only the target link identifier.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public sealed class CreateAbsEntriesOutputDto
    {
        public int TargetLinkId { get; set; }
    }
}
