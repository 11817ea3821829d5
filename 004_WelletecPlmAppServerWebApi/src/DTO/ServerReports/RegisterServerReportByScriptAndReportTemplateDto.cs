using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Входные данные для регистрации отчёта по скрипту и шаблону отчёта
/// </summary>
public sealed class RegisterServerReportByScriptAndReportTemplateDto
{
    /// <summary>
    /// Имя отчёта
    /// </summary>
    [Required]
    public required string Name { get; set; }

    /// <summary>
    /// Описание отчёта
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Ид папки, в которую нужно поместить отчёт. Поместить в корень если значение равно null
    /// </summary>
    public int? FolderId { get; set; }

    /// <summary>
    /// Назначение объекта
    /// </summary>
    [Required]
    public required ObjectUsageTypes UsageType { get; set; }

    /// <summary>
    /// Параметры регистрации скрипта
    /// </summary>
    [Required]
    public required RegisterScriptDto RegisterScriptData { get; set; }

    /// <summary>
    /// Параметры регистрации шаблона отчёта
    /// </summary>
    [Required]
    public required RegisterServerTemplateDto RegisterReportTemplateData { get; set; }
}
