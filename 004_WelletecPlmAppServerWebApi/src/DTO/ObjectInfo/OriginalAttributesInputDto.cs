/*
 * Request with object ids, attribute ids and an AttributeFilterModes value; both arrays are null
 * until assigned.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
public sealed class OriginalAttributesInputDto
{
    public  int[] ObjectIds { get; set; }
    public  int[] AttributeIds { get; set; }
    public  AttributeFilterModes AttributeFilterMode { get; set; }
}
