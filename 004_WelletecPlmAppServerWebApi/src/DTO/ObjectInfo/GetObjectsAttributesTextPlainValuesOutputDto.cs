/*
 * Per-object result: success flag, error message and the attribute's plain-text value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetObjectsAttributesTextPlainValuesOutputDto
{
    public int ObjectId { get; set; }
    public bool IsSuccess { get; set; }
    public string ErrorMessage { get; set; }
    public AttributeTextPlainValueDto AttributeInfo { get; set; }
}
