using System.Collections.Generic;
using System.Linq;
using System.Net;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Welletec.Plm.AppServer.WebApi.DTO.Calendar;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Calendar
{
	/// <summary>
	/// Calendar endpoints for API version 2.0 only. Every action passes its arguments straight to
	/// ICalendarContract and wraps the result in an HTTP response.
	/// </summary>
	[Tags("Calendar")]
	[Route("api/v{version:apiVersion}/Calendar")]
	[ApiVersion("2.0")]
	public class CalendarControllerV2 : ApiController
	{
		private readonly ICalendarContract _calendarContract;

		public CalendarControllerV2(ICalendarContract calendarSystem)
		{
			_calendarContract = calendarSystem;
		}

		/// <summary>
		///  Создать календарь для пользователя
		/// </summary>
		[HttpPost("create-calendar")]
		public ActionResult<int> CreateCalendar(int userId)
		{
			int calendarId = (int)_calendarContract.CreateCalendar(userId);
			return Ok(calendarId);
		}

		/// <summary>
		/// Обновить календарь
		/// </summary>
		/// <param name="calendarId">Идентификатор календаря</param>
		/// <param name="weekTable">Код рабочих дней по неделе (1-пн 2-вт 4-ср 8-чт 16-пт 32-сб 64-вс)</param>
		/// <param name="boUseBase">Считать по умолчанию рабочие праздничные дни: 0-нет 1-да</param>
		[ProducesResponseType(typeof(string), (int)HttpStatusCode.UnprocessableEntity)]
		[HttpPut("update-calendar")]
		public IActionResult UpdateCalendar(int calendarId, [SwaggerFlags(typeof(WorkingDaysOfTheWeek))] sbyte weekTable, bool boUseBase)
		{
			// WorkingDaysOfTheWeek is a bit mask, one bit per day. For example, Monday to Friday
			// is 1+2+4+8+16 = 31, and all seven days is 127, which still fits in an sbyte. If
			// EnumValidator rejects the combination, the caller gets 422 with the validator's text
			// and the calendar is left unchanged.
			var checkEnum = EnumValidator.CheckFlags((WorkingDaysOfTheWeek)weekTable);
			if (checkEnum.IsFailure)
            {
				return UnprocessableEntity(checkEnum.Error);
			}

			// The raw sbyte is passed on, not the enum value; the cast above is only used for
			// validation.
			_calendarContract.UpdateCalendar(calendarId, weekTable, boUseBase);
			return Ok();
		}

		/// <summary>
		///Удалить календарь
		/// </summary>
		[HttpDelete("delete-calendar")]
		public IActionResult DeleteCalendar(int calendarId)
		{
			_calendarContract.DeleteCalendar(calendarId);
			return Ok();
		}

		/// <summary>
		///Получить календарь пользователя
		/// </summary>
		[HttpGet("get-user-calendar")]
		public ActionResult<int> GetUserCalendar(int userId)
		{
			// Unlike get-info-about-calendar, there is no not-found handling here; the contract's
			// id is returned as it is.
			int calendarId = (int)_calendarContract.GetUserCalendar(userId);
			return Ok(calendarId);
		}

		/// <summary>
		///Получить информацию о пользовательском календаре
		/// </summary>
		[ProducesResponseType(typeof(GetInfoAboutCalendarOutputDto), (int)HttpStatusCode.OK)]
		[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
		[HttpGet("get-info-about-calendar")]
		public ActionResult<GetInfoAboutCalendarOutputDto> GetInfoAboutCalendar(int calendarId)
		{
			// Only the first row is used. An empty result means no such calendar and becomes 404
			// with a message naming the id.
			var result = _calendarContract.GetInfoAboutCalendar(calendarId).ReadToEnumerable<GetInfoAboutCalendarOutputDto>().FirstOrDefault();
			if (result is null)
			{
				return NotFound($"Персональный календарь пользователя с идентификатором \"{calendarId}\" не существует");
			}

			return Ok(result);
		}

		/// <summary>
		///Получить журнал календаря
		/// </summary>
		[HttpGet("get-calendar-log")]
		public ActionResult<IEnumerable<GetCalendarLogOutputDto>> GetCalendarLog(int calendarId)
		{
			// ToList enumerates the rows inside the action, before the response is written.
			var results = _calendarContract.GetCalendarLog(calendarId).ReadToEnumerable<GetCalendarLogOutputDto>().ToList();

			return Ok(results);
		}

		/// <summary>
		///Добавить рабочее или выходное исключение в календарь
		/// </summary>
		/// <param name="calendarId">Идентификатор календаря</param>
		/// <param name="inDay">Дата исключения: день</param>
		/// <param name="inMonth">Дата исключения: месяц</param>
		/// <param name="inYear">Дата исключения: год</param>
		/// <param name="isWorking">Исключение: рабочий день</param>
		[HttpPost("insert-exception-day")]
		public ActionResult<int> InsExceptionDay(int calendarId, int inDay, int inMonth, int inYear, int isWorking)
        {
			// Day, month and year arrive as separate integers and are not checked here; the
			// contract returns the new exception's id.
			int idexception = (int)_calendarContract.InsExceptionDay(calendarId, inDay, inMonth, inYear, isWorking);
			return Ok(idexception);
		}

		/// <summary>
		/// Обновить рабочее или выходное исключение в календаре
		/// </summary>
		[HttpPut("update-exception-day")]
		public IActionResult UpdExceptionDay(int ExceptionId, int isWorking, int year)
		{
			_calendarContract.UpdExceptionDay(ExceptionId, isWorking, year);
			return Ok();
		}

		/// <summary>
		/// Удалить рабочее или выходное исключение из календаря
		/// </summary>
		[HttpDelete("delete-exception-day")]
		public IActionResult DeleteExceptionDay(int exceptionId)
		{
			_calendarContract.DeleteExceptionDay(exceptionId);
			return Ok();
		}

		/// <summary>
		/// Получить рабочие и выходные исключения календаря
		/// </summary>
		[HttpGet("get-exception-list")]
		public ActionResult<IEnumerable<GetExceptionListOutputDto>> GetExceptionList(int calendarId)
		{
			// An empty result is returned as an empty list, not as 404.
			var results = _calendarContract.GetExceptionList(calendarId).ReadToEnumerable<GetExceptionListOutputDto>().ToList();

			return Ok(results);
		}
	}
}
