using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Входные данные для генерации отчёта серверной стороной в асинхронном (неблокирующем) режиме.
/// Предусматривает возможное изменение параметров сервера, используемых в запуске отчёта, по сравнению со значениями, сохранёнными в отчёте.
/// </summary>
public sealed class GenerateAsyncServerReportDto
{
    /// <summary>
    /// Отображаемое имя (значение параметра командной консоли для идентификации при мониторинге)
    /// </summary>
    [Required]
    public required string DisplayName { get; set; }

    /// <summary>
    /// Адрес сервера для callback после завершения / неуспешного завершения.
    /// </summary>
    [Required]
    public required string CallbackServerAddress { get; set; }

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
