using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Входные данные для генерации отчёта серверной стороной.
/// Предусматривает возможное изменение параметров сервера, используемых в запуске отчёта, по сравнению со значениями, сохранёнными в отчёте.
/// </summary>
public sealed class GenerateServerReportDto
{
    /// <summary>
    /// Параметры запуска отчёта
    /// </summary>
    [Required]
    public required RunScriptDto RunScriptData { get; set; }

    /// <summary>
    /// Формат экспорта. По умолчанию Pdf
    /// </summary>
    public ServerReportExportFormats? ExportFormat { get; set; }
}
