/*
 * Input that names one link effectivity record by its integer id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DeleteLinkEffectivityInputDto
{
    public int LinkEffectivityId { get; set; }
}
