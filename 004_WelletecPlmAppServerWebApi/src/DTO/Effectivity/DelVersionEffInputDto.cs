/*
 * Input that pairs a version id with an effectivity id, the same shape as AddVersionToEffInputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelVersionEffInputDto
{
    public int VersionId { get; set; }
    public int EffId { get; set; }
}
