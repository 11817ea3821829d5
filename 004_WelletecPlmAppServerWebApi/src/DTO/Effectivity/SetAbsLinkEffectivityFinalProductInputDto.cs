/*
 * Input pointing a link effectivity at a final product by version id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetAbsLinkEffectivityFinalProductInputDto
    {
        public int AbsLinkEffectivityId { get; set; }

        public int VersionId { get; set; }
    }
}
