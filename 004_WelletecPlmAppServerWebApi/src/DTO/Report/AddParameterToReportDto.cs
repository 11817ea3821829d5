using Welletec.Plm.AppServer.WebApi.Enums;


namespace Welletec.Plm.AppServer.WebApi.DTO.Report;

/// <summary>
/// Входные данные для добавления параметра к отчету
/// </summary>
public sealed class AddParameterToReportDto
{
    /// <summary>
    /// Имя добавляемого параметра
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Описание добавляемого параметра
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Тип добавляемого параметра
    /// </summary>
    public ReportParameterTypes Type { get; set; }

    /// <summary>
    /// Тип элемента управления для ввода параметра
    /// </summary>
    public ReportParameterControlInputTypes ControlInputType { get; set; }

    /// <summary>
    /// Значение по умолчанию добавляемого параметра
    /// </summary>
    public string? DefaultValue { get; set; }

    /// <summary>
    /// Минимальное значение добавляемого параметра
    /// </summary>
    public string? MinValue { get; set; }

    /// <summary>
    /// Максимальное значение добавляемого параметра
    /// </summary>
    public string? MaxValue { get; set; }

    /// <summary>
    /// Возможные значения добавляемого параметра
    /// </summary>
    public string? PossibleValues { get; set; }
}
