/*
 * Input that pairs a version id with an effectivity type id, both plain integers.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class AddVersionEffInputDto
{
    public int VersionId { get; set; }
    public int EffTypeId { get; set; }
}
