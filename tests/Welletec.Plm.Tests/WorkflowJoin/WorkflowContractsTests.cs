/*
 * Checks, in a session of user 7, that a calendar made for a user is found again as that user's
 * calendar with its week table, base flag and owner. It also checks that an exception day added to
 * the calendar reads back, and that the connection contract reports the session's user and
 * database.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;
using WorkFlow = Welletec.Plm.AppServer.Contracts.WorkFlow;

namespace Welletec.Plm.Tests.WorkflowJoin;

/// <summary> The workflow's calendar and connection contracts of the program, as the workflow logic reads them. </summary>
public sealed class WorkflowContractsTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void TheWorkflowReadsTheUsersCalendarAndTheSessionsDatabaseAndUser()
   {
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (7, 7, 'sidorov', 'Сидоров С. С.') on conflict do nothing");
      var (info, days, user, database) = fixture.Call(7, sp =>
      {
         var calendars = sp.GetRequiredService<WorkFlow.ICalendarContract>();
         // The contract returns ids as objects, hence the casts.
         var id = (int)calendars.CreateCalendar(7);
         calendars.UpdateCalendar(id, 15, true);
         calendars.InsExceptionDay(id, 11, 3, 2026, 0);
         // The calendar is looked up again by user rather than through the id just made, so the
         // link from user to calendar is checked as well.
         var calendar = (int)calendars.GetUserCalendar(7);
         var connection = sp.GetRequiredService<WorkFlow.IConnectionContract>();
         return (calendars.GetInfoAboutCalendar(calendar).ReadToEnumerable<WorkflowCalendarInfo>().Single(),
            calendars.GetExceptionList(calendar).ReadToEnumerable<WorkflowCalendarExceptionInfo>().ToList(),
            connection.CurrentUserID, connection.CurrentDataBase);
      });

      Assert.Equal((15, 1, (int?)7), (info.WeekTable, info.UseBase, info.UserId));
      var day = Assert.Single(days);
      Assert.Equal((11, 3, 2026, false, true), (day.Day, day.Month, day.Year, day.IsWorking, day.IsOwn));
      // The database name is the fixture's own, which the session's connection info carries.
      Assert.Equal((7, fixture.Database.Name), (user, database));
   }
}
