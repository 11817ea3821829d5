using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Helpers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class WorkflowCalendarTests
{
   // Monday to Friday; Wednesday 11 March 2026 is an own holiday; the base calendar gives 9 March of every year off.
   private static WorkflowCalendar Calendar()
   {
      var calendar = new WorkflowCalendar
      {
         WorkDays = [DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday]
      };
      calendar.LoadCalendarLocal(new WorkflowCalendarInfo { Id = 5, WeekTable = 31, UseBase = 1 },
         [new WorkflowCalendarExceptionInfo { Day = 11, Month = 3, Year = 2026, IsWorking = false, IsOwn = true }]);
      calendar.LoadCalendarLocal(new WorkflowCalendarInfo(),
         [new WorkflowCalendarExceptionInfo { Day = 9, Month = 3, Year = 0, IsWorking = false, IsOwn = true }], isOwn: false);
      return calendar;
   }

   [Fact]
   public void StopDateCountsWorkingDaysAndSkipsExceptionDays()
   {
      var calendar = Calendar();

      // Friday + 3 days, plus the weekend and the inherited 9 March, lands on the own holiday 11 March: Thursday 12th.
      Assert.Equal((new DateTime(2026, 3, 6), new DateTime(2026, 3, 12)),
         calendar.SetDateStop(new DateTime(2026, 3, 6), default, 3));
      // A start on Sunday moves past the inherited Monday holiday.
      Assert.Equal(new DateTime(2026, 3, 10), calendar.SetDateStop(new DateTime(2026, 3, 8), default, 1).start);
      Assert.Equal(new DateTime(2026, 3, 6), calendar.GetPrevWorkingDay(new DateTime(2026, 3, 9)));
   }

   [Fact]
   public void CompletedStageIsOverdueWhenStoppedAfterTheEarliestDeadline()
   {
      var calendar = Calendar();
      var term = new RouteTaskTermInfo { CriticalTerm = 3 };
      RouteTaskDatesInfo Stage(DateTime stop) => new()
      {
         DateStart = new DateTime(2026, 3, 6), DateStop = stop, State = RouteItemStates.Complete
      };

      Assert.False(WorkflowCalendarDatesHelper.CheckStageOverDue(term, Stage(new DateTime(2026, 3, 11, 18, 0, 0)), calendar));
      Assert.True(WorkflowCalendarDatesHelper.CheckStageOverDue(term, Stage(new DateTime(2026, 3, 12, 10, 0, 0)), calendar));

      // A planned date on Sunday moves back to Friday and becomes the earlier deadline.
      term.DateExecutedPlan = new DateTime(2026, 3, 8);
      Assert.True(WorkflowCalendarDatesHelper.CheckStageOverDue(term, Stage(new DateTime(2026, 3, 9, 9, 0, 0)), calendar));
      // Without a calendar, days are counted plainly against today.
      Assert.True(WorkflowCalendarDatesHelper.CheckStageOverDue(term, Stage(DateTime.Now), null));
   }
}
