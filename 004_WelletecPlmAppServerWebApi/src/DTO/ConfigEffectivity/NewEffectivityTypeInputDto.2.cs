/*
 * Input holding the name of a new effectivity type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class NewEffectivityTypeInputDto
    {
        public string Name { get; set; } = null!;
    }
}
