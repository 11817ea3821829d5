/*
 * Input with type and effectivity ids and two flags for copying on a new version and on a copy.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class SetTypeEffectivityCopyOptionsInputDto
    {
        public int TypeId { get; set; }
        public int EffectivityId { get; set; }
        public bool CopyOnCreateVersion { get; set; }
        public bool CopyOnCreateCopy { get; set; }
    }
}
