/*
 * Carries a scheme string; Required rejects text that is null, empty or whitespace only.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class SetBusinessProcessSchemeDto
{
    [Required]
    public string Scheme { get; set; }
}
