using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.SystemSettings;

/// <summary>
/// Параметры обновления значения системной настройки
/// </summary>
public sealed class UpdateSystemSettingValueDto
{
    /// <summary>
    /// Новое значение настройки
    /// </summary>
    public IFormFile NewValue { get; set; }
}
