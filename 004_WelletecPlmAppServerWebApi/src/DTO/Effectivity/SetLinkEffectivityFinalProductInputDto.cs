/*
 * Input tying a link effectivity id to a final product version id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetLinkEffectivityFinalProductInputDto
    {
        public int LinkEffectivityId { get; set; }

        public int VersionId { get; set; }
    }
}
