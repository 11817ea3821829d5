/*
 * Carries a new route variable value, which is rejected when blank, and a flag allowing changes
 * from a child that defaults to true.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class UpdateRouteVariableInputDto
{
    [Required(AllowEmptyStrings = false)]
    public string Value { get; set; }

    [Required]
    public bool AllowChangeValueFromChild { get; set; } = true;
}
