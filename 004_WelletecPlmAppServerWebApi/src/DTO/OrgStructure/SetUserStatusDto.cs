using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий данные для установки статуса пользователя
/// </summary>
public sealed class SetUserStatusDto
{
    /// <summary>
    /// Устанавливаемый статус пользователя
    /// </summary>
    public UserStatuses NewStatus { get; set; }
}
