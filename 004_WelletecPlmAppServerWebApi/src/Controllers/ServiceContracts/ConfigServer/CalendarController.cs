using System.ComponentModel.DataAnnotations;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Calendar;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer;

/// <inheritdoc />
[Route("api/v{version:apiVersion}/[controller]")]
[ApiController]
[ApiVersion("2.0")]
public class CalendarController : ApiController
{
    /// <summary>
    /// This holds the calendar contract. All validation beyond the week mask is left to it.
    /// </summary>
    private readonly ICalendarContract _calendarContract;

    /// <summary>
    /// Конструктор контроллера <see cref="CalendarController"/>
    /// </summary>
    public CalendarController(ICalendarContract calendarSystem)
    {
        _calendarContract = calendarSystem;
    }


    /// <summary>
    /// Создать календарь пользователя
    /// </summary>
    /// <param name="userId">Идентификатор пользователя</param>
    /// <returns>[CALENDAR_ID]</returns>
    /// <response code="200">CALENDAR_ID - Идентификатор календаря пользователя</response>
    [HttpPost]
    [Route("create-calendar")]
    public ActionResult<int> CreateCalendar(int userId)
    {
        // The contract result is cast to int, so a non-integer value fails here at run time with
        // an invalid cast.
        int result = (int)_calendarContract.CreateCalendar(userId);
        return Ok(result);
    }

