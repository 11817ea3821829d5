/*
 * Object-keyed counterpart of the link result, with a success flag, an error message and attribute
 * info.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetObjectsAttributesTextPlainValuesOutputDto
{
    public int ObjectId { get; set; }
    public bool IsSuccess { get; set; }
    public string? ErrorMessage { get; set; }
    public AttributeTextPlainValueDto? AttributeInfo { get; set; }
}
