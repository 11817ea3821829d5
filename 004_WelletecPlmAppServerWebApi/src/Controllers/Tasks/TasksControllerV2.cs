/*
 * Adds version 2.0 of the tasks API under a versioned route on top of the v1 controller, reusing
 * its task attribute metadata contract for two endpoints. One passes a new attribute's fields to
 * the contract and returns the new ID. The other reads every task attribute through the same
 * contract and converts the result into output DTOs whose properties carry Column attributes
 * naming the source fields.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks;

/// <summary>
/// Контроллер v2, предназначенный для работы с API.Tasks
/// </summary>
[Tags("Tasks")]
[Route("api/v{version:apiVersion}/tasks")]
[ApiVersion("2.0")]
public class TasksControllerV2 : TasksControllerV1
{
    /// <summary>
    /// Контроллер v2 для работы с api.Tasks
    /// </summary>
    /// <param name="suprSystem"></param>
    /// <param name="routeItemsSystem"></param>
    /// <param name="bpSystem"></param>
    /// <param name="taskAttributeMetaDataSystem"></param>
    public TasksControllerV2(
        ISuprContract suprSystem,
        IRouteItemsContract routeItemsSystem,
        IBPContract bpSystem,
        ITaskAttributeMetaDataContract taskAttributeMetaDataSystem)
        : base(suprSystem, routeItemsSystem, bpSystem, taskAttributeMetaDataSystem)
    {
    }

    /// <summary>Создание нового атрибута задачи, возвращает ID атрибута</summary>
    [HttpPost("new-task-attribute")]
    [ProducesResponseType(typeof(int), 200)]
    public ActionResult<int> NewTaskAttribute(NewTaskAttributeInputDto objectParams)
    {
        // The attribute type is cast to its int value because the contract takes it as an int;
        // name, list items and the list-only flag are passed through as received.
        var attrId = _taskAttributeMetaDataSystem.suNewTaskAttribute(
            objectParams.Name,
            (int) objectParams.AttributeType,
            objectParams.ListItems,
            objectParams.OnlyListItems);

        // The ID produced by the contract goes back as the 200 body.
        return Ok(attrId);
    }

    /// <summary>Возвращает атрибуты задачи</summary>
    [HttpGet("get-task-attributes")]
    [ProducesResponseType(typeof(IEnumerable<GetTaskAttributesOutputDto>), 200)]
    public ActionResult<IEnumerable<GetTaskAttributesOutputDto>> GetTaskAttributes()
    {
        // The whole result is converted into GetTaskAttributesOutputDto items, with no filter or
        // paging.
        var res = _taskAttributeMetaDataSystem.suGetTaskAttributes()
            .ReadToEnumerable<GetTaskAttributesOutputDto>();
        return Ok(res);
    }
}
