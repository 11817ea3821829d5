using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий данные для установки аватара пользователя
/// </summary>
public sealed class SetUserAvatarDto
{
    /// <summary>
    /// Файл с аватаром
    /// </summary>
    public IFormFile NewAvatar { get; set; }
}
