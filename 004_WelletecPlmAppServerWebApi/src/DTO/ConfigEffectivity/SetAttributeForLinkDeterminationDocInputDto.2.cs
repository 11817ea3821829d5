/*
 * Input naming a type relation id, a document id and an attribute id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class SetAttributeForLinkDeterminationDocInputDto
    {
        public int IdTypeRel { get; set; } 
        public int IdDoc { get; set; } 
        public int IdAttr { get; set; }
    }
}
