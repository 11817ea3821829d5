namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

/// <summary>
/// Exception day given as separate ints. Nothing here rejects an impossible date such as month 13
/// or day 31 in a short month.
/// </summary>
public sealed class CreateExceptionDayInputDto
{
    /// <summary>
    /// День
    /// </summary>
    public int ExceptionDay { get; set; }

    /// <summary>
    /// Месяц
    /// </summary>
    public int ExceptionMonth { get; set; }

    /// <summary>
    /// Год
    /// </summary>
    public int ExceptionYear { get; set; }

    /// <summary>
    /// Является ли день рабочим
    /// </summary>
    public bool ExceptionDayIsWorking { get; set; }
}
