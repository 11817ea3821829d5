namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

/// <summary>
/// Update for an existing exception day. It carries only the year, not the day or month, so the day
/// itself is addressed elsewhere.
/// </summary>
public sealed class UpdateExceptionDayInputDto
{
    /// <summary>
    /// Является ли день рабочим
    /// </summary>
    public bool ExceptionDayIsWorking { get; set; }

    /// <summary>
    /// Год
    /// </summary>
    public int ExceptionYear { get; set; }
}
