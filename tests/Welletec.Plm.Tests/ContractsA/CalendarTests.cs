/*
 * Walks one user's calendar through its life over the v2 Calendar REST API, in a session logged in
 * through ProgramSession. A user is inserted directly and starts on the base calendar. It is then
 * given its own calendar, which takes the base one. Exception days are added to both calendars,
 * the own day is changed and deleted, and the change log and the calendar's deletion are checked.
 * Each step uses ids returned by earlier steps, so the order matters.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.ContractsA;

/// <summary> api/v2/Calendar (ConfigServer/CalendarSystem) of the program after a login. </summary>
public sealed class CalendarTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults match property names without regard to case, so the server's camelCase JSON
   /// binds to the positional records below.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Info(int WeekTable, int UseBase, int UserId);

   private record ExceptionDay(int ExceptionId, int Day, int Month, int Year, int IsWorking, int IsOwn);

   private record LogEntry(int UserId, string UserName, string Description);

   [Fact]
   public async Task A_users_calendar_gets_its_week_and_exception_days_and_logs_the_changes()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "ca-cal");
      const string api = "api/v2/Calendar/";
      // The insert has a fixed id and no conflict clause, so this test can add the user only once
      // per fixture database.
      db.Execute("insert into md_types.users (id, name) values (50, 'petrov')");
      const int userId = 50;

      // A user without a calendar has the base calendar (0), whose exception days a calendar that takes it shows as not its own.
      Assert.Equal(0, await client.GetFromJsonAsync<int>($"{api}get-user-calendar?userId={userId}"));
      // Calendar 0 is the base calendar: it has no base of its own and no user, and these are the
      // values it reports.
      Assert.Equal(new Info(31, 0, 0), await client.GetFromJsonAsync<Info>($"{api}get-info-about-calendar?calendarId=0", Json));
      // The exception day is added to the base calendar before the user's calendar exists. It
      // appears later in the user's list only because that calendar takes the base one.
      var baseDay = await (await client.PostAsync($"{api}insert-exception-day?calendarId=0&inDay=1&inMonth=5&inYear=2026&isWorking=0", null)).Content.ReadFromJsonAsync<int>();
      var id = await (await client.PostAsync($"{api}create-calendar?userId={userId}", null)).Content.ReadFromJsonAsync<int>();
      Assert.Equal(id, await client.GetFromJsonAsync<int>($"{api}get-user-calendar?userId={userId}"));
      (await client.PutAsync($"{api}update-calendar?calendarId={id}&weekTable=63&boUseBase=true", null)).EnsureSuccessStatusCode();
      // boUseBase=true is reported back as UseBase 1, and the calendar belongs to the user it was
      // created for.
      Assert.Equal(new Info(63, 1, userId), await client.GetFromJsonAsync<Info>($"{api}get-info-about-calendar?calendarId={id}", Json));

      var day = await (await client.PostAsync($"{api}insert-exception-day?calendarId={id}&inDay=9&inMonth=5&inYear=2026&isWorking=0", null)).Content.ReadFromJsonAsync<int>();
      (await client.PutAsync($"{api}update-exception-day?ExceptionId={day}&isWorking=1&year=2027", null)).EnsureSuccessStatusCode();
      // The base day comes first with IsOwn 0, and the user's own day follows with IsOwn 1.
      Assert.Equal([new ExceptionDay(baseDay, 1, 5, 2026, 0, 0), new ExceptionDay(day, 9, 5, 2027, 1, 1)],
         await client.GetFromJsonAsync<ExceptionDay[]>($"{api}get-exception-list?calendarId={id}", Json));
      (await client.DeleteAsync($"{api}delete-exception-day?exceptionId={day}")).EnsureSuccessStatusCode();
      Assert.Equal(0, Assert.Single(await client.GetFromJsonAsync<ExceptionDay[]>($"{api}get-exception-list?calendarId={id}", Json)).IsOwn);

      var log = await client.GetFromJsonAsync<LogEntry[]>($"{api}get-calendar-log?calendarId={id}", Json);
      // Five entries match the changes made to this calendar: create, update, insert day, update
      // day and delete day. The base calendar's day isn't logged here. Every entry carries the
      // logged-in user.
      Assert.Equal(5, log.Length);
      Assert.All(log, x => Assert.Equal("ivanov", x.UserName));

      (await client.DeleteAsync($"{api}delete-calendar?calendarId={id}")).EnsureSuccessStatusCode();
      // A deleted calendar gives 404 rather than an empty result.
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"{api}get-info-about-calendar?calendarId={id}")).StatusCode);
   }
}
