/*
 * Requests the plain-text values of named attributes for one link; the name list starts empty.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetLinksAttributesTextPlainValuesInputDto
{
    public int LinkId { get; set; }
    public List<string> AttributesNames { get; set; } = [];
}
