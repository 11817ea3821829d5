/*
 * Request for image attribute values: an output mode, one attribute name and the object ids.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V4_GetAttrImageValuesInputDto
{
    public GetAttrImageValuesOutputModes Mode { get; set; }
    public string AttributeName { get; set; }
    public int[] Ids { get; set; }
}
