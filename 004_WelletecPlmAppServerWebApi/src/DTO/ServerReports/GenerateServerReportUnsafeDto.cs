using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Входные данные для генерации отчёта серверной стороной без сохранения.
/// Предусматривает возможное изменение практически всех параметров сервера, используемых в запуске отчёта, по сравнению со значениями, сохранёнными в отчёте.
/// </summary>
public sealed class GenerateServerReportUnsafeDto
{
    /// <summary>
    /// Параметры запуска отчёта
    /// </summary>
    [Required]
    public required PreviewServerReportUnsafeDto PreviewData { get; set; }

    /// <summary>
    /// Формат экспорта. По умолчанию Pdf
    /// </summary>
    public ServerReportExportFormats? ExportFormat { get; set; }
}
