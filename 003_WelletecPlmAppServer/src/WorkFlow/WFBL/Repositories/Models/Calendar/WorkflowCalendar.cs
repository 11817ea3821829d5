/*
 * A working-day calendar used to shift workflow deadlines past holidays. A day's type comes from
 * the WorkDays weekday set, overridden by exception days in FExDays. Own exceptions are checked
 * before base ones, and base ones are checked only when UseBase is set. LoadCalendarLocal fills
 * the header and exception list, after which SetDateStop, GetPrevWorkingDay and the private
 * helpers all read this shared state; nothing here removes exceptions.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums.Calendar;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;

public sealed class WorkflowCalendar
{
    public int Id { get; set; }

    public int? UserId { get; set; }

    /// <summary>
    /// When true, DayType also consults exceptions not marked as own, after the own ones.
    /// </summary>
    public bool UseBase { get; set; }

    /// <summary>
    /// When this equals 127 and FExDays is empty, the working-day scans are skipped and dates are
    /// returned as given.
    /// </summary>
    public int WeekTable { get; set; }

    public bool Modified { get; set; }

    public List<WorkflowCalendarExceptionDayRec> FExDays { get; set; } = [];

    /// <summary>
    /// Weekdays not in this set are holidays unless an exception says otherwise.
    /// </summary>
    public HashSet<DayOfWeek> WorkDays { get; set; } = [];

    /// <summary>
    /// Steps back one day at a time until it reaches a non-holiday; the "no date" value is returned
    /// unchanged.
    /// </summary>
    public DateTime GetPrevWorkingDay(DateTime date)
    {
        var result = date;
        if (date > DateTime.FromOADate(0))
        {
            if (WeekTable != 127 || FExDays.Count != 0)
            {
                while (IsHoliday(date))
                {
            
                    date = date.AddDays(-1);
                }
            }

            result = date;
        }
        return result;
    }

    public void LoadCalendarLocal(WorkflowCalendarInfo calendarInfo, IEnumerable<WorkflowCalendarExceptionInfo> calendarExceptions, bool isOwn = true)
    {
        if (isOwn)
        {
            Id = calendarInfo.Id;
            UserId = calendarInfo.UserId;
            // && binds tighter than ||, so UseBase 0 with Id 0 and UserId 5 still gives true.
            UseBase = calendarInfo.UseBase != 0 || Id == 0 && UserId is > 0;
            WeekTable = calendarInfo.WeekTable;
        }

        // Exceptions are appended to what is already loaded, so a second call with isOwn false
        // layers another calendar's days on top as non-own entries.
        foreach (var exceptionInfo in calendarExceptions)
        {
            var exception = SetException(exceptionInfo.Day, exceptionInfo.Month, exceptionInfo.Year, exceptionInfo.IsWorking, exceptionInfo.IsOwn);
            if (exception != null)
            {
                exception.Id = exceptionInfo.Id;
            }

            // A user calendar with no id of its own, or any non-own load, marks each loaded
            // exception as not own.
            if ((UserId is > 0 && Id == 0) || !isOwn)
            {
                exception!.IsOwn = false;
            }
        }

        Modified = false;
    }

    /// <summary>
    /// Moves start to the next working day and adds interval. It then adds one day for each holiday
    /// in that first span and moves on to the next working day. For example, with a Friday start,
    /// interval 3 and Saturday and Sunday off: stop is Monday, Friday to Monday holds two holidays,
    /// so stop becomes Wednesday. The stop argument is used only when start is the "no date" value.
    /// </summary>
    public (DateTime start, DateTime stop) SetDateStop(DateTime start, DateTime stop, int interval)
    {
        if (start == DateTime.FromOADate(0))
        {
            return (start, stop);
        }

        start = GetNextWorkingDay(start);
        stop = start.AddDays(interval);
        stop = stop.AddDays(GetHolidayCount(start, stop));
        stop = GetNextWorkingDay(stop);
        return (start, stop);
    }
    
    /// <summary>
    /// Always appends, even for a day already listed; FindException returns the first match, so an
    /// earlier duplicate wins.
    /// </summary>
    public WorkflowCalendarExceptionDayRec? SetException(int day, int month, int year, bool isWorking, bool isOwn)
    {
        var exception = new WorkflowCalendarExceptionDayRec
        {
            Day = day,
            Month = month,
            Year = year,
            IsWorking = isWorking,
            IsOwn = isOwn
        };

        FExDays.Add(exception);
        return exception;
    }

    private bool IsHoliday(DateTime date)
    {
        var dayType = DayType(date);

        return dayType is WorkflowDaysTypes.Holiday or WorkflowDaysTypes.ExHoliday;
    }

    /// <summary>
    /// Lookup order is own exceptions with this year, then own with year 0 (every year), then base
    /// entries the same way if UseBase is set. Own exceptions give ExWorking or ExHoliday, base
    /// ones give Working or Holiday.
    /// </summary>
    private WorkflowDaysTypes DayType(DateTime date)
    {
        var dayType = WorkflowDaysTypes.Working;
        if (WorkDays.Contains(date.DayOfWeek))
        {
            dayType = WorkflowDaysTypes.Working;
        }
        else
        {
            dayType = WorkflowDaysTypes.Holiday;
        }

        var day = date.Day;
        var month = date.Month;
        var year = date.Year;

        var exception = FindException(day, month, year, true);

        // без учета года
        exception ??= FindException(day, month, 0, true);

        if (exception == null && UseBase)
        {
            exception = FindException(day, month, year, false);
        }

        // без учета года
        if (exception == null && UseBase)
        {
            exception = FindException(day, month, 0, false);
        }

        if (exception != null)
        {
            if (exception.IsOwn)
            {
                if (exception.IsWorking)
                {
                    dayType = WorkflowDaysTypes.ExWorking;
                }
                else
                {
                    dayType = WorkflowDaysTypes.ExHoliday;
                }
            }
            else
            {
                if (exception.IsWorking)
                {
                    dayType = WorkflowDaysTypes.Working;
                }
                else
                {
                    dayType = WorkflowDaysTypes.Holiday;
                }
            }
        }

        return dayType;
    }

    /// <summary>
    /// Returns the first matching entry in list order, or null; year 0 matches only entries stored
    /// with year 0.
    /// </summary>
    private WorkflowCalendarExceptionDayRec? FindException(int day, int month, int year, bool own)
    {
        WorkflowCalendarExceptionDayRec? result = null;
        foreach (var exception in from exception in FExDays
                 where exception.Day == day && exception.Month == month && exception.Year == year && exception.IsOwn == own
                 select exception)
        {
            result = exception;
            break;
        }

        return result;
    }

    /// <summary>
    /// Counts holidays with both ends included, swapping the dates if they come in reverse; returns
    /// 0 if either is the "no date" value.
    /// </summary>
    private int GetHolidayCount(DateTime start, DateTime stop)
    {
        var newStart = DateTime.FromOADate(0);
        var result = 0;
        if (start == DateTime.FromOADate(0) || stop == DateTime.FromOADate(0))
        {
            return result;
        }

        if (stop < start)
        {
            newStart = stop;
            stop = start;
            start = newStart;
        }

        var index = 0;
        newStart = start;
        while (newStart <= stop)
        {
            if (IsHoliday(newStart))
            {
                index++;
            }

            newStart = newStart.AddDays(1);
        }

        result = index;
        return result;
    }

    /// <summary>
    /// Mirror of GetPrevWorkingDay that steps forward instead of back.
    /// </summary>
    private DateTime GetNextWorkingDay(DateTime date)
    {
        var result = date;
        if (date > DateTime.FromOADate(0))
        {
            if (WeekTable != 127 || FExDays.Count != 0)
            {
                while (IsHoliday(date))
                {
            
                    date = date.AddDays(1);
                }
            }

            result = date;
        }
        return result;
    }
}
