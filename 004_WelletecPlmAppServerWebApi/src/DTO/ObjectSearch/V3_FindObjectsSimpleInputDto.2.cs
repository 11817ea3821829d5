/*
 * Carries the input of a simple object search: the search text, a search variant, a flag for
 * searching by key attribute, and arrays of attributes, integer context values and types.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch;

public class V3_FindObjectsSimpleInputDto
{
    public string SearchText { get; set; }
    public ObjectSearchVariants SearchVariant { get; set; }
    public bool NeedSearchByKeyAttribute { get; set; }
    public string [] Attributes { get; set; }
    public int [] Context { get; set; }
    public string [] Types { get; set; }
}
