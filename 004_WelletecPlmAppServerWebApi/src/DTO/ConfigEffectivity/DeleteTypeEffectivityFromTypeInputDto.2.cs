/*
 * Input pairing a type id with an effectivity id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class DeleteTypeEffectivityFromTypeInputDto
    {
        public int IdType { get; set; }
        public int IdEffectivity { get; set; }
    }
}
