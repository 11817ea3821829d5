/*
 * Pairs the type of one replacement message with its text.
 */
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public sealed class UserReplacementMessageDto
{
    public UserReplacementMessageType Type { get; set; }

    public string Content { get; set; }
}
