using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.ConfigServer;

/// <summary>
/// Персональные календари пользователей: рабочие дни недели, дни-исключения и журнал изменений.
/// The workflow's calendar contract has the same members (the workflow reads the users' calendars through it).
/// </summary>
internal class CalendarSystem : ServiceComponentBase, ICalendarContract, Contracts.WorkFlow.ICalendarContract
{
   public CalendarSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
      : base(dbSessionProvider, httpContextAccessor)
   {
   }

   /// <summary>
   /// The new calendar's id.
   /// </summary>
   public object CreateCalendar(int inIdUser) =>
      DbLoodsmanSession.CED_CreateCalendar(db, inIdUser);

   /// <inheritdoc/>
   public void UpdateCalendar(int inIdCalendar, sbyte inWeekTable, bool boUseBase) =>
      DbLoodsmanSession.CED_UpdateCalendar(db, inIdCalendar, inWeekTable, boUseBase);

   /// <inheritdoc/>
   public void DeleteCalendar(int inIdCalendar) =>
      DbLoodsmanSession.CED_DeleteCalendar(db, inIdCalendar);

   /// <summary>
   /// The user's calendar id, 0 when the user has none.
   /// </summary>
   public object GetUserCalendar(int inIdUser) =>
      DbLoodsmanSession.CVI_GetUserCalendar(db, inIdUser);

   /// <inheritdoc/>
   public TableResult GetInfoAboutCalendar(int inIdCalendar) =>
      DbLoodsmanSession.CVI_GetInfoAboutCalendar(db, inIdCalendar, MethodResult);

   /// <inheritdoc/>
   public TableResult GetCalendarLog(int inIdCalendar) =>
      DbLoodsmanSession.CVI_GetCalendarLog(db, inIdCalendar, MethodResult);

   /// <summary>
   /// The new exception's id.
   /// </summary>
   public object InsExceptionDay(int inIdCalendar, int inDay, int inMonth, int inYear, int isWorking) =>
      DbLoodsmanSession.CED_InsExceptionDay(db, inIdCalendar, inDay, inMonth, inYear, isWorking);

   /// <inheritdoc/>
   public void UpdExceptionDay(int inIdException, int inIsWorking, int inYear) =>
      DbLoodsmanSession.CED_UpdExceptionDay(db, inIdException, inIsWorking, inYear);

   /// <inheritdoc/>
   public void DeleteExceptionDay(int inIdException) =>
      DbLoodsmanSession.CED_DeleteExceptionDay(db, inIdException);

   /// <inheritdoc/>
   public TableResult GetExceptionList(int inIdCalendar) =>
      DbLoodsmanSession.CVI_GetExceptionList(db, inIdCalendar, MethodResult);

   /// <summary>
   /// Which personal calendars a user may see is not shown anywhere in the code, and nothing calls it.
   /// </summary>
   public TableResult GetPersonalCalendars() => Error.ThrowMethodNotSupported();
}
