using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

/// <summary>
/// Weekly working pattern as one enum value plus a flag for using the base calendar.
/// </summary>
public sealed class UpdateCalendarInputDto
{
    /// <summary>
    /// Рабочий день в неделе
    /// </summary>
    public WorkingDaysOfTheWeek WorkingDayOfTheWeek { get; set; }

    /// <summary>
    /// Следует ли использовать базовый календарь
    /// </summary>
    public bool UseBaseCalendar { get; set; }
}
