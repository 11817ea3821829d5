/*
 * Declares the WCF operations for work calendars and their exception days. Calendars are created
 * per user id and then addressed by an int calendar id. Exception days belong to a calendar and
 * are addressed by their own int id once inserted. Every operation carries InWebApi and an
 * explicit Name with a Config_ prefix, so the wire name differs from the C# method name.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface ICalendarContract
    {
        [InWebApi][OperationContract(Name = "Config_CreateCalendar")]
	    object CreateCalendar(int inIdUser);

		[InWebApi] [OperationContract(Name = "Config_UpdateCalendar")]
		void UpdateCalendar(int inIdCalendar, sbyte inWeekTable, bool boUseBase);

		[InWebApi] [OperationContract(Name = "Config_DeleteCalendar")]
		void DeleteCalendar(int inIdCalendar);

		[InWebApi][OperationContract(Name = "Config_GetUserCalendar")]
		object GetUserCalendar(int inIdUser);

		[InWebApi][OperationContract(Name = "Config_GetInfoAboutCalendar")]
		TableResult GetInfoAboutCalendar(int inIdCalendar);

		[InWebApi][OperationContract(Name = "Config_GetCalendarLog")]
		TableResult GetCalendarLog (int inIdCalendar);

		/// <summary>
		/// The date arrives as three separate ints and the working flag as an int rather than a
		/// bool; UpdExceptionDay then takes the exception id with the flag and year only.
		/// </summary>
		[InWebApi][OperationContract(Name = "Config_InsExceptionDay")]
		object InsExceptionDay(int inIdCalendar, int inDay, int inMonth, int inYear, int isWorking);

		[InWebApi] [OperationContract(Name = "Config_UpdExceptionDay")]
		void UpdExceptionDay(int inIdException, int inIsWorking, int inYear);

		[InWebApi] [OperationContract(Name = "Config_DeleteExceptionDay")]
		void DeleteExceptionDay(int inIdException);

		[InWebApi][OperationContract(Name = "Config_GetExceptionList")]
		TableResult GetExceptionList(int inIdCalendar);

    }
}
