/*
 * Manages a user's personal calendar and its exception days over HTTP for API versions 3.0 to 5.0,
 * passing each operation to ICalendarContract. Create and lookup actions cast the contract's
 * return value to int, or map its result rows onto output DTOs through ReadToEnumerable. Update
 * and delete actions return an empty 200. Exception days are created under a calendar id, but they
 * are updated and deleted by their own id.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.Calendar;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Calendar;

[Tags("Calendar")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class CalendarControllerV3 : ApiController
{
    /// <summary>
    /// Контракт сервиса календаря
    /// </summary>
    private readonly ICalendarContract _calendarContract;

    public CalendarControllerV3(ICalendarContract calendarSystem)
    {
        _calendarContract = calendarSystem;
    }

    /// <summary>
    /// Создание персонального календаря пользователя
    /// </summary>
    [HttpPost("users/{id:int}/calendars/create")]
    public ActionResult<int> V3_CreateCalendar(int id)
    {
        // The contract's return value is cast to int before it is sent back in the 200 body.
        var result = (int)_calendarContract.CreateCalendar(id);
        return Ok(result);
    }

    /// <summary>
    /// Изменение данных календаря
    /// </summary>
    [HttpPut("calendars/{id:int}/update-data")]
    public IActionResult V3_UpdateCalendar(int id, UpdateCalendarInputDto item)
    {
        // WorkingDayOfTheWeek is narrowed to sbyte, so it must fit in -128..127. In the default
        // unchecked context a larger value wraps instead of failing.
        _calendarContract.UpdateCalendar(id, (sbyte)item.WorkingDayOfTheWeek, item.UseBaseCalendar);
        return Ok();
    }

    /// <summary>
    /// Удаление календаря
    /// </summary>
    [HttpDelete("calendars/{id:int}/delete")]
    public IActionResult V3_DeleteCalendar(int id)
    {
        _calendarContract.DeleteCalendar(id);
        return Ok();
    }

    /// <summary>
    /// Получение идентификатора календаря пользователя
    /// </summary>
    [HttpGet("users/{id:int}/calendars/calendar-id")]
    public ActionResult<int> V3_GetUserCalendar(int id)
    {
        var result = (int)_calendarContract.GetUserCalendar(id);
        return Ok(result);
    }

    /// <summary>
    /// Получение информации о календаре
    /// </summary>
    [ProducesResponseType(typeof(GetInfoAboutCalendarOutputDto), 200)]
    [ProducesResponseType(typeof(string), 404)]
    [HttpGet("calendars/{id:int}")]
    public ActionResult<GetInfoAboutCalendarOutputDto> V3_GetInfoAboutCalendar(int id)
    {
        // Only the first row is used. An empty result gives a 404 with a message naming the id,
        // rather than an empty 200.
        var result = _calendarContract.GetInfoAboutCalendar(id).ReadToEnumerable<GetInfoAboutCalendarOutputDto>()
            .FirstOrDefault();
        if (result == null)
            return NotFound($"Персональный календарь пользователя с идентификатором \"{id}\" не существует");
        return Ok(result);
    }

    /// <summary>
    /// Получение журнала изменений календаря
    /// </summary>
    [HttpGet("calendars/{id:int}/change-log")]
    public ActionResult<IEnumerable<GetCalendarLogOutputDto>> V3_GetCalendarLog(int id)
    {
        // The log rows are mapped onto the output DTO and gathered into a list before returning.
        var result = _calendarContract.GetCalendarLog(id).ReadToEnumerable<GetCalendarLogOutputDto>()
            .ToList();
        return Ok(result);
    }

    /// <summary>
    /// Создание дня-исключения в календаре
    /// </summary>
    [HttpPost("calendars/{id:int}/exception-days/create")]
    public ActionResult<int> V3_InsExceptionDay(int id, CreateExceptionDayInputDto item)
    {
        // Only an explicit false becomes 0. True, and null if the flag is nullable, become 1. For
        // example, day 5, month 3 with the flag true is stored as a working exception day.
        var result = (int)_calendarContract.InsExceptionDay(id, item.ExceptionDay, item.ExceptionMonth,
            item.ExceptionYear, item.ExceptionDayIsWorking != false ? 1 : 0);
        return Ok(result);
    }

    /// <summary>
    /// Изменение дня-исключения
    /// </summary>
    [HttpPut("exception-days/{id:int}/update-data")]
    public IActionResult V3_UpdExceptionDay(int id, UpdateExceptionDayInputDto item)
    {
        // Uses the same 0/1 encoding of the working flag. Only the flag and the year are passed,
        // so day and month are not changed through this call.
        _calendarContract.UpdExceptionDay(id, item.ExceptionDayIsWorking != false ? 1 : 0, item.ExceptionYear);
        return Ok();
    }

    /// <summary>
    /// Удаление дня-исключения
    /// </summary>
    [HttpDelete("exception-days/{id:int}/delete")]
    public IActionResult V3_DeleteExceptionDay(int id)
    {
        _calendarContract.DeleteExceptionDay(id);
        return Ok();
    }

    /// <summary>
    /// Получение списка дней-исключений календаря
    /// </summary>
    [HttpGet("calendars/{id:int}/exception-days")]
    public ActionResult<IEnumerable<GetExceptionListOutputDto>> V3_GetExceptionList(int id)
    {
        // An empty result is returned as an empty list with 200, unlike the single-calendar
        // lookup, which answers 404.
        var result = _calendarContract.GetExceptionList(id).ReadToEnumerable<GetExceptionListOutputDto>()
            .ToList();
        return Ok(result);
    }
}