    /// <summary>
    /// Модификация информации о календаре
    /// </summary>
    /// <param name="calendarId">Идентификатор календаря</param>
    /// <param name="weekTable">Битовая маска рабочих дней недели календаря,
    /// <list type="table">
    /// <item>0x00 - нет рабочих дней</item>
    /// <item>0x01 - вс</item>
    /// <item>0x02 - пн</item>
    /// <item>0x04 - вт</item>
    /// <item>0x08 - ср</item>
    /// <item>0x10 - чт</item>
    /// <item>0x20 - пт</item>
    /// <item>0x40 - сб</item>
    /// </list>
    /// </param>
    /// <param name="boUseBase">Признак использования в данном календаре праздничных дней
    /// из календаря конфигурации ( 1 - да, 0 - нет )</param>
    /// <response code="200">Обновление прошло успешно</response>
    /// <response code="422">Некорректное значение параметра weekTable</response>
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpPut]
    [Route("update-calendar")]
    public IActionResult UpdateCalendar(int calendarId, [SwaggerFlags(typeof(WorkingDaysOfTheWeek))] sbyte weekTable, bool boUseBase)
    {
        // The mask is validated before anything is written. weekTable is an sbyte, so only values
        // up to 0x7F (all seven days) fit, and negative values reach this check.
        var validationResult = EnumValidator.CheckFlags((WorkingDaysOfTheWeek)weekTable);
        if (validationResult.IsFailure)
        {
            // Returns 422 with the validator's message, and the calendar stays unchanged.
            return UnprocessableEntity(validationResult.Error);
        }

        _calendarContract.UpdateCalendar(calendarId, weekTable, boUseBase);
        return Ok();
    }

    /// <summary>
    /// Удаление календаря
    /// </summary>
    /// <param name="calendarId">Идентификатор календаря</param>
    [HttpDelete]
    [Route("delete-calendar")]
    public IActionResult DeleteCalendar(int calendarId)
    {
        _calendarContract.DeleteCalendar(calendarId);
        return Ok();
    }

    /// <summary>
    /// Выдать значения полей календаря пользователя
    /// </summary>
    /// <param name="userId">Идентификатор пользователя</param>
    /// <returns>Идентификатор календаря</returns>
    [HttpGet]
    [Route("get-user-calendar")]
    public ActionResult<int> GetUserCalendar(int userId)
    {
        int result = (int)_calendarContract.GetUserCalendar(userId);
        return Ok(result);
    }

    /// <summary>
    /// Получить информацию о календаре пользователя
    /// </summary>
    /// <param name="calendarId">Идентификатор календаря</param>
    /// <returns>Информация о календаре пользователя</returns>
    /// <response code="200">Календарь пользователя успешно найден</response>
    /// <response code="404">Календарь пользователя не найден</response>
    [ProducesResponseType(typeof(GetInfoAboutCalendarOutputDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet]
    [Route("get-info-about-calendar")]
    public ActionResult<GetInfoAboutCalendarOutputDto> GetInfoAboutCalendar(int calendarId)
    {
        // Only the first row is used. No rows means the calendar does not exist, which gives 404
        // rather than an empty 200.
        var result = _calendarContract.GetInfoAboutCalendar(calendarId).ReadToEnumerable<GetInfoAboutCalendarOutputDto>().FirstOrDefault();
        if (result == null)
        {
            return NotFound($"Персональный календарь пользователя с идентификатором \"{calendarId}\" не существует");
        }

        return Ok(result);
    }

    /// <summary>
    /// Запрос значений полей из журнала календаря
    /// в соответствии с заданным идентификатором календаря.
    /// </summary>
    /// <param name="calendarId">Идентификатор календаря</param>
    /// <returns>[O_DESCRIPTION, O_LAST_TIME, O_LAST_USER, O_INITIATOR, O_INSERT_UPDATE_DELETE]
    /// O_DESCRIPTION - Действие.</returns>
    [HttpGet]
    [Route("get-calendar-log")]
    public ActionResult<IEnumerable<GetCalendarLogOutputDto>> GetCalendarLog(int calendarId)
    {
        var result = _calendarContract.GetCalendarLog(calendarId)
            .ReadToEnumerable<GetCalendarLogOutputDto>().ToList();
        return Ok(result);
    }

    /// <summary>
    /// Задать исключительный день календаря
    /// </summary>
    /// <param name="calendarId">Идентификатор календаря</param>
    /// <param name="inDay">День</param>
    /// <param name="inMonth">Месяц</param>
    /// <param name="inYear">Год</param>
    /// <param name="isWorking">Рабочий день ( 1 - да, 0 - нет )</param>
    /// <returns>[EXCEPTION_ID - Идентификатор исключительного дня календаря]</returns>
    [HttpPost]
    [Route("insert-exception-day")]
    public ActionResult<int> InsExceptionDay(int calendarId, int inDay, int inMonth, int inYear, int isWorking)
    {
        // Day, month and year go to the contract as separate numbers and are not checked here, so
        // an impossible date such as 31/2 is left for the contract to reject.
        int result = (int)_calendarContract.InsExceptionDay(calendarId, inDay, inMonth, inYear, isWorking);
        return Ok(result);
    }

    /// <summary>
    /// Модификация исключительного дня календаря.
    /// </summary>
    /// <param name="ExceptionId">Идентификатор исключительного дня календаря.</param>
    /// <param name="isWorking">Рабочий день ( 1 - да, 0 - нет )</param>
    /// <param name="year">Год</param>
    [HttpPut]
    [Route("update-exception-day")]
    public IActionResult UpdExceptionDay(int ExceptionId, int isWorking, int year)
    {
        // The exception day is addressed by its own id, not by its calendar. Only the working flag
        // and the year can be changed.
        _calendarContract.UpdExceptionDay(ExceptionId, isWorking, year);
        return Ok();
    }

    /// <summary>
    /// Удаление  исключительного дня  календаря
    /// </summary>
    [HttpDelete]
    [Route("delete-exception-day")]
    public IActionResult DeleteExceptionDay(int exceptionId)
    { 
        _calendarContract.DeleteExceptionDay(exceptionId);
        return Ok();
    }

    /// <summary>
    /// Получение информации об исключительных днях календаря
    /// </summary>
    /// <param name="calendarId">Идентификатор календаря</param>
    /// <returns>
    /// EXCEPTION_ID - Идентификатор исключительного дня календаря
    /// CALENDAR_ID  - Идентификатор календаря
    /// O_DESCRIPTION - Выходное сообщение типа ExData  ( Описание исключительного дня )
    /// IS_WORKING   - Признак не рабочего дня ( 1 - да. 0 - нет. )
    /// ST_YEAR      - Год
    /// DT_DATE      - Положение исключительного дня относительно начала отсчета
    /// ELEMENT_TYPE - Класс
    /// MASK         - Битовая маска рабочих дней недели календаря,определяющая
    /// положение исключительного дня относительно начала календаряNULL
    /// - календарь имеет фиксированные дни, 0x00 - нет рабочих дней,
    /// 0x01 - вс,
    /// 0x02 - пн,
    /// 0x04 - вт,
    /// 0x08 - ср,
    /// 0x10 - чт,
    /// 0x20 - пт,
    /// 0x40 - сб
    /// </returns>
    [HttpGet]
    [Route("get-exception-list")]
    public ActionResult<IEnumerable<GetExceptionListOutputDto>> GetExceptionList(int calendarId)
    {
        // ToList materialises the rows before the response is written, so the packet is fully read
        // inside the action.
        var result = _calendarContract.GetExceptionList(calendarId)
            .ReadToEnumerable<GetExceptionListOutputDto>().ToList();
        return Ok(result);
    }
}
