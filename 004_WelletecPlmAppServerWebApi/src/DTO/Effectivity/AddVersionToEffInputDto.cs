/*
 * Input that pairs a version id with an effectivity id (EffId), not with an effectivity type id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class AddVersionToEffInputDto
{
    public int VersionId { get; set; }
    public int EffId { get; set; }
}
