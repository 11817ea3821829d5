using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

namespace Welletec.Plm.AppServer.WebApi.DTO.AsyncTasks;

/// <summary>
/// ScriptGuid is a non-nullable Guid, so an omitted value binds as Guid.Empty and still passes
/// [Required].
/// </summary>
public sealed class RunBackgroundConversionDto
{
    /// <summary>
    ///     Правило конвертации
    /// </summary>
    [Required]
    public string? ConversionRule { get; set; }

    /// <summary>
    /// The only property here without [Required].
    /// </summary>
    public string? CustomData { get; set; }

    /// <summary>
    ///     Адрес сервера обратного вызова
    /// </summary>
    [Required]
    public string? CallbackServerAddress { get; set; }

    /// <summary>
    ///     Guid скрипта по умолчанию
    /// </summary>
    [Required]
    public Guid ScriptGuid { get; set; }

    /// <summary>
    ///     Данные запроса запуска задачи
    /// </summary>
    [Required]
    public RunScriptDto? RunScriptData { get; set; }
}
