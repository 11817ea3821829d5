/*
 * Declares the WCF contract for user calendars and their exception days. CreateCalendar and
 * GetUserCalendar take a user id and return an untyped object. Calls such as UpdateCalendar,
 * GetExceptionList and InsExceptionDay take the calendar id instead. Exception days are then
 * updated or deleted by their own id.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
    [ServiceContract]
    public interface ICalendarContract
    {
        [OperationContract]
        TableResult GetInfoAboutCalendar(int inIdCalendar);

        [OperationContract]
        object CreateCalendar(int inIdUser);

        /// <summary>
        /// inWeekTable is an sbyte, so only values from -128 to 127 fit.
        /// </summary>
        [OperationContract]
        void UpdateCalendar(int inIdCalendar, sbyte inWeekTable, bool boUseBase);

        [OperationContract]
        object GetUserCalendar(int inIdUser);

        [OperationContract]
        void DeleteCalendar(int inIdCalendar);

        [OperationContract]
        TableResult GetExceptionList(int inIdCalendar);

        [OperationContract]
        object InsExceptionDay(int inIdCalendar, int inDay, int inMonth, int inYear, int inIsWorking);

        [OperationContract]
        void UpdExceptionDay(int inIdException, int inIsWorking, int inYear);

        [OperationContract]
        void DeleteExceptionDay(int inIdException);

        [OperationContract]
        TableResult GetCalendarLog(int inIdCalendar);

        /// <summary>
        /// Получить список доступных пользователю персональных календарей. Возвращает TableResult с полями
        /// Calendar_ID int,
        /// User_ID    int,
        /// USER_NAME  string
        /// </summary>
        [OperationContract]
        TableResult GetPersonalCalendars();
    }
}
