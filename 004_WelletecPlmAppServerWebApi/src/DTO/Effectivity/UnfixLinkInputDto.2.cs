/*
 * Names a link within a fixed context, with a version id alongside the link id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class UnfixLinkInputDto
    {
        public int FixedContextId { get; set; }
        public int LinkId { get; set; }
        public int VersionId { get; set; }
    }
}
