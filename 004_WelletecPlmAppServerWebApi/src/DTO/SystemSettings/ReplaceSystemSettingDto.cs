using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.SystemSettings;

/// <summary>
/// Параметры замены системной настройки
/// </summary>
public sealed class ReplaceSystemSettingDto
{
    /// <summary>
    /// Новое имя настройки
    /// </summary>
    public string NewName { get; set; }

    /// <summary>
    /// Новое значение настройки
    /// </summary>
    public IFormFile NewValue { get; set; }
}
