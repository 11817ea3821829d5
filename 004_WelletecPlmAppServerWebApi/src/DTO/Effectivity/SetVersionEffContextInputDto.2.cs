/*
 * Pairs a version eff entry id with a context version id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetVersionEffContextInputDto
    {
        public int VersionEffId { get; set; }
        public int ContextVersionId { get; set; }
    }
}
