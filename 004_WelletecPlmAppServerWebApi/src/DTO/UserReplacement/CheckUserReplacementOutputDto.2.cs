using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// Результат проверки возможности создать назначение на замену
/// </summary>
public sealed class CheckUserReplacementOutputDto
{
    /// <summary>
    /// true, если проверка прошла успешно
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    /// Список ошибок и предупреждений
    /// </summary>
    public List<UserReplacementMessageDto> Messages { get; set; }
    
    /// <summary>
    /// A null message list becomes an empty list, so clients always get an array.
    /// </summary>
    public static CheckUserReplacementOutputDto FromModel(UserReplacementResult model)
    {
        // Only the type and text of each message are copied across.
        return new CheckUserReplacementOutputDto
        {
            IsSuccess = model.Success,
            Messages = model.Messages?
                           .Select(m => new UserReplacementMessageDto {Type = m.Type, Content = m.Message})
                           .ToList()
                       ?? new List<UserReplacementMessageDto>()
        };
    }
}
