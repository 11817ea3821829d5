/*
 * Carries a blob value; null fails Required and an empty array fails MinLength(1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class SetBPBlobVariableInputDto
{
    [Required]
    [MinLength(1)]
    public byte[] Value { get; set; }
}
