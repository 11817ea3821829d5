namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Входные данные для предварительного просмотра выполнения отчёта серверной стороной.
/// Предусматривает возможное изменение всех свойств существующего отчёта.
/// </summary>
public sealed class PreviewServerReportUnsafeDto
{
    /// <summary>
    /// Идентификаторы объектов, передаваемые отчёту ("в руки").
    /// </summary>
    public List<int> ObjectIds { get; set; } = new List<int>();

    /// <summary>
    /// Правило подбора
    /// </summary>
    public ConfRuleDto ConfRule { get; set; }

    /// <summary>
    /// Параметры отчёта. Ключи являются именами параметров, а значения - значениями параметров.
    /// </summary>
    public Dictionary<string, string> ReportParameters { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// Нужно ли обработать не более одного входного объекта
    /// </summary>
    public bool IsExclusiveRun { get; set; } = true;

    /// <summary>
    /// Таймаут выполнения скрипта в серверном режиме (в мс)
    /// </summary>
    public int? RunScriptTimeOut { get; set; }

    /// <summary>
    /// Пользовательские данные для вычисления
    /// </summary>
    public string? CustomData { get; set; }
}
