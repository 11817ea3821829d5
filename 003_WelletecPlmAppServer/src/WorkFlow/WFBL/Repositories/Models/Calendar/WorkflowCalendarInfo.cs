/*
 * A calendar header row read by column name, which LoadCalendarLocal copies into WorkflowCalendar.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;

public sealed class WorkflowCalendarInfo
{
    public int Id { get; set; }

    [ColumnAttribute("_WEEKTABLE")]
    public int WeekTable { get; set; }
        
    /// <summary>
    /// Any nonzero value turns UseBase on in the loaded calendar.
    /// </summary>
    [ColumnAttribute("_USE_BASE")]
    public int UseBase { get; set; }
        
    [ColumnAttribute("_USER_ID")]
    public int? UserId { get; set; }
}
