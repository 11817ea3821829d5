/*
 * Pairs a fixed context id with a link id and a version id.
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
