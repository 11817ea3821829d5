using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public sealed class CheckUserReplacementOutputDto
{
    /// <summary>
    /// Признак, прошли проверки по всем условиям или нет
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    /// Список сообщений, ошибок и предупреждений для проверок
    /// </summary>
    public List<UserReplacementMessageDto> Messages { get; set; }

    /// <summary>
    /// A null message list from the model becomes an empty list, so Messages returned by FromModel
    /// is never null.
    /// </summary>
    public static CheckUserReplacementOutputDto FromModel(UserReplacementResult model) => new()
    {
        IsSuccess = model.Success,
        Messages = model.Messages?.Select(m => new UserReplacementMessageDto
        {
            Type = m.Type,
            Content = m.Message
        }).ToList() ?? []
    };
}
