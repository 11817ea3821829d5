/*
 * Input with type and effectivity ids and a single OnCreateDoCopy flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class UpdateTypeEffectivityForTypeInputDto
    {
        public int IdType { get; set; }
        public int IdEffectivity { get; set; }
        public bool OnCreateDoCopy { get; set; }
    }
}
