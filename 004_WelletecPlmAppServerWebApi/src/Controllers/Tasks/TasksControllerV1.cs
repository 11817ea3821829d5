using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Tools;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks;

/// <summary>
/// Контроллер v1, предназначенный для работы с API.Tasks
/// </summary>
[Tags("Tasks")]
[Route("api/tasks")]
[ApiVersion("1.0")]
public class TasksControllerV1 : ApiController
{
    /// <summary>Контракт для работы с заданиями</summary>
    private readonly ISuprContract _suprSystem;

    /// <summary>
    /// Protected so the V2 and V3 subclasses can call the route-items and attribute-metadata
    /// contracts directly. _suprSystem and _bpSystem stay private, and subclasses reach them only
    /// through the inherited actions.
    /// </summary>
    protected readonly IRouteItemsContract _routeItemsSystem;
    private readonly IBPContract _bpSystem;
    protected readonly ITaskAttributeMetaDataContract _taskAttributeMetaDataSystem;

    /// <summary>
    /// Контроллер для работы с api.Tasks
    /// </summary>
    /// <param name="suprSystem"></param>
    /// <param name="routeItemsSystem"></param>
    /// <param name="bpSystem"></param>
    /// <param name="taskAttributeMetaDataSystem"></param>
    public TasksControllerV1(
        ISuprContract suprSystem,
        IRouteItemsContract routeItemsSystem,
        IBPContract bpSystem,
        ITaskAttributeMetaDataContract taskAttributeMetaDataSystem)
    {
        _suprSystem = suprSystem;
        _routeItemsSystem = routeItemsSystem;
        _bpSystem = bpSystem;
        _taskAttributeMetaDataSystem = taskAttributeMetaDataSystem;
    }

    /// <summary>
    /// Возвращает список входящих заданий
    /// </summary>
    [HttpGet]
    [Route("incoming")]
    public IEnumerable<TaskDto> GetIncomingTasks(int userId)
    {
        // Incoming, outgoing and subscribed lists pass the same filter array {1, 2, 3, 9}. The
        // checking list passes only {9}, and completed and new pass no array at all.
        return Mapper<TaskDto>(_suprSystem.suGetIncomingTasks(userId, new int[] { 1, 2, 3, 9 }, 2).Value);
    }

