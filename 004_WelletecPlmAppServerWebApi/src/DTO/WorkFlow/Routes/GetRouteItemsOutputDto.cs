/*
 * Holds one route item row, with each property paired by its Column attribute with a named field.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class GetRouteItemsOutputDto
{
    [Column("_ID_ELEM")]
    public int Id { get; set; }
    
    /// <summary>
    /// TypeGroup reads _ELEM_TYPE and Type reads _ELEM_SUBTYPE, so the property names and field
    /// names do not line up.
    /// </summary>
    [Column("_ELEM_TYPE")]
    public RouteItemGroupTypes TypeGroup { get; set; }
    
    [Column("_NUMB")]
    public int Number { get; set; }
    
    [Column("_ELEM_SUBTYPE")]
    public RouteItemTypes Type { get; set; }
}
