/*
 * Overrides the version 1 Supr task-editing actions for API versions 2 through 5 with a shared
 * pattern. Each action unpacks its input DTO into one call on the Supr contract and reads the
 * returned data into a list of error DTOs. It answers 400 with that list when the list has entries
 * and a bare 200 when it is empty.
 */
using Asp.Versioning;

using System.Collections.Generic;
using System.Linq;

using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts.WorkFlow;

using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Supr;

[ApiVersion(ApiVersions.V2)]
[ApiVersion(ApiVersions.V3)]
[ApiVersion(ApiVersions.V4)]
[ApiVersion(ApiVersions.V5)]
[Tags("Supr")]
public class SuprControllerV2 : SuprControllerV1
{
    /// <summary>
    /// The contract is stored by the base class, and every override below reaches it through
    /// _suprSystem.
    /// </summary>
    public SuprControllerV2(ISuprContract suprSystem) : base(suprSystem)
    {
    }

    /// <summary>
    /// Only the 400 response declares a body type, because success returns Ok with no content.
    /// </summary>
    [HttpPost("set-tasks-states")]
    [ProducesResponseType(typeof(IEnumerable<SetTasksStatesOutputDto>), 400)]
    public override IActionResult SetTasksStates([FromBody] SetTasksStatesInputDto objectParams)
    {
        // ToList makes the Count check below possible; if one of two tasks is rejected, the list
        // holds one row and the client gets 400 with that row.
        var errors = _suprSystem.suSetTasksStates(objectParams.TaskAndStates).ReadToEnumerable<SetTasksStatesOutputDto>().ToList();

        if (errors.Count > 0)
            return BadRequest(errors);

        return Ok();
    }

    [HttpPost("set-task-plan-parameters")]
    [ProducesResponseType(typeof(IEnumerable<SetTaskPlanParametersOutputDto>), 400)]
    public override IActionResult SetTaskPlanParameters([FromBody] SetTaskPlanParametersInputDto objectParams)
    {
        // The plan parameters collection is forwarded as a whole; any rows that come back are
        // treated as errors.
        var errors = _suprSystem.suSetTaskPlanParameters(objectParams.PlanParameters).ReadToEnumerable<SetTaskPlanParametersOutputDto>().ToList();

        if (errors.Count > 0)
            return BadRequest(errors);

        return Ok();
    }

    [HttpPost("set-worker-to-tasks")]
    [ProducesResponseType(typeof(IEnumerable<SetWorkerToTasksOutputDto>), 400)]
    public override IActionResult SetWorkerToTasks([FromBody] SetWorkerToTasksInputDto objectParams)
    {
        // The five DTO fields are passed positionally, so their order has to match the contract's
        // parameter order.
        var errors = _suprSystem.suSetWorkerToTasks(objectParams.TaskIds, objectParams.ActorId, objectParams.IsTrusted,
            objectParams.UserWorkLoad, objectParams.IsTakeWorkLoadUser).ReadToEnumerable<SetWorkerToTasksOutputDto>().ToList();

        if (errors.Count > 0)
            return BadRequest(errors);

        return Ok();
    }

    [HttpPost("set-checker-to-tasks")]
    [ProducesResponseType(typeof(IEnumerable<SetCheckerToTasksOutputDto>), 400)]
    public override IActionResult SetCheckerToTasks([FromBody] SetCheckerToTasksInputDto objectParams)
    {
        // The same actor is set as checker for every task id in the request.
        var errors = _suprSystem.suSetCheckerToTasks(objectParams.TaskIds, objectParams.ActorId).ReadToEnumerable<SetCheckerToTasksOutputDto>().ToList();

        if (errors.Count > 0)
            return BadRequest(errors);

        return Ok();
    }

    [HttpPost("set-actual-work-to-tasks")]
    [ProducesResponseType(typeof(IEnumerable<SetActualWorkToTasksOutputDto>), 400)]
    public override IActionResult SetActualWorkToTasks([FromBody] SetActualWorkToTasksInputDto objectParams)
    {
        // One Work value is applied to all listed task ids.
        var errors = _suprSystem.suSetActualWorkToTasks(objectParams.TaskIds, objectParams.Work).ReadToEnumerable<SetActualWorkToTasksOutputDto>().ToList();

        if (errors.Count > 0)
            return BadRequest(errors);

        return Ok();
    }

    /// <summary>
    /// This action and the attribute update use PUT, while the other task actions use POST.
    /// </summary>
    [HttpPut("update-props-to-tasks")]
    [ProducesResponseType(typeof(IEnumerable<UpdatePropsToTasksOutputDto>), 400)]
    public override IActionResult UpdatePropsToTasks([FromBody] UpdatePropsToTasksInputDto objectParams)
    {
        // Eight positional arguments; swapping fields of the same type, such as the two
        // restrictions, would still compile but send values to the wrong parameters.
        var errors = _suprSystem.suUpdatePropsToTasks(objectParams.TaskIds, objectParams.Topic, objectParams.Description, objectParams.AuthorId,
                objectParams.Priority, objectParams.CalcDirection, objectParams.BeginRestriction, objectParams.EndRestriction)
            .ReadToEnumerable<UpdatePropsToTasksOutputDto>().ToList();

        if (errors.Count > 0)
            return BadRequest(errors);

        return Ok();
    }

    [HttpPut("update-attr-value-to-tasks")]
    [ProducesResponseType(typeof(IEnumerable<UpdateAttrValueToTasksOutputDto>), 400)]
    public override IActionResult UpdateAttrValueToTasks([FromBody] UpdateAttrValueToTasksInputDto objectParams)
    {
        // The named attribute is set to the single given value on every listed task.
        var errors = _suprSystem.suUpdateAttrValueToTasks(objectParams.TaskIds, objectParams.AttrName, objectParams.Value).ReadToEnumerable<UpdateAttrValueToTasksOutputDto>().ToList();

        if (errors.Count > 0)
            return BadRequest(errors);

        return Ok();
    }

    [HttpPost("set-subscribers-to-tasks")]
    [ProducesResponseType(typeof(IEnumerable<SetSubscribersToTasksOutputDto>), 400)]
    public override IActionResult SetSubscribersToTasks([FromBody] SetSubscribersToTasksInputDto objectParams)
    {
        // The subscriber list is sent together with the task ids, and any returned rows become a
        // 400.
        var errors = _suprSystem.suSetSubscribersToTasks(objectParams.TaskIds, objectParams.Subscribers).ReadToEnumerable<SetSubscribersToTasksOutputDto>().ToList();

        if (errors.Count > 0)
            return BadRequest(errors);

        return Ok();
    }
}
