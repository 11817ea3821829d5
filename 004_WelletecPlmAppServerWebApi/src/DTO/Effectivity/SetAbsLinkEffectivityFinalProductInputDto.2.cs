/*
 * Pairs an AbsLink effectivity id with a final product version id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetAbsLinkEffectivityFinalProductInputDto
    {
        public int AbsLinkEffectivityId { get; set; }
        public int VersionId { get; set; }
    }
}
