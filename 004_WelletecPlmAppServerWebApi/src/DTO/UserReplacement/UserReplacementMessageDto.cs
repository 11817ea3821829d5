/*
 * One check message from a user replacement: its message type and text.
 */
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public sealed class UserReplacementMessageDto
{
    public UserReplacementMessageType Type { get; set; }

    public string Content { get; set; }
}
