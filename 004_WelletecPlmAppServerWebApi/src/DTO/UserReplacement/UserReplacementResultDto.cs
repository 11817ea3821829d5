using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public sealed class UserReplacementResultDto
{
    /// <summary>
    /// Id созданного замещения
    /// </summary>
    public int ReplacementId { get; set; }

    /// <summary>
    /// Признак, прошли проверки по всем условиям или нет
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    /// Список сообщений, ошибок и предупреждений для проверок
    /// </summary>
    public List<UserReplacementMessageDto> Messages { get; set; }

    /// <summary>
    /// Same mapping as CheckUserReplacementOutputDto plus ReplacementId. A null message list
    /// becomes empty, so Messages is never null after FromModel.
    /// </summary>
    public static UserReplacementResultDto FromModel(UserReplacementResult model) => new()
    {
        ReplacementId = model.ReplacementId,
        IsSuccess = model.Success,
        Messages = model.Messages?.Select(m => new UserReplacementMessageDto
        {
            Type = m.Type,
            Content = m.Message
        }).ToList() ?? []
    };
}
