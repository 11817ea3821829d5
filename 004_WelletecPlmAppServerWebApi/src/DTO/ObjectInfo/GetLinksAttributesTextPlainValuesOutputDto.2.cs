/*
 * Result of one link's attribute lookup, with a success flag, an optional error message and
 * optional attribute info.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetLinksAttributesTextPlainValuesOutputDto
{
    public int LinkId { get; set; }
    public bool IsSuccess { get; set; }
    public string? ErrorMessage { get; set; }
    public AttributeTextPlainValueDto? AttributeInfo { get; set; }
}
