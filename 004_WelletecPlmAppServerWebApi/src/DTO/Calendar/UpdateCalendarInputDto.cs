/*
 * Input for changing a calendar: the working weekdays as WorkingDaysOfTheWeek and whether the base
 * calendar is used.
 */
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

public sealed class UpdateCalendarInputDto
{
    public WorkingDaysOfTheWeek WorkingDayOfTheWeek { get; set; }
	
    public bool UseBaseCalendar { get; set; }
}
