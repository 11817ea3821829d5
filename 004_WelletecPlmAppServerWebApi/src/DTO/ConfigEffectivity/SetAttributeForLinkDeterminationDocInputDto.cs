/*
 * Input setting attribute IdAttr for a relation type and document;
 * DelAttributeForLinkDeterminationDocInputDto takes the same pair.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class SetAttributeForLinkDeterminationDocInputDto
{
    public int IdTypeRel { get; set; }
    
    public int IdDoc { get; set; }

    public int IdAttr { get; set; }
}
