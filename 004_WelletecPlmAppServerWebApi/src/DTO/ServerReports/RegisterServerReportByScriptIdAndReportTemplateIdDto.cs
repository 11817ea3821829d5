using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Входные данные для регистрации отчёта по ид скрипта и ид шаблона отчёта
/// </summary>
public sealed class RegisterServerReportByScriptIdAndReportTemplateIdDto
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
    /// Guid скрипта, на который нужно сослаться
    /// </summary>
    [Required]
    public required Guid ScriptGuid { get; set; }

    /// <summary>
    /// Guid архива с шаблоном отчёта, на который нужно сослаться
    /// </summary>
    [Required]
    public required Guid ArchiveGuid { get; set; }
}
