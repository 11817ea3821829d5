/*
 * Input giving an effectivity type id and its new name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class RenameEffectivityTypeInputDto
    {
        public int IdEff { get; set; }
        public string NewName { get; set; } = null!;
    }
}
