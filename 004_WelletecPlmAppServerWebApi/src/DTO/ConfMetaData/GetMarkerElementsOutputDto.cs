/*
 * Bundles seven collections of marker rows, one per element kind such as attributes, types, link
 * types and type states. Every row type carries MarkerId, MarkerType, MarkerValue and an element
 * id read from _ID, so the rows share a common core.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkerElementsOutputDto
{
    public IEnumerable<GetMarkerAttributesOutputDto> Attributes { get; set; }
    public IEnumerable<GetMarkerTypesOutputDto> Types { get; set; }
    public IEnumerable<GetMarkerLinkTypesOutputDto> LinkTypes { get; set; }
    public IEnumerable<GetMarkerTypeLinkAttributesOutputDto> TypeLinkAttributes { get; set; }
    public IEnumerable<GetMarkerTypeStatesOutputDto> TypeStates { get; set; }
    public IEnumerable<GetMarkerTypeLinksOutputDto> TypeLinks { get; set; }
    public IEnumerable<GetMarkerTypeAttributesOutputDto> TypeAttributes { get; set; }
}
