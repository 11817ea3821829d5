/*
 * Exposes workflow endpoints under api/v{version}/Workflow for API versions 2.0 to 5.0, forwarding
 * request DTOs to an injected process contract (whole routes) and a route-items contract (stages,
 * multi-tasks, sub-flows and their sequences). Before each call, boolean flags become 1/0 integers
 * and enum values are cast to int. Read endpoints map the returned data to output DTOs with
 * ReadToEnumerable and convert every Task field from RTF to plain text. Endpoints marked obsolete
 * point callers to V4 replacements.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Tools;
using AppServer.Contracts.WorkFlow.WFBL;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Workflow;


[Tags("Workflow")]
[Route("api/v{version:apiVersion}/Workflow")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class WorkflowControllerV2 : ApiController
{
    private readonly IBPContract _bpSystem;
    private readonly IRouteItemsContract _routeItemsSystem;
    private readonly IWorkflowBusinessLogic _workflowBusinessLogic;

    /// <summary>
    /// Every dependency is mandatory, so a missing registration throws ArgumentNullException when
    /// the controller is built rather than on the first request that needs it.
    /// </summary>
    public WorkflowControllerV2(IBPContract bpSystem, IRouteItemsContract routeItemsSystem, IWorkflowBusinessLogic workflowBusinessLogic)
    {
        _bpSystem = bpSystem ?? throw new ArgumentNullException(nameof(bpSystem));
        _routeItemsSystem = routeItemsSystem ?? throw new ArgumentNullException(nameof(routeItemsSystem));
        _workflowBusinessLogic = workflowBusinessLogic ?? throw new ArgumentNullException(nameof(workflowBusinessLogic));
    }

    [Obsolete("Используй V4_CreateNewProcess")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPost("create-new-process")]
    public ActionResult<int> CreateNewProcess(CreateNewProcessInputDto objectParams)
    {
        // The id returned by the process contract is sent back unchanged in a 200 response; the
        // DTO fields are not validated here.
        var result = _bpSystem.CreateNewProcess(objectParams.DbName, objectParams.ObjectId, objectParams.RouteName);
        return Ok(result);
    }

    [Obsolete("Используй V4_CreateNewProcessBy")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPost("create-new-process-by")]
    public ActionResult<int> CreateNewProcessBy(CreateNewProcessByInputDto objectParams)
    {
        var result = _bpSystem.CreateNewProcessBy(objectParams.DbName, objectParams.ObjectId, objectParams.RouteName, objectParams.BaseRouteId);
        return Ok(result);
    }

    [Obsolete("Используй V4_DeleteProcess")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpDelete("delete-process/{routeId:int}")]
    public ActionResult DeleteProcess(int routeId)
    {
        _bpSystem.DeleteProcess(routeId);
        return Ok();
    }

    [Obsolete("Используй V4_SetStateOfProcess")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPut("set-state-of-process")]
    public ActionResult SetStateOfProcess(SetStateOfProcessInputDto objectParams)
    {
        // The State enum is cast to int, so its underlying numbers must match the state codes the
        // process contract expects.
        _bpSystem.SetStateOfProcess(objectParams.RoutId, (int)objectParams.State);
        return Ok();
    }

    [Obsolete("Используй V4_CreateStage")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPost("create-stage")]
    public ActionResult<int> CreateStage(CreateStageInputDto objectParams)
    {
        // A null in the ref slot distinguishes this call from UpdateStage, which passes the
        // existing StageId through the same InsUpdStageIntoBP call; whatever the contract leaves
        // in the slot becomes the response.
        object? result = null;

        _routeItemsSystem.InsUpdStageIntoBP(
            objectParams.Task,
            objectParams.CriticalTerm,
            objectParams.DatePlan,
            objectParams.CanControl ? 1 : 0,
            objectParams.IsActive ? 1 : 0,
            objectParams.RoleId,
            objectParams.UserId,
            objectParams.RouteId,
            objectParams.CanTransform ? 1 : 0,
            ref result,
            objectParams.TimeConstraint,
            objectParams.FromBpStart);

        // If the contract leaves anything other than a boxed int, for example the original null,
        // the response is 0 instead of an error.
        return Ok(result as int? ?? 0);
    }

    [Obsolete("Используй V4_UpdateStage")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPut("update-stage")]
    public ActionResult UpdateStage(UpdateStageInputDto objectParams)
    {
        // The boxed StageId identifies the stage being changed, and RouteId is passed as null.
        // Flags go through ToNullableInt, so a flag the client omits arrives as null rather than
        // 0. Whatever the contract writes back into id is ignored.
        object? id = objectParams.StageId;

        _routeItemsSystem.InsUpdStageIntoBP(
            objectParams.Task,
            objectParams.CriticalTerm,
            objectParams.DatePlan,
            ToNullableInt(objectParams.CanControl),
            ToNullableInt(objectParams.IsActive),
            objectParams.RoleId,
            objectParams.UserId,
            null,
            ToNullableInt(objectParams.CanTransform),
            ref id,
            objectParams.TimeConstraint,
            objectParams.FromBpStart);

        return Ok();
    }

    [HttpPost("create-multi-task")]
    public ActionResult<int> CreateMultiTask(CreateMultiTaskInputDto objectParams)
    {
        // All flags here are non-nullable, so they always reach the contract as 1 or 0.
        // CheckBpStart, QuorumUnit and AppointerWorkers are enums cast to their int values.
        var result = _routeItemsSystem.CreateMultiTask(
            objectParams.RouteId,
            objectParams.Task,
            objectParams.TimeLimit,
            objectParams.PlanEnd,
            objectParams.CanControl ? 1 : 0,
            objectParams.IsActive ? 1 : 0,
            objectParams.TimeConstraint,
            (int)objectParams.CheckBpStart,
            objectParams.Quorum,
            (int)objectParams.QuorumUnit,
            objectParams.RejectImmediate,
            (int)objectParams.AppointerWorkers);
        return Ok(result);
    }

    [HttpPut("update-multi-task")]
    public ActionResult UpdateMultiTask(UpdateMultiTaskInputDto objectParams)
    {
        // Unlike update-stage and update-sub-flow, every flag is sent as an explicit 1 or 0. An
        // update therefore always overwrites CanControl and IsActive, even when the client meant
        // to change only the text.
        _routeItemsSystem.UpdateMultiTask(
            objectParams.MultiTaskId,
            objectParams.Task,
            objectParams.TimeLimit,
            objectParams.PlanEnd,
            objectParams.CanControl ? 1 : 0,
            objectParams.IsActive ? 1 : 0,
            objectParams.TimeConstraint,
            (int)objectParams.CheckBPStart,
            objectParams.Quorum,
            (int)objectParams.QuorumUnit,
            objectParams.RejectImmediate,
            (int)objectParams.AppointWorkers,
            objectParams.CheckAccess);
        return Ok();
    }

    [HttpPost("create-sub-flow")]
    public ActionResult<int> CreateSubFlow(CreateSubFlowInputDto objectParams)
    {
        // The new sub-flow id comes back through the out parameter, not through a return value.
        _routeItemsSystem.InsSubFlow(
            objectParams.RouteId,
            objectParams.TRouteId,
            objectParams.RoleId,
            objectParams.UserId,
            objectParams.Task,
            objectParams.TimeLimit,
            objectParams.PlanEnd,
            objectParams.CanControl ? 1 : 0,
            objectParams.Active ? 1 : 0,
            objectParams.CanStopWith ? 1 : 0,
            objectParams.CanTransform ? 1 : 0,
            out var result,
            objectParams.TimeConstraint,
            (int)objectParams.FromBpStart);
        // As in CreateStage, an out value that is not a boxed int is reported as 0.
        return Ok(result as int? ?? 0);
    }

    [HttpPut("update-sub-flow")]
    public ActionResult UpdateSubFlow(UpdateSubFlowInputDto objectParams)
    {
        // The nullable casts keep omitted values as null: a null FromBPStart stays null after the
        // (int?) cast, and null flags stay null through ToNullableInt.
        _routeItemsSystem.UpdateSubFlow(
            objectParams.SubFlowId,
            objectParams.UserId,
            objectParams.Task,
            objectParams.TimeLimit,
            objectParams.PlanEnd,
            ToNullableInt(objectParams.CanControl),
            ToNullableInt(objectParams.IsActive),
            ToNullableInt(objectParams.CanStopWith),
            ToNullableInt(objectParams.CanTransform),
            objectParams.TRouteId,
            objectParams.TimeConstraint,
            (int?)objectParams.FromBPStart);
        return Ok();
    }

    [Obsolete("Используй V4_TransformStageToSubProcess")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPost("transform-stage-to-sub-process")]
    public ActionResult TransformStageToSubProcess(TransformStageToSubProcessInputDto objectParams)
    {
        _routeItemsSystem.TransformStageToSubProcess(objectParams.StageId, objectParams.TRouteId);
        return Ok();
    }

    [Obsolete("Используй V4_TransformSubProcessToStage")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPost("transform-sub-process-to-stage")]
    public ActionResult TransformSubProcessToStage(TransformSubProcessToStageInputDto objectParams)
    {
        _routeItemsSystem.TransformSubProcessToStage(objectParams.SubFlowId);
        return Ok();
    }

    [Obsolete("Используй V4_SetTaskState")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPut("set-task-state")]
    public ActionResult SetTaskState(SetTaskStateInputDto objectParams)
    {
        _routeItemsSystem.SetTaskState(objectParams.RouteId, objectParams.OperationId, (int)objectParams.State, objectParams.Message);
        return Ok();
    }

    [HttpPost("add-route-items-seq")]
    public ActionResult AddRouteItemsSeq(AddRouteItemsSeqInputDto objectParams)
    {
        // Reverse (return) sequences are stored through a separate contract call; every other
        // sequence type is passed to AddRouteItemsSeq with its enum value as an int.
        if (objectParams.Type != RouteItemSequenceTypes.Reverse)
        {
            _routeItemsSystem.AddRouteItemsSeq(objectParams.FirstStageId, objectParams.SecondStageId, (int)objectParams.Type);
        }
        else
        {
            // On the reverse path FirstStageId must be set. Calling .Value on a null nullable
            // throws InvalidOperationException, so the request fails instead of creating a partial
            // link.
            _routeItemsSystem.AddRouteItemsRetSeq(objectParams.FirstStageId!.Value, objectParams.SecondStageId);
        }
        
        return Ok();
    }

    [Obsolete("Используй V4_RollBackStages")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpPut("roll-back-stages")]
    public ActionResult RollBackStages(RollBackStagesInputDto objectParams)
    {
        _routeItemsSystem.RollBackStages(objectParams.RouteId, objectParams.FirstId, objectParams.SecondId, objectParams.Stages, objectParams.Message);
        return Ok();
    }

    [Obsolete("Используй V4_GetRouteTasks")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpGet("get-route-tasks")]
    public ActionResult<IEnumerable<GetRouteTasksOutputDto>> GetRouteTasks(int routeId)
    {
        // Collects the PrevItemId of every reverse sequence on the route into a hash set, so each
        // task below is checked with a constant-time lookup instead of a rescan of the sequences.
        var reverseSequenceInitiators = _routeItemsSystem.GetItemSequenceOnBP(routeId)
            .ReadToEnumerable<RouteItemsSequence>()
            .Where(s => s.SequenceType == RouteItemSequenceTypes.Reverse)
            .Select(s => s.PrevItemId)
            .ToHashSet();

        // The tasks are materialised with ToList before returning, so the in-place edits inside
        // Select run exactly once per row.
        var result = _routeItemsSystem.GetRouteTasks(routeId, 0)
            .ReadToEnumerable<GetRouteTasksOutputDto>()
            .Select(x =>
            {
                // The stored task text is RTF and is replaced with its plain-text form before it
                // reaches the client.
                x.Task = RtfToTextConverter.Convert(x.Task);
                // A task is flagged when it starts a reverse sequence. For example, a reverse
                // sequence with PrevItemId 7 marks the task whose OperationId is 7 as true, and
                // every other task stays false.
                x.HasReturnSequence = reverseSequenceInitiators.Contains(x.OperationId);
                return x;
            })
            .ToList();

        return Ok(result);
    }

    [Obsolete("Используй V4_GetInfoAboutSubFlow")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpGet("get-info-about-sub-flow")]
    public ActionResult<IEnumerable<GetInfoAboutSubFlowOutputDto>> GetInfoAboutSubFlow(int subFlowId)
    {
        var result = _routeItemsSystem.GetInfoAboutSubFlow(subFlowId)
            .ReadToEnumerable<GetInfoAboutSubFlowOutputDto>()
            .Select(x =>
            {
                // Same RTF-to-text conversion as in GetRouteTasks, applied to each sub-flow row.
                x.Task = RtfToTextConverter.Convert(x.Task);
                return x;
            })
            .ToList();
        return Ok(result);
    }

    [HttpGet("get-info-about-multi-task")]
    public ActionResult<IEnumerable<GetInfoAboutMultiTaskOutputDto>> GetInfoAboutMultiTask(int multiTaskId)
    {
        // Follows the sub-flow query pattern: read the rows, convert each Task from RTF, then
        // materialise the list.
        var result = _routeItemsSystem.GetInfoAboutMultiTask(multiTaskId)
            .ReadToEnumerable<GetInfoAboutMultiTaskOutputDto>()
            .Select(x =>
            {
                // Rows are changed in place and returned, so the DTO instances produced by
                // ReadToEnumerable are the ones serialised.
                x.Task = RtfToTextConverter.Convert(x.Task);
                return x;
            })
            .ToList();
        return Ok(result);
    }

    [Obsolete("Используй V4_GetInfoAboutStage")]
    [IgnoreApiExceptVersionTo("2.0")]
    [IgnoreApiExceptVersionTo("3.0")]
    [HttpGet("get-info-about-stage")]
    public ActionResult<IEnumerable<GetInfoAboutStageOutputDto>> GetInfoAboutStage(int stageId)
    {
        // The result is a list even though it is looked up by a single stageId, so clients receive
        // every row the contract returns.
        var result = _routeItemsSystem.GetInfoAboutStage(stageId)
            .ReadToEnumerable<GetInfoAboutStageOutputDto>()
            .Select(x =>
            {
                // Task is converted from RTF to plain text for each stage row.
                x.Task = RtfToTextConverter.Convert(x.Task);
                return x;
            })
            .ToList();
        return Ok(result);
    }

    /// <summary>
    /// Maps true to 1, false to 0 and null to null, so partial updates can leave a flag unchanged
    /// by sending null instead of forcing it to 0.
    /// </summary>
    private int? ToNullableInt(bool? value) => value.HasValue ? (value.Value ? 1 : 0) : null;
}
