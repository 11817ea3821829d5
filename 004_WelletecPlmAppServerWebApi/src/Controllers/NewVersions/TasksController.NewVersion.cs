/*
 * Extends the base tasks controller for API version 2 with two task-attribute actions, one that
 * creates an attribute and one that lists them. Both are routed under the fixed path
 * api/v{version}/tasks instead of the controller-name token.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using static Welletec.Plm.AppServer.WebApi.Extensions.TableResultExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

[Route("api/v{version:apiVersion}/tasks")]
[ApiVersion(Constants.VersionV2)]
public sealed class TasksController : Welletec.Plm.AppServer.WebApi.Controllers.Tasks.TasksController
{
    /// <summary>
    /// Keeps its own reference to the task-attribute contract; the same instance is also handed to
    /// the base, and the two actions here use it.
    /// </summary>
    private readonly ITaskAttributeMetaDataContract _taskAttributeMetaDataSystem;

    public TasksController(ISuprContract suprSystem, IRouteItemsContract routeItemsSystem, IBPContract bpSystem, ITaskAttributeMetaDataContract taskAttributeMetaDataSystem) : base(suprSystem, routeItemsSystem, bpSystem, taskAttributeMetaDataSystem)
    {
        _taskAttributeMetaDataSystem = taskAttributeMetaDataSystem;
    }


    /// <summary>
    /// Создание атрибута задачи.
    /// </summary>
    /// <param name="objectParams">Параметры создания атрибута.</param>
    [HttpPost("new-task-attribute")]
    [ProducesResponseType(typeof(int), 200)]
    public ActionResult<int> NewTaskAttribute(NewTaskAttributeInputDto objectParams)
    {
        // AttributeType is cast to int before the call, and the contract's return value,
        // documented as an int, goes back to the caller with status 200.
        var item = _taskAttributeMetaDataSystem.suNewTaskAttribute(
            objectParams.Name, (int)objectParams.AttributeType,
            objectParams.ListItems, objectParams.OnlyListItems);

        return Ok(item);
    }

    /// <summary>
    /// Получение атрибута задачи.
    /// </summary>
    /// <returns>Найденная информация.</returns>
    [HttpGet("get-task-attributes")]
    [ProducesResponseType(typeof(IEnumerable<GetTaskAttributesOutputDto>), 200)]
    public ActionResult<IEnumerable<GetTaskAttributesOutputDto>> GetTaskAttributes()
    {
        // Takes no filter and reads the contract's whole result into the DTO sequence.
        var item = _taskAttributeMetaDataSystem.suGetTaskAttributes()
            .ReadToEnumerable<GetTaskAttributesOutputDto>();
        
        return Ok(item);
    }
}
