/*
 * Serves task and workflow queries under api/tasks by forwarding each request to one of four
 * injected contracts. For most reads the contract's Value is handed to the inherited Mapper, which
 * casts it to a byte array and maps it into DTO rows. The workflow task list instead uses
 * ReadToEnumerable and then turns each task's RTF text into plain text. The two write endpoints
 * set a task's state and delete a task, and return nothing. The readonly fields set by the
 * constructor are the only state, so calls do not depend on each other.
 */
using System.Text;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;
using Welletec.Plm.AppServer.WebApi.DTO.Card;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Tools;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks;

[Route("api/tasks")]
[ApiController]
[ApiVersion("1.0")]
public class TasksController : ApiController
{
    private readonly ISuprContract _suprSystem;
    private readonly IRouteItemsContract _routeItemsSystem;
    private readonly IBPContract _bpSystem;
    private readonly ITaskAttributeMetaDataContract _taskAttributeMetaDataSystem;

    public TasksController(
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
    
    [HttpGet]
    [Route("incoming")]
    public IEnumerable<TaskDto> GetIncomingTasks(int userId)
    {
        // The array {1, 2, 3, 9} and the last argument 2 are fixed and never depend on the caller.
        // Outgoing and subscribed pass the same pair, while checking passes only {9}.
        return Mapper<TaskDto>(_suprSystem.suGetIncomingTasks(userId, new[] { 1, 2, 3, 9 }, 2).Value!);
    }
    
    [HttpGet]
    [Route("checking")]
    public IEnumerable<TaskDto> GetCheckingTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetCheckingTasks(userId, new[] { 9 }, 2).Value!);
    }
    
    [HttpGet]
    [Route("outgoing")]
    public IEnumerable<TaskDto> GetOutgoingTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetOutcomingTasks(userId, new[] { 1, 2, 3, 9 }, 2).Value!);
    }
    
    [HttpGet]
    [Route("subscribed")]
    public IEnumerable<TaskDto> GetSubscribedTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetSubscribedTasks(userId, new[] { 1, 2, 3, 9 }, 2).Value!);
    }
    
    [HttpGet]
    [Route("completed")]
    public IEnumerable<TaskDto> GetCompletedTasks(int userId)
    {
        // The completed and new lists take no array, only the trailing 2.
        return Mapper<TaskDto>(_suprSystem.suGetCompletedTasks(userId, 2).Value!);
    }
    
    [HttpGet]
    [Route("new")]
    public IEnumerable<TaskDto> GetNewTasks(int userId)
    {
        return Mapper<TaskDto>(_suprSystem.suGetNewTasks(userId, 2).Value!);
    }
    
    [HttpGet]
    [Route("wbs")]
    public IEnumerable<TaskDto> GetWbs(int idTask)
    {
        // Both zero arguments are fixed, and the result maps into the same TaskDto rows as the
        // task lists.
        return Mapper<TaskDto>(_suprSystem.suGetWBS(idTask, 0, 0, 2).Value!);
    }
    
    [HttpGet]
    [Route("attachments")]
    public IEnumerable<TaskAttachmentDto> GetTaskAttachments(int idTask)
    {
        return Mapper<TaskAttachmentDto>(_suprSystem.suGetTaskAttachments(idTask).Value!);
    }
    
    [HttpGet]
    [Route("subscribers")]
    public IEnumerable<TaskSubscriberDto> GetSubscribers(int idTask)
    {
        return Mapper<TaskSubscriberDto>(_suprSystem.suGetSubscribers(idTask).Value!);
    }
    
    [HttpGet]
    [Route("su-task-plan-attributes")]
    public IEnumerable<TaskPlanAttributesDto> GetTaskPlanAttributes(int usedFor)
    {
        return Mapper<TaskPlanAttributesDto>(_taskAttributeMetaDataSystem.suGetTaskPlanAttributes(usedFor).Value!);
    }
    
    [HttpGet]
    [Route("su-task-attr-values")]
    public IEnumerable<TaskAttrValueDto> GetTaskAttrValues(int taskId)
    {
        return Mapper<TaskAttrValueDto>(_suprSystem.suGetTaskAttrValues(taskId).Value!);
    }
    
    [HttpGet]
    [Route("wf-task-attr-values")]
    public IEnumerable<TaskAttrValueDto> GetWFTaskAttrValues(int taskId)
    {
        // The single taskId goes in a one-element array because GetStagesAttrValues takes an
        // array. Rows map to the same TaskAttrValueDto as su-task-attr-values.
        return Mapper<TaskAttrValueDto>(_routeItemsSystem.GetStagesAttrValues(new[] { taskId }).Value!);
    }
    
    [HttpGet]
    [Route("su-task")]
    public TaskDto? GetTask(int taskId)
    {
        // Only the first mapped row is returned. An empty result gives null, which ASP.NET Core by
        // default sends as 204 No Content.
        return Mapper<TaskDto>(_suprSystem.suGetTask(taskId, 2).Value!).FirstOrDefault();
    }

    [HttpGet]
    [Route("su-tasks")]
    public IEnumerable<TaskDto> GetTasks(string? taskIds)
    {
        // Items that int.TryParse rejects are dropped, and duplicates are kept. For example, "5,x,
        // 7,5" gives [5, 7, 5], because surrounding spaces still parse. A null or empty string
        // yields null, while "x" alone yields an empty array.
        var taskList = string.IsNullOrEmpty(taskIds)
            ? null
            : taskIds.Split(',')
                .Where(strId => int.TryParse(strId, out _))
                .Select(strId => int.Parse(strId))
                .ToArray();

        // taskList may be null or empty here, and either way it is passed on with the trailing 2.
        return Mapper<TaskDto>(_suprSystem.suGetTasks(taskList, 2).Value!);
    }

    [HttpPut]
    [Route("set-state")]
    public void SetState(TaskStateInputDto inDto)
    {
        // Only id, state and comment come from the body; the two zeros are fixed.
        _suprSystem.suSetState(inDto.taskId, inDto.state, 0, inDto.comment, 0);
    }

    [HttpDelete]
    [Route("delete-task")]
    public void DeleteTask(int taskId)
    {
        // The true flag is passed on every delete.
        _suprSystem.suDeleteTask(taskId, true);
    }
    
    [HttpGet]
    [Route("wf-task-list-for-actor")]
    public IEnumerable<WfTaskDto> GetWFTasks(int userId)
    {
        // ToArray materialises the rows, so the loop edits the same objects that are returned. A
        // lazily re-read sequence could hand back fresh objects, and the conversion would be lost.
        var wfTaskList = _routeItemsSystem.GetTaskListForActor(userId, 0).ReadToEnumerable<WfTaskDto>().ToArray();
        foreach (var wfTask in wfTaskList)
        {
            // The ! assumes every row has task text before conversion.
            wfTask.task = RtfToTextConverter.Convert(wfTask.task!);
        }

        return wfTaskList;
    }

    [HttpGet]
    [Route("wf-info-about-stage")]
    public IEnumerable<WFStageInfoDto> GetInfoAboutStage(int idStage)
    {
        return Mapper<WFStageInfoDto>(_routeItemsSystem.GetInfoAboutStage(idStage).Value!);
    }
    
    [HttpGet]
    [Route("wf-info-about-route")]
    public IEnumerable<RouteDto> GetInfoAboutRoute(int idRoute)
    {
        // Route, attachment and auditor queries go to the IBPContract rather than the task
        // contracts.
        return Mapper<RouteDto>(_bpSystem.GetInfoAboutRoute(idRoute).Value!);
    }
    
    [HttpGet]
    [Route("wf-bp-attachments")]
    public IEnumerable<BPAttachmentDto> GetBPAttachedObjects(int idBP, int idStage)
    {
        return Mapper<BPAttachmentDto>(_bpSystem.GetBPAttachedObjects(idBP, idStage).Value!);
    }
    
    [HttpGet]
    [Route("bp-auditors")]
    public IEnumerable<BPAuditorDto> GetBPAuditors(int idBP)
    {
        return Mapper<BPAuditorDto>(_bpSystem.GetBPAuditors(idBP).Value!);
    }
}
