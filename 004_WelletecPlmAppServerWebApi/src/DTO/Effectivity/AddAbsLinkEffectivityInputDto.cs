/*
 * Input that carries three integer ids: the abs link, the effectivity type and the version.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class AddAbsLinkEffectivityInputDto
{
    public int AbsLinkId { get; set; }
    public int EffectivityTypeId { get; set; }
    public int VersionId { get; set; }
}
