/*
 * Input with a link id, an effectivity type id and a version id. Any of them left unset defaults
 * to zero.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class AddLinkEffectivityInputDto
{
    public int LinkId { get; set; }
    public int EffectivityTypeId { get; set; }
    public int VersionId { get; set; }
}
