namespace Welletec.Plm.Common.Extensions;

/// <summary>
/// The bounds of the day, week (from Monday), month, quarter and year of a date that the search's date masks name: a
/// start is the first day at midnight, an end the last day at 23:59:59.
/// </summary>
public static class DateTimeExtensions
{
   public static DateTime WithTime(this DateTime date, int hour, int minute, int second) =>
      new(date.Year, date.Month, date.Day, hour, minute, second, date.Kind);

   public static DateTime StartOfWeek(this DateTime date) => date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));

   public static DateTime EndOfWeek(this DateTime date) => date.StartOfWeek().AddDays(6).WithTime(23, 59, 59);

   public static DateTime StartOfMonth(this DateTime date) => new(date.Year, date.Month, 1, 0, 0, 0, date.Kind);

   public static DateTime EndOfMonth(this DateTime date) => date.StartOfMonth().AddMonths(1).AddDays(-1).WithTime(23, 59, 59);

   public static DateTime StartOfQuarter(this DateTime date) => new(date.Year, (date.Month - 1) / 3 * 3 + 1, 1, 0, 0, 0, date.Kind);

   public static DateTime EndOfQuarter(this DateTime date) => date.StartOfQuarter().AddMonths(3).AddDays(-1).WithTime(23, 59, 59);

   public static DateTime StartOfYear(this DateTime date) => new(date.Year, 1, 1, 0, 0, 0, date.Kind);

   public static DateTime EndOfYear(this DateTime date) => new(date.Year, 12, 31, 23, 59, 59, date.Kind);
}
