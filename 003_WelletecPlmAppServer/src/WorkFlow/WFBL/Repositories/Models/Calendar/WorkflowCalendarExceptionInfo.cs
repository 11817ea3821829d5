/*
 * A row of calendar exception data mapped by column name; LoadCalendarLocal copies each row into a
 * WorkflowCalendarExceptionDayRec, keeping its Id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;

public sealed class WorkflowCalendarExceptionInfo
{
    [ColumnAttribute("_EXCEPTION_ID")]
    public int Id { get; set; }
        
    [ColumnAttribute("_DAY")]
    public int Day { get; set; }
        
    [ColumnAttribute("_MONTH")]
    public int Month { get; set; }
        
    /// <summary>
    /// Stored as read, so a 0 here becomes an exception that DayType applies every year.
    /// </summary>
    [ColumnAttribute("_YEAR")]
    public int Year { get; set; }
        
    [ColumnAttribute("_IS_WORKING")]
    public bool IsWorking { get; set; }

    [ColumnAttribute("_IS_OWN")]
    public bool IsOwn { get; set; }
}
