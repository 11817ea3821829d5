/*
 * Adds versions 3.0, 4.0 and 5.0 of the tasks API on top of v2. It has read endpoints for workflow
 * stage attribute values and planned attributes, plus create, update and delete endpoints for task
 * attributes that exist only in 4.0 and 5.0. The write endpoints check in a fixed order: enum
 * checks come first and return 422, then an existence lookup returns 404, then the repository
 * call, whose failure becomes 400. Each of these steps returns a CSharpFunctionalExtensions
 * Result, and the endpoint branches on IsFailure and passes Error into the response body.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks;

/// <summary>
/// Контроллер v3, предназначенный для работы с API.Tasks
/// </summary>
[Tags("Tasks")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class TasksControllerV3 : TasksControllerV2
{
    /// <summary>
    /// Репозиторий атрибутов заданий
    /// </summary>
    private readonly TaskAttributesRepository _attributesRepository;

    /// <summary>
    /// Контроллер v3 для работы с api.Tasks
    /// </summary>
    /// <param name="suprSystem"></param>
    /// <param name="routeItemsSystem"></param>
    /// <param name="bpSystem"></param>
    /// <param name="taskAttributeMetaDataSystem"></param>
    /// <param name="attributesRepository"></param>
    public TasksControllerV3(
        ISuprContract suprSystem,
        IRouteItemsContract routeItemsSystem,
        IBPContract bpSystem,
        ITaskAttributeMetaDataContract taskAttributeMetaDataSystem,
        TaskAttributesRepository attributesRepository)
        : base(suprSystem, routeItemsSystem, bpSystem, taskAttributeMetaDataSystem)
    {
        // A missing repository is rejected when the controller is built, so the attribute
        // endpoints never reach a null field.
        _attributesRepository = attributesRepository ?? throw new ArgumentNullException(nameof(attributesRepository));
    }

    /// <summary>Возвращает значения атрибутов задания в маршруте</summary>
    /// <param name="taskId">ID задания</param>
    [MapToApiVersion("3.0")]
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [HttpGet("wf-task-attr-values")]
    public ActionResult<IEnumerable<GetWFTaskAttrValuesOutputDto>> V3_GetWFTaskAttrValues(int taskId)
    {
        // The collection expression wraps the single ID into a one-element array, so taskId 7 is
        // sent as [7] to the multi-task query.
        var res = _routeItemsSystem.GetStagesAttrValues([taskId])
            .ReadToEnumerable<GetWFTaskAttrValuesOutputDto>();
        return Ok(res);
    }

    /// <summary>Запрос позволяет получить результаты запроса wf-task-attr-values по нескольким заданиям</summary>
    /// <param name="objectParams">Идентификаторы заданий и атрибутов</param>
    [HttpPost("wf-tasks-attrs-values")]
    public ActionResult<IEnumerable<GetWFTaskAttrValuesOutputDto>> V3_GetWFTasksAttrValues(
        GetWFTasksAttrValuesInputDto objectParams)
    {
        // This action has no MapToApiVersion, so it is served in every version the controller
        // declares; both ID lists from the body go to the overload that also takes attribute IDs.
        var res = _routeItemsSystem.GetStagesAttrValues(objectParams.TaskIds, objectParams.AttributeIds)
            .ReadToEnumerable<GetWFTaskAttrValuesOutputDto>();
        return Ok(res);
    }

    /// <summary>Метод для вывода информации об атрибутах, запланированных к включению в маршрут/задание</summary>
    /// <param name="usedFor">Применимость атрибутов</param>
    [MapToApiVersion("3.0")]
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [HttpGet("su-task-plan-attributes")]
    public ActionResult<IEnumerable<GetTaskPlanAttributesOutputDto>> V3_GetTaskPlanAttributes(
        TaskAttributeApplicability usedFor)
    {
        // usedFor is bound as an enum here but still reaches the contract as its int value, the
        // same form v1 passed directly.
        var res = _taskAttributeMetaDataSystem.suGetTaskPlanAttributes((int) usedFor)
            .ReadToEnumerable<GetTaskPlanAttributesOutputDto>();
        return Ok(res);
    }

    /// <summary>Метод для создания атрибута</summary>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType<int>(200)]
    [ProducesResponseType<string>(400)]
    [ProducesResponseType<string>(422)]
    [HttpPost("attributes")]
    public IActionResult CreateTaskAttributeWithApplicability(
        CreateTaskAttributeWithApplicabilityInputDto objectParams)
    {
        // Model binding can fill an enum with any integer, so the attribute type is checked before
        // use; a failed check returns 422 with the validator's message.
        var resCheckAttributeType = EnumValidator.CheckEnum<TaskAttributeTypes>(objectParams.AttributeType);
        if (resCheckAttributeType.IsFailure)
        {
            return UnprocessableEntity(resCheckAttributeType.Error);
        }

        // Applicability is checked only after the type passes, so a body with both values invalid
        // reports only the type error.
        var resCheckApplicability =
            EnumValidator.CheckEnum<TaskAttributeApplicabilityForCreateOrUpdateTypes>(objectParams.Applicability);
        if (resCheckApplicability.IsFailure)
        {
            return UnprocessableEntity(resCheckApplicability.Error);
        }

        // The whole DTO goes to the repository; a failure there becomes 400, and success returns
        // the created attribute's ID.
        var resId = _attributesRepository.CreateTaskAttributeWithApplicability(objectParams);
        if (resId.IsFailure)
        {
            return BadRequest(resId.Error);
        }

        return Ok(resId.Value);
    }

    /// <summary>Метод для обновления атрибута</summary>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType<string>(400)]
    [ProducesResponseType<string>(404)]
    [ProducesResponseType<string>(422)]
    [HttpPut("attributes/{id:int}")]
    public IActionResult UpdateTaskAttributeWithApplicability(
        int id,
        UpdateTaskAttributeWithApplicabilityInputDto objectParams)
    {
        // The enum checks match the create endpoint and also return 422 on failure.
        var resCheckAttributeType = EnumValidator.CheckEnum<TaskAttributeTypes>(objectParams.AttributeType);
        if (resCheckAttributeType.IsFailure)
        {
            return UnprocessableEntity(resCheckAttributeType.Error);
        }

        var resCheckApplicability =
            EnumValidator.CheckEnum<TaskAttributeApplicabilityForCreateOrUpdateTypes>(objectParams.Applicability);
        if (resCheckApplicability.IsFailure)
        {
            return UnprocessableEntity(resCheckApplicability.Error);
        }

        // The attribute is looked up before the update so an unknown id returns 404. Because the
        // enum checks run first, a bad body sent for a missing id still returns 422.
        var resGetAttributeApplicability = _attributesRepository.GetTaskAttributeById(id);
        if (resGetAttributeApplicability.IsFailure)
        {
            return NotFound(resGetAttributeApplicability.Error);
        }

        // This runs only for an existing attribute, so a failure here becomes 400 rather than 404.
        var result = _attributesRepository.UpdateTaskAttributeWithApplicability(id, objectParams);
        if (result.IsFailure)
        {
            return BadRequest(result.Error);
        }

        // Success returns an empty 200.
        return Ok();
    }

    /// <summary>Метод для удаления атрибута</summary>
    [MapToApiVersion("4.0")]
    [MapToApiVersion("5.0")]
    [ProducesResponseType<string>(404)]
    [HttpDelete("attributes/{id:int}")]
    public IActionResult DeleteTaskAttribute(int id)
    {
        // Existence is checked first so a missing id returns 404 before any delete is tried.
        var resGetAttributeApplicability = _attributesRepository.GetTaskAttributeById(id);
        if (resGetAttributeApplicability.IsFailure)
        {
            return NotFound(resGetAttributeApplicability.Error);
        }

        // A repository failure on an attribute that exists becomes 400 with the repository's error
        // text.
        var res = _attributesRepository.DeleteTaskAttribute(id);
        if (res.IsFailure)
        {
            return BadRequest(res.Error);
        }

        return Ok();
    }
}
