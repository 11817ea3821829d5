/*
 * Input pairing a type relation id with a document id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class DelAttributeForLinkDeterminationDocInputDto
    {
        public int IdTypeRel { get; set; }
        public int IdDoc { get; set; }
    }
}
