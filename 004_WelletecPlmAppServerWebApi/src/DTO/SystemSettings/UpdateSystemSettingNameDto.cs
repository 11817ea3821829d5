namespace Welletec.Plm.AppServer.WebApi.DTO.SystemSettings;

/// <summary>
/// Параметры обновления имени системной настройки
/// </summary>
public sealed class UpdateSystemSettingNameDto
{
    /// <summary>
    /// Новое имя настройки
    /// </summary>
    public string NewName { get; set; }
}