    /// <summary>Возвращает список заданий на проверку</summary>
    [HttpGet]
    [Route("checking")]
    public IEnumerable<TaskDto> GetCheckingTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetCheckingTasks(userId, new int[] { 9 }, 2).Value);
    }

    /// <summary>
    /// Возвращает список исходящих заданий
    /// </summary>
    [HttpGet]
    [Route("outgoing")]
    public IEnumerable<TaskDto> GetOutgoingTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetOutcomingTasks(userId, new int[] { 1, 2, 3, 9 }, 2).Value);
    }

    /// <summary>
    /// Возвращает список подписанных заданий
    /// </summary>
    [HttpGet]
    [Route("subscribed")]
    public IEnumerable<TaskDto> GetSubscribedTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetSubscribedTasks(userId, new int[] { 1, 2, 3, 9 }, 2).Value);
    }

    /// <summary>
    /// Возвращает список завершенных задания
    /// </summary>
    [HttpGet]
    [Route("completed")]
    public IEnumerable<TaskDto> GetCompletedTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetCompletedTasks(userId, 2).Value);
    }

    /// <summary>
    /// Возвращает список настраиваемых заданий
    /// </summary>
    [HttpGet]
    [Route("new")]
    public IEnumerable<TaskDto> GetNewTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetNewTasks(userId, 2).Value);
    }

    /// <summary>
    /// Возвращает список вложенных задач
    /// </summary>
    [HttpGet]
    [Route("wbs")]
    public IEnumerable<TaskDto> GetWbs(int idTask)
    {
        // Both middle arguments are fixed at 0, so callers choose only the task id.
        return Mapper<TaskDto>(_suprSystem.suGetWBS(idTask, 0, 0, 2).Value);
    }

    /// <summary>
    /// Возвращает список вложений к заданию
    /// </summary>
    [HttpGet]
    [Route("attachments")]
    public IEnumerable<TaskAttachmentDto> GetTaskAttachments(int idTask)
    {
        return Mapper<TaskAttachmentDto>(_suprSystem.suGetTaskAttachments(idTask).Value);
    }

    /// <summary>
    /// Возвращает список подписчиков
    /// </summary>
    [HttpGet]
    [Route("subscribers")]
    public IEnumerable<TaskSubscriberDto> GetSubscribers(int idTask)
    {
        return Mapper<TaskSubscriberDto>(_suprSystem.suGetSubscribers(idTask).Value);
    }

    /// <summary>
    /// Возвращает запланированные атрибуты заданий
    /// </summary>
    [HttpGet]
    [Route("su-task-plan-attributes")]
    public IEnumerable<TaskPlanAttributesDto> GetTaskPlanAttributes(int usedFor)
    {
        // usedFor goes through as a raw int. The v3 action on the same route binds it to
        // TaskAttributeApplicability instead.
        return Mapper<TaskPlanAttributesDto>(_taskAttributeMetaDataSystem.suGetTaskPlanAttributes(usedFor).Value);
    }

    /// <summary>
    /// Возвращает значения запланированных атрибутов
    /// </summary>
    [HttpGet]
    [Route("su-task-attr-values")]
    public IEnumerable<TaskAttrValueDto> GetTaskAttrValues(int taskId)
    {
        return Mapper<TaskAttrValueDto>(_suprSystem.suGetTaskAttrValues(taskId).Value);
    }

    /// <summary>
    /// Возвращает значения запланированных атрибутов в маршруте
    /// </summary>
    [HttpGet]
    [Route("wf-task-attr-values")]
    public IEnumerable<TaskAttrValueDto> GetWFTaskAttrValues(int taskId)
    {
        // Wraps the single id in an array, because the v3 batch endpoint uses the same
        // GetStagesAttrValues call with many ids.
        return Mapper<TaskAttrValueDto>(_routeItemsSystem.GetStagesAttrValues(new int[] { taskId }).Value);
    }

    /// <summary>
    /// Возвращает информацию о задании
    /// </summary>
    [HttpGet]
    [Route("su-task")]
    public TaskDto? GetTask(int taskId)
    {
        // An empty result yields null. If suGetTask returns several rows, only the first is kept.
        return Mapper<TaskDto>(_suprSystem.suGetTask(taskId, 2).Value).FirstOrDefault();
    }

    /// <summary>
    /// Возвращает информацию о заданиях
    /// </summary>
    /// <param name="taskIds">ID заданий через запятую</param>
    [HttpGet]
    [Route("su-tasks")]
    public IEnumerable<TaskDto> GetTasks(string taskIds)
    {
        // An empty or null taskIds passes null to suGetTasks, not an empty array. Pieces that do
        // not parse as int are dropped silently, and spaces around a number are allowed: "5,
        // 7,abc,99999999999" gives [5, 7], and "abc" alone gives an empty array. Duplicates are
        // kept.
        var taskIdsArray = String.IsNullOrEmpty(taskIds) ?
            null :
            taskIds.Split(',').Where(strId => int.TryParse(strId, out _)).Select(strId => int.Parse(strId)).ToArray();
        return Mapper<TaskDto>(_suprSystem.suGetTasks(taskIdsArray, 2).Value);
    }

    /// <summary>
    /// Метод для смены состояния задачи
    /// </summary>
    /// <param name="inDto"></param>
    [HttpPut]
    [Route("set-state")]
    public void SetState(TaskStateInputDto inDto)
    {
        // The third argument is always 0, and this endpoint gives callers no way to set it.
        _suprSystem.suSetState(inDto.taskId, inDto.state, 0, inDto.comment);
    }

    /// <summary>
    /// Удаление задачи
    /// </summary>
    [HttpDelete]
    [Route("delete-task")]
    public void DeleteTask(int taskId)
    {
        _suprSystem.suDeleteTask(taskId);
    }

    /// <summary>
    /// Метод для получения списка WFTasks
    /// </summary>
    /// <param name="userId">Ид учетной записи пользователя</param>
    /// <remarks>c версии 4.0 нужно использовать V4_GetTaskListForActor</remarks>
    [Obsolete("Используй V4_GetTaskListForActor")]
    [IgnoreApiExceptVersionTo("1.0")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpGet]
    [Route("wf-task-list-for-actor")]
    public IEnumerable<WfTaskDto> GetWFTasks(int userId)
    {
        // ToArray fixes the items once, so the objects whose task text is rewritten in the loop
        // below are the same objects that are returned.
        var res = _routeItemsSystem.GetTaskListForActor(userId, 0).ReadToEnumerable<WfTaskDto>().ToArray();
        foreach (var item in res)
        {
            // The task field is overwritten with text converted from RTF, so callers of this
            // endpoint get only the converted text for each item.
            item.task = RtfToTextConverter.Convert(item.task);
        }

        return res;
    }

    /// <summary>
    /// Метод для получения информации об этапе согласования
    /// </summary>
    /// <param name="idStage">ID этапа</param>
    [HttpGet]
    [Route("wf-info-about-stage")]
    public IEnumerable<WFStageInfoDto> GetInfoAboutStage(int idStage)
    {
        return Mapper<WFStageInfoDto>(_routeItemsSystem.GetInfoAboutStage(idStage).Value);
    }

    /// <summary>Метод для получения информации о маршруте</summary>
    /// <param name="idRoute">Id маршрута</param>
    /// <remarks>
    /// <b>c версии 3.0 нужно использовать V3_GetInfoAboutRoute</b>
    /// </remarks>
    [Obsolete("Используй V3_GetInfoAboutRoute")]
    [IgnoreApiExceptVersionTo("1.0")]
    [IgnoreApiExceptVersionTo("2.0")]
    [HttpGet]
    [Route("wf-info-about-route")]
    public IEnumerable<RouteDto> GetInfoAboutRoute(int idRoute)
    {
        return Mapper<RouteDto>(_bpSystem.GetInfoAboutRoute(idRoute).Value);
    }

    /// <summary>Возвращает объекты, приложенные к BP</summary>
    /// <param name="idBP">Ид BP</param>
    /// <param name="idStage">Ид этапа</param>
    /// <remarks>
    /// c версии 3.0 нужно использовать V3_GetBPAttachedObjects.
    /// </remarks>
    [Obsolete("Используй V3_GetBPAttachedObjects")]
    [IgnoreApiExceptVersionTo("1.0")]
    [IgnoreApiExceptVersionTo("2.0")]
    [HttpGet]
    [Route("wf-bp-attachments")]
    public IEnumerable<BPAttachmentDto> GetBPAttachedObjects(int idBP, int idStage)
    {
        return Mapper<BPAttachmentDto>(_bpSystem.GetBPAttachedObjects(idBP, idStage).Value);
    }

    /// <summary>Возвращает участников согласования BP</summary>
    /// <param name="idBP">Ид BP</param>
    /// <remarks>
    /// c версии 3.0 нужно использовать V3_GetBPAuditors
    /// </remarks>
    [Obsolete("Используй V3_GetBPAuditors")]
    [IgnoreApiExceptVersionTo("1.0")]
    [IgnoreApiExceptVersionTo("2.0")]
    [HttpGet]
    [Route("bp-auditors")]
    public IEnumerable<BPAuditorDto> GetBPAuditors(int idBP)
    {
        return Mapper<BPAuditorDto>(_bpSystem.GetBPAuditors(idBP).Value);
    }
}
