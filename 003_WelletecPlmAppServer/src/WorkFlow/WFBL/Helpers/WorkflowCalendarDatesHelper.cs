/*
 * Decides whether a workflow stage is overdue. With no calendar, the public CheckStageOverDue uses
 * a simple day-count check. With a calendar, it asks GetCriticalStopDate for the earliest deadline
 * computed over working days, then compares that deadline to the stage's stop date or to the
 * current time. DateTime.FromOADate(0) serves throughout as the "no date" value, and a term info
 * that is all zero means the stage has no deadline.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;
using System;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums.Calendar;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Helpers;

public static class WorkflowCalendarDatesHelper
{
    public static bool CheckStageOverDue(RouteTaskTermInfo termInfo, RouteTaskDatesInfo stageInfo,
        WorkflowCalendar? calendar)
    {
        var result = false;
        var now = DateTime.Now;
        
        if (calendar == null)
        {
            result = CheckStageOverDue(termInfo, stageInfo);
        }
        else
        {
            var stopCritical = GetCriticalStopDate(termInfo, stageInfo, calendar);
            // No deadline could be derived, so the stage is never reported overdue.
            if (stopCritical > DateTime.FromOADate(0))
            {
                if (stageInfo.State == RouteItemStates.Complete)
                {
                    // A completed stage is judged by when it actually stopped, not by the current
                    // time; DateStop must have a value here.
                    result = stageInfo.DateStop!.Value > stopCritical;
                }
                else
                {
                    result = now > stopCritical;
                }
            }
        }

        return result;
    }

    private static DateTime GetCriticalStopDate(RouteTaskTermInfo termInfo, RouteTaskDatesInfo stageInfo, WorkflowCalendar? calendar)
    {
        // Builds up to three candidate deadlines (critical term, planned date, time constraint)
        // and returns the earliest one that is set.
        var result = DateTime.FromOADate(0);
        var datePlan = DateTime.FromOADate(0);
        
        if (termInfo.DateExecutedPlan == DateTime.FromOADate(0) &&
            termInfo.TimeConstraint == 0 &&
            termInfo.CriticalTerm == 0)
        {
            return result;
        }

        var stopCritical = DateTime.FromOADate(0);
        var stopPlan = DateTime.FromOADate(0);
        var stopExec = DateTime.FromOADate(0);

        if (termInfo.CriticalTerm > 0)
        {
            DateTime startDate;

            // The critical term counts from DateStart when it is set, else from DateSend, which
            // must then have a value.
            if (stageInfo.DateStart is { } dateStart && dateStart > DateTime.FromOADate(0))
            {
                startDate = dateStart;
            }
            else
            {
                startDate = stageInfo.DateSend!.Value;
            }

            if (calendar != null)
            {
                (startDate, stopCritical) = calendar.SetDateStop(startDate, stopCritical, termInfo.CriticalTerm);
            }
            else
            {
                stopCritical = startDate.AddDays(termInfo.CriticalTerm);
            }
        }

        if (termInfo.DateExecutedPlan > DateTime.FromOADate(0))
        {
            if (calendar != null)
            {
                // A planned date that falls on a holiday is moved back to the previous working
                // day.
                datePlan = calendar.GetPrevWorkingDay(termInfo.DateExecutedPlan);
            }
            else
            {
                datePlan = termInfo.DateExecutedPlan;
            }
        }
        
        
        if (termInfo.TimeConstraint > 0)
        {
            if (termInfo.FromBpStart && stageInfo.DateBPStart > DateTime.FromOADate(0))
            {
                // SetDateStop also writes the start, shifted to the next working day, back into
                // the caller's stageInfo; the DateSend branch below does the same.
                if (calendar != null)
                {
                    (stageInfo.DateBPStart, stopExec) =
                        calendar.SetDateStop(stageInfo.DateBPStart, stopExec, termInfo.TimeConstraint);
                }
                else
                {
                    stopExec = stageInfo.DateBPStart.AddDays(termInfo.TimeConstraint);
                }
            }
            else if (!termInfo.FromBpStart)
            {
                if (stageInfo.DateSend is { } dateSend && dateSend > DateTime.FromOADate(0))
                {
                    if (calendar != null)
                    {
                        (stageInfo.DateSend, stopExec) = calendar.SetDateStop(dateSend, stopExec, termInfo.TimeConstraint);
                    }
                    else
                    {
                        stopExec = dateSend.AddDays(termInfo.TimeConstraint);
                    }
                }
            }
        }

        if (stopCritical > DateTime.FromOADate(0))
        {
            result = stopCritical;
        }

        // && binds tighter than ||, so the plan date is taken if it is earlier than the current
        // result or if no result is set yet. For example, a critical date of 10 Mar and a plan of
        // 8 Mar give 8 Mar.
        if (result > DateTime.FromOADate(0) && datePlan > DateTime.FromOADate(0) && datePlan < result || 
            result == DateTime.FromOADate(0) && datePlan > DateTime.FromOADate(0))
        {
            result = datePlan;
        }

        // The same rule applies to the time-constraint deadline, so the earliest of the three
        // wins.
        if (result > DateTime.FromOADate(0) && stopExec > DateTime.FromOADate(0) && stopExec < result || 
            result == DateTime.FromOADate(0) && stopExec > DateTime.FromOADate(0))
        {
            result = stopExec;
        }

        return result;
    }

    /// <summary>
    /// A calendar-free check using plain day counts. Later checks overwrite earlier ones rather
    /// than combining with them. A set planned date alone decides the result; otherwise the time
    /// constraint decides when its start date is set; otherwise the critical-term result stands.
    /// </summary>
    private static bool CheckStageOverDue(RouteTaskTermInfo termInfo, RouteTaskDatesInfo stageInfo)
    {
        var result = false;
        
        if (termInfo.DateExecutedPlan == DateTime.FromOADate(0) && termInfo.TimeConstraint == 0 &&
            termInfo.CriticalTerm == 0)
        {
            return result;
        }

        // Unlike the calendar version, the critical term here applies only when DateStart is set,
        // with no fallback to DateSend.
        if (termInfo.CriticalTerm > 0 && stageInfo.DateStart is { } dateStart && dateStart > DateTime.FromOADate(0))
        {
            result = dateStart.AddDays(termInfo.CriticalTerm) < DateTime.Now;
        }

        if (termInfo.DateExecutedPlan > DateTime.FromOADate(0))
        {
            // The comparison is with Today, so a stage becomes overdue only from the day after the
            // planned date.
            result = DateTime.Today > termInfo.DateExecutedPlan;
        }
        else if (termInfo.TimeConstraint > 0)
        {
            if (termInfo.FromBpStart && stageInfo.DateBPStart > DateTime.FromOADate(0))
            {
                result = stageInfo.DateBPStart.AddDays(termInfo.TimeConstraint) < DateTime.Now;
            }
            else if (!termInfo.FromBpStart && stageInfo.DateSend is { } dateSend && dateSend > DateTime.FromOADate(0))
            {
                result = dateSend.AddDays(termInfo.TimeConstraint) < DateTime.Now;
            }
        }
        return result;
    }
}
