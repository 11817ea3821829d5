/*
 * Input naming the relation type and document whose set attribute is removed.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class DelAttributeForLinkDeterminationDocInputDto
{
    public int IdTypeRel { get; set; }

    public int IdDoc { get; set; }
}
