/*
 * Same request shape as the link variant, but keyed by an object id; the name list starts empty.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetObjectsAttributesTextPlainValuesInputDto
{
    public int ObjectId { get; set; }
    public List<string> AttributesNames { get; set; } = [];
}
