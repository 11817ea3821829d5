using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Входные данные для изменения метаданных регистрации отчёта в системе
/// </summary>
public sealed class UpdateServerReportDto
{
    /// <summary>
    /// Новое имя отчёта
    /// </summary>
    [Required]
    public required string NewName { get; set; }

    /// <summary>
    /// Новое описание отчёта
    /// </summary>
    public string? NewDescription { get; set; }

    /// <summary>
    /// Ид новой папки для отчёта. Поместить в корень если значение равно null
    /// </summary>
    public int? NewFolderId { get; set; }

    /// <summary>
    /// Новое назначение объекта
    /// </summary>
    [Required]
    public required ObjectUsageTypes NewUsageType { get; set; }

    /// <summary>
    /// Guid нового скрипта, на который нужно сослаться
    /// </summary>
    [Required]
    public required Guid NewScriptGuid { get; set; }

    /// <summary>
    /// Guid нового архива с шаблоном отчёта, на который нужно сослаться
    /// </summary>
    [Required]
    public required Guid NewArchiveGuid { get; set; }
}
