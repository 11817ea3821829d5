/*
 * Per-link result: success flag, error message and the attribute's plain-text value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetLinksAttributesTextPlainValuesOutputDto
{
    public int LinkId { get; set; }
    public bool IsSuccess { get; set; }
    public string ErrorMessage { get; set; }
    public AttributeTextPlainValueDto AttributeInfo { get; set; }
}
