using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.SystemSettings;

/// <summary>
/// Параметры создания системной настройки
/// </summary>
public sealed class CreateSystemSettingDto
{
    /// <summary>
    /// Имя настройки
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Значение настройки
    /// </summary>
    public IFormFile Value { get; set; }
}
