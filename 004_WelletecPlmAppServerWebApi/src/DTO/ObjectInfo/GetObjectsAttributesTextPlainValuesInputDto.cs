/*
 * Names one object and the attributes whose plain-text values are wanted; the name list starts
 * empty.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetObjectsAttributesTextPlainValuesInputDto
{
    public int ObjectId { get; set; }
    public List<string> AttributesNames { get; set; } = [];
}
