/*
 * Input holding the id of one effectivity type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class DelEffectivityTypeInputDto
    {
        public int IdEff { get; set; }
    }
}
