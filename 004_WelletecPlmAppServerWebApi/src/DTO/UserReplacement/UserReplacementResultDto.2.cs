/*
 * Turns a UserReplacementResult into a response holding the replacement id, the success flag and
 * the messages converted to UserReplacementMessageDto.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public sealed class UserReplacementResultDto
{
    public int ReplacementId { get; set; }

    public bool IsSuccess { get; set; }

    public List<UserReplacementMessageDto> Messages { get; set; }

    /// <summary>
    /// Copies the id and success flag as they are, and maps each message's Type and Message to Type
    /// and Content.
    /// </summary>
    public static UserReplacementResultDto FromModel(UserReplacementResult model)
    {
        // When the model has no message list, Messages becomes an empty list rather than null, so
        // callers can iterate it directly.
        return new UserReplacementResultDto
        {
            ReplacementId = model.ReplacementId,
            IsSuccess = model.Success,
            Messages = model.Messages?
                           .Select(m => new UserReplacementMessageDto {Type = m.Type, Content = m.Message})
                           .ToList()
                       ?? new List<UserReplacementMessageDto>()
        };
    }
}
