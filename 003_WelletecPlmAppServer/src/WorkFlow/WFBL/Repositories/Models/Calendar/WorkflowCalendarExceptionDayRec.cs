/*
 * One exception day in a calendar; Year 0 marks a date that DayType applies every year, and IsOwn
 * separates own entries from base ones.
 */
namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;

public class WorkflowCalendarExceptionDayRec
{
    public int Id { get; set; }
    
    public int Day { get; set; }
    
    public int Month { get; set; }
    
    public int Year { get; set; }
    
    public bool IsWorking { get; set; }

    public bool IsOwn { get; set; }
}
