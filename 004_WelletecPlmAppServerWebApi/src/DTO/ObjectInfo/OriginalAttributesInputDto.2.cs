/*
 * Selects objects and attributes by id and sets a filter mode from the AttributeFilterModes enum.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class OriginalAttributesInputDto
{
    public int[] ObjectIds { get; set; }
    public int[] AttributeIds { get; set; }
    public AttributeFilterModes AttributeFilterMode { get; set; }
}
