/*
 * Input pairing an effectivity id with a CanSetRefEndProduct flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class SetCanRefEndProductEffInputDto
    {
        public int IdEff { get; set; }
        public bool CanSetRefEndProduct { get; set; } 
    }
}
