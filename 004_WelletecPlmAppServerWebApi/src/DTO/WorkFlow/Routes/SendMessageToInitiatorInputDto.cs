/*
 * Carries a message's subject and body; validation rejects either one when it is null, empty or
 * whitespace only.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class SendMessageToInitiatorInputDto
{
    [Required(AllowEmptyStrings = false)]
    public string Subject { get; set; }

    [Required(AllowEmptyStrings = false)]
    public string MessageBody { get; set; }
}
