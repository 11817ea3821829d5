/*
 * Carries the name and value of a new route item variable; validation rejects either one when it
 * is null, empty or whitespace only.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

public sealed class CreateRouteItemVariableInputDto
{
    [Required(AllowEmptyStrings = false)]
    public string Name { get; set; }
    
    [Required(AllowEmptyStrings = false)]
    public string Value { get; set; }
}
