/*
 * Holds one attribute's id, name and plain-text value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class AttributeTextPlainValueDto
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? TextPlainValue { get; set; }
}
