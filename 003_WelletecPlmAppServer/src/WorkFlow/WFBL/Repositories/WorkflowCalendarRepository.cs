using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models.Calendar;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;

/// <summary>
/// Описывает репозиторий по работе с календарями.
/// </summary>
public sealed class WorkflowCalendarRepository
{
    /// <summary>
    /// Контракт работы с календарями.
    /// </summary>
    private readonly ICalendarContract _calendarContract;
    /// <summary>
    /// Контракт работы с элементами маршрута.
    /// </summary>
    private readonly IRouteItemsContract _routeItemsContract;

    /// <summary>
    /// Инициализирует экземпляр репозитория работы с календарями.
    /// </summary>
    /// <param name="calendarContract">Контракт работы с календарями.</param>
    /// <param name="routeItemsContract">Контракт работы с элементами маршрута.</param>
    public WorkflowCalendarRepository(ICalendarContract calendarContract, IRouteItemsContract routeItemsContract)
    {
        // Both contracts are required; a null argument fails construction at once rather than on
        // first use.
        _calendarContract = calendarContract ?? throw new ArgumentNullException(nameof(calendarContract));
        _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
    }

    /// <summary>
    /// Получает информацию о календаре по идентификатору.
    /// </summary>
    /// <param name="calendarId">Идентификатор календаря.</param>
    /// <returns></returns>
    public Result<WorkflowCalendarInfo> GetInfoAboutCalendar(int calendarId)
    {
        // Only the first row is used; no row at all gives a Failure result instead of throwing.
        WorkflowCalendarInfo? result = _calendarContract.GetInfoAboutCalendar(calendarId).ReadToEnumerable<WorkflowCalendarInfo>().FirstOrDefault();
        if (result is null)
        {
            return Result.Failure<WorkflowCalendarInfo>($"Календарь с идентификатором \"{calendarId}\" не найден.");
        }

        // The model's Id always comes from the requested calendarId, not from the row.
        result.Id = calendarId;
        return Result.Success(result);
    }

    /// <summary>
    /// Получает исключения из календаря.
    /// </summary>
    /// <param name="calendarId">Иденитификатор календаря.</param>
    /// <returns></returns>
    public ReadOnlyCollection<WorkflowCalendarExceptionInfo> GetExceptionList(int calendarId)
        => _calendarContract.GetExceptionList(calendarId).ReadToEnumerable<WorkflowCalendarExceptionInfo>().ToList().AsReadOnly();

    /// <summary>
    /// Собрание необходимую информацию для передачи рабочих часов.
    /// </summary>
    /// <param name="routeId">Идентификатор маршрута.</param>
    /// <param name="itemId">Идентификатор этапа/подпроцесса..</param>
    /// <param name="termInfo">Соержит информацию о критическом сроке.</param>
    /// <param name="stageInfo">Содержит информацию об этапе.</param>
    /// <param name="calendar">Содержит информацию о календаре.</param>
    /// <returns>Результат выполнения <c>true</c> - успешно, <c>false</c> - ошибка.</returns>
    public bool CollectInfo(int routeId, int itemId, StageTypes itemType, DateTime dateBPStart, out RouteTaskTermInfo termInfo, out RouteTaskDatesInfo stageInfo, out WorkflowCalendar calendar)
    {
        bool result = false;

        TableResult routeItemsContractResult = null;

        // Any type other than Stage, SubFlow or MultiCard throws 70106, so the contract result is
        // never null past this switch.
        switch (itemType)
        {
            case StageTypes.Stage:
                routeItemsContractResult = _routeItemsContract.GetInfoAboutStage(itemId);
                break;
            case StageTypes.SubFlow:
                routeItemsContractResult = _routeItemsContract.GetInfoAboutSubFlow(itemId);
                break;
            // Сам форк не имеет параметров для просчета календарей. Он лишь разделяет потоки исполнения. Следовательно извлекаются из мулькарты.
            case StageTypes.MultiCard:
                routeItemsContractResult = _routeItemsContract.GetInfoAboutMultiTask(itemId);
                break;
            default:
                throw new PdmException(70106, $"Элемента с идентификатором \"{itemId}\" не является заданием, подпроцессом или мультизаданием.");
        }

        // First() throws when the item has no row. A null plan date becomes FromOADate(0), 30 Dec
        // 1899, because the property is not nullable. Any nonzero _FROM_BPSTART counts as true.
        termInfo = routeItemsContractResult.ToDataTable().AsEnumerable().Select(x => new RouteTaskTermInfo
        {
            CriticalTerm = x.Field<int>("_CRITICALTERM"),
            DateExecutedPlan = x.Field<DateTime?>("_DATE_EXECUTION_PLAN") ?? DateTime.FromOADate(0),
            TimeConstraint = x.Field<int>("_TIME_PLAN"),
            FromBpStart = x.Field<short>("_FROM_BPSTART") == 0 ? false : true,
        }).First();

        // Reads the same first row as the term info, converting the contract result to a table a
        // second time.
        stageInfo = routeItemsContractResult.ToDataTable().AsEnumerable().Select(x =>
        {
            // Only stages and subflows supply the send date and user; a multi-task leaves both
            // null.
            bool usesDefineDate = itemType == StageTypes.Stage || itemType == StageTypes.SubFlow;

            return new RouteTaskDatesInfo
            {
                DateSend = usesDefineDate ? x.Field<DateTime?>("_DATE_SEND") : null,
                UserId = usesDefineDate ? x.Field<int?>("_ID_USER") : null,
                DateStart = x.Field<DateTime?>("_DATE_START"),
                DateStop = x.Field<DateTime?>("_DATE_STOP"),
                State = (RouteItemStates)x.Field<int>("_STATE"),
                DateBPStart = dateBPStart,
            };
        }).First();

        // A null user, which includes every multi-task, becomes 0 and so gets calendar 0.
        calendar = LoadCalendar(stageInfo.UserId ?? 0);

        // The method never returns false; every failure path throws instead.
        result = true;

        return result;
    }

    /// <summary>
    /// Загружает календарь.
    /// </summary>
    /// <param name="userId">Идентификатор пользователя.</param>
    private WorkflowCalendar LoadCalendar(int userId)
    {
        // Non-positive user ids skip the per-user lookup and use calendar id 0.
        int calendarId = userId <= 0 ? 0 : (int)_calendarContract.GetUserCalendar(userId);

        // Загружаем описание основного календаря.
        var resultCalendarInfo = GetInfoAboutCalendar(calendarId);

        // A missing calendar surfaces as PdmException 70106, the same code as an unsupported item
        // type.
        if (resultCalendarInfo.IsFailure)
        {
            throw new PdmException(70106, resultCalendarInfo.Error);
        }
        var calendarInfo = resultCalendarInfo.Value;
        var calendarExceptionInfoList = GetExceptionList(calendarId);

        // Создаем и загружаем календарь.
        var result = new WorkflowCalendar
        {
            WorkDays = new HashSet<DayOfWeek> { DayOfWeek.Sunday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday },
            FExDays = new List<WorkflowCalendarExceptionDayRec>(),
            UseBase = true,
            Modified = false
        };

        // The calendar info and its exceptions are both loaded before this call, which receives
        // them together.
        result.LoadCalendarLocal(calendarInfo, calendarExceptionInfoList, true);

        return result;
    }
}
