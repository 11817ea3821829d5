/*
 * Input that names one abs link effectivity record by its integer id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelAbsLinkEffectivityInputDto
{
    public int AbsLinkEffectivityId { get; set; }
}
