/*
 * Exposes workflow endpoints under API versions 2.0 and 3.0 that forward request DTOs to two
 * contracts. IBPContract handles whole processes: create, delete and set state.
 * IRouteItemsContract handles route items: stages, multitasks, subflows, sequences, task states
 * and rollbacks. Create calls turn flags into 1/0 integers and enums into their integer values.
 * The stage and subflow updates use ToNullableInt, so a flag the client omits reaches the contract
 * as null. Read endpoints map the contract's rows to DTOs and convert each RTF Task field to plain
 * text. GetRouteTasks also marks tasks that start a reverse sequence.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Tools;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Workflow;

[ApiController]
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
public class WorkflowController : ApiController
{
    private readonly IBPContract _bpSystem;
    private readonly IRouteItemsContract _routeItemsSystem;

    /// <summary>
    /// Neither dependency is null-checked here, so a missing one surfaces only when an endpoint
    /// uses it.
    /// </summary>
    public WorkflowController(IBPContract bpSystem, IRouteItemsContract routeItemsSystem)
    {
        _bpSystem = bpSystem;
        _routeItemsSystem = routeItemsSystem;
    }

    /// <summary>
    /// Метод создает новый бизнес-процесс
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("create-new-process")]
    public ActionResult<int> CreateNewProcess([FromBody] CreateNewProcessInputDto objectParams)
    {
        // The contract's return value is cast to int and returned as the id of the new process.
        var routeId = (int)_bpSystem.CreateNewProcess(objectParams.DbName, objectParams.ObjectId, objectParams.RouteName);

        return Ok(routeId);
    }

    /// <summary>
    /// Метод создает новый бизнес-процесс
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("create-new-process-by")]
    public ActionResult<int> CreateNewProcessBy([FromBody] CreateNewProcessByInputDto objectParams)
    {
        // Same as CreateNewProcess, but BaseRouteId is also passed as the process to base the new
        // one on.
        var routeId = (int)_bpSystem.CreateNewProcessBy(objectParams.DbName, objectParams.ObjectId, objectParams.RouteName, objectParams.BaseRouteId);

        return Ok(routeId);
    }

    /// <summary>
    /// Метод удаляет бизнес-процесс
    /// </summary>
    /// <param name="routeId"></param>
    /// <returns></returns>
    [HttpDelete("delete-process/{routeId:int}")]
    public ActionResult DeleteProcess(int routeId)
    {
        _bpSystem.DeleteProcess(routeId);

        return Ok();
    }

    /// <summary>
    /// Метод устанавливает состояние бизнес-процесса
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPut("set-state-of-process")]
    public ActionResult SetStateOfProcess([FromBody] SetStateOfProcessInputDto objectParams)
    {
        // The route id is read from RoutId as named on the DTO, and the state enum is sent as its
        // integer value.
        _bpSystem.SetStateOfProcess(objectParams.RoutId, (int)objectParams.State);

        return Ok();
    }

    /// <summary>
    /// Метод создает новый этап
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("create-stage")]
    public ActionResult<int> CreateStage([FromBody] CreateStageInputDto objectParams)
    {
        // Starts as null and is passed by ref, so the contract can write the new stage id into it.
        object stageId = null;

        // On create every flag becomes 1 or 0 and the route id is passed, which sets this call
        // apart from the one in UpdateStage.
        _routeItemsSystem.InsUpdStageIntoBP(objectParams.Task, objectParams.CriticalTerm, objectParams.DatePlan, objectParams.CanControl ? 1 : 0,
            objectParams.IsActive ? 1 : 0, objectParams.RoleId, objectParams.UserId, objectParams.RouteId, objectParams.CanTransform ? 1 : 0, ref stageId, objectParams.TimeConstraint,
            objectParams.FromBpStart);

        // If the contract leaves stageId null or stores something other than an int, the response
        // is 0 rather than an error.
        return Ok((stageId as int?) ?? 0);
    }

    /// <summary>
    /// Метод обновляет параметры этапа
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPut("update-stage")]
    public ActionResult UpdateStage([FromBody] UpdateStageInputDto objectParams)
    {
        // The existing stage id is boxed and passed by ref to the same InsUpdStageIntoBP call used
        // for creation. The route id is null here, and the flags go through ToNullableInt, so an
        // omitted flag arrives as null instead of 0.
        var stageId = (object)objectParams.StageId;
        _routeItemsSystem.InsUpdStageIntoBP(objectParams.Task, objectParams.CriticalTerm, objectParams.DatePlan, 
            ToNullableInt(objectParams.CanControl), ToNullableInt(objectParams.IsActive), objectParams.RoleId, objectParams.UserId,
            null, ToNullableInt(objectParams.CanTransform), ref stageId, objectParams.TimeConstraint, objectParams.FromBpStart);

        return Ok();
    }

    /// <summary>
    /// Метод создает новый мультиталк
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("create-multi-task")]
    public ActionResult<int> CreateMultiTask([FromBody] CreateMultiTaskInputDto objectParams)
    {
        // The start check, quorum unit and worker-appointment enums are passed as integers. The id
        // the contract returns is sent back unchanged.
        var multiTaskId = _routeItemsSystem.CreateMultiTask(objectParams.RouteId, objectParams.Task, objectParams.TimeLimit, objectParams.PlanEnd, objectParams.CanControl ? 1 : 0,
            objectParams.IsActive ? 1 : 0, objectParams.TimeConstraint, (int)objectParams.CheckBpStart, objectParams.Quorum, (int)objectParams.QuorumUnit, objectParams.RejectImmediate, (int)objectParams.AppointerWorkers);

        return Ok(multiTaskId);
    }

    /// <summary>
    /// Метод обновляет параметры мультиталка
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPut("update-multi-task")]
    public ActionResult UpdateMultiTask([FromBody] UpdateMultiTaskInputDto objectParams)
    {
        // Unlike the stage and subflow updates, the flags here are plain booleans, so 1 or 0 is
        // always sent. CheckAccess is passed through as given.
        _routeItemsSystem.UpdateMultiTask(objectParams.MultiTaskId, objectParams.Task, objectParams.TimeLimit, objectParams.PlanEnd, objectParams.CanControl ? 1 : 0,
            objectParams.IsActive ? 1 : 0, objectParams.TimeConstraint, (int)objectParams.CheckBPStart, objectParams.Quorum, (int)objectParams.QuorumUnit, objectParams.RejectImmediate,
            (int)objectParams.AppointWorkers, objectParams.CheckAccess);

        return Ok();
    }

    /// <summary>
    /// Метод создает новый подпроцесс
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("create-sub-flow")]
    public ActionResult<int> CreateSubFlow([FromBody] CreateSubFlowInputDto objectParams)
    {
        // The new subflow id comes back through an out parameter.
        _routeItemsSystem.InsSubFlow(objectParams.RouteId, objectParams.TRouteId, objectParams.RoleId, objectParams.UserId, objectParams.Task, objectParams.TimeLimit,
            objectParams.PlanEnd, objectParams.CanControl ? 1 : 0, objectParams.Active ? 1 : 0,
            objectParams.CanStopWith ? 1 : 0, objectParams.CanTransform ? 1 : 0, out var subFlowId, objectParams.TimeConstraint, (int)objectParams.FromBpStart);

        // A null or non-int subflow id is reported as 0.
        return Ok((subFlowId as int?) ?? 0);
    }

    /// <summary>
    /// Метод обновляет параметры подпроцесса
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPut("update-sub-flow")]
    public ActionResult UpdateSubFlow([FromBody] UpdateSubFlowInputDto objectParams)
    {
        // Omitted flags become null through ToNullableInt, and a null FromBPStart stays null
        // through the int? cast.
        _routeItemsSystem.UpdateSubFlow(objectParams.SubFlowId, objectParams.UserId, objectParams.Task, objectParams.TimeLimit, objectParams.PlanEnd,
            ToNullableInt(objectParams.CanControl), ToNullableInt(objectParams.IsActive), ToNullableInt(objectParams.CanStopWith), ToNullableInt(objectParams.CanTransform),
            objectParams.TRouteId, objectParams.TimeConstraint, (int?)objectParams.FromBPStart);

        return Ok();
    }

    /// <summary>
    /// Метод преобразует этап в подбизнес-процесс
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("transform-stage-to-sub-process")]
    public ActionResult TransformStageToSubProcess([FromBody] TransformStageToSubProcessInputDto objectParams)
    {
        _routeItemsSystem.TransformStageToSubProcess(objectParams.StageId, objectParams.TRouteId);

        return Ok();
    }

    /// <summary>
    /// Метод преобразует подбизнес-процесс в этап
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("transform-sub-process-to-stage")]
    public ActionResult TransformSubProcessToStage([FromBody] TransformSubProcessToStageInputDto objectParams)
    {
        _routeItemsSystem.TransformSubProcessToStage(objectParams.SubFlowId);

        return Ok();
    }

    /// <summary>
    /// Метод устаналивает состояние задачи
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPut("set-task-state")]
    public ActionResult SetTaskState([FromBody] SetTaskStateInputDto objectParams)
    {
        _routeItemsSystem.SetTaskState(objectParams.RouteId, objectParams.OperationId, (int)objectParams.State, objectParams.Message);

        return Ok();
    }

    /// <summary>
    /// Метод добавляет последовательность между этапами
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("add-route-items-seq")]
    public ActionResult AddRouteItemsSeq([FromBody] AddRouteItemsSeqInputDto objectParams)
    {
        // Every sequence type except Reverse goes to AddRouteItemsSeq with the type as an integer,
        // and FirstStageId is passed as given.
        if (objectParams.Type != Enums.Workflow.RouteItemSequenceTypes.Reverse)
        {
            _routeItemsSystem.AddRouteItemsSeq(objectParams.FirstStageId, objectParams.SecondStageId, (int)objectParams.Type);
        }
        else
        {
            // Reverse sequences use a separate contract method that needs a plain FirstStageId. If
            // the request omits it, .Value throws InvalidOperationException.
            _routeItemsSystem.AddRouteItemsRetSeq(objectParams.FirstStageId!.Value, objectParams.SecondStageId);
        }

        return Ok();
    }

    /// <summary>
    /// Метод осуществляет возврат этапов.
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPut("roll-back-stages")]
    public ActionResult RollBackStages([FromBody] RollBackStagesInputDto objectParams)
    {
        // The route, the two bounding ids, the stage list and the message are all passed through
        // unchanged.
        _routeItemsSystem.RollBackStages(objectParams.RouteId, objectParams.FirstId, objectParams.SecondId, objectParams.Stages, objectParams.Message);

        return Ok();
    }

    /// <summary>
    /// Метод возвращает список задач по бизнес-процессу
    /// </summary>
    /// <param name="routeId"></param>
    /// <returns></returns>
    [HttpGet("get-route-tasks")]
    public ActionResult<IEnumerable<GetRouteTasksOutputDto>> GetRouteTasks(int routeId)
    {
        // Sequences are read first so the PrevItemId of every Reverse sequence can be collected
        // into a set. For example, a Reverse sequence with PrevItemId 12 makes the task with
        // OperationId 12 report HasReturnSequence true.
        var routeItemsSequences = _routeItemsSystem.GetItemSequenceOnBP(routeId).ReadToEnumerable<RouteItemsSequence>();
        var reverseSequenceInitiators = routeItemsSequences
            .Where(s => s.SequenceType == Enums.Workflow.RouteItemSequenceTypes.Reverse)
            .Select(s => s.PrevItemId)
            .ToHashSet();

        // Each row is changed in place. ToList runs the RTF conversion and the flag lookup once
        // per task before the response is built.
        var result = _routeItemsSystem.GetRouteTasks(routeId, 0)
            .ReadToEnumerable<GetRouteTasksOutputDto>()
            .Select(x =>
            {
                x.Task = RtfToTextConverter.Convert(x.Task);
                x.HasReturnSequence = reverseSequenceInitiators.Contains(x.OperationId);

                return x;
            })
            .ToList();

        return Ok(result);
    }

    /// <summary>
    /// Метод возвращает информацию о подпроцессе
    /// </summary>
    /// <param name="subFlowId"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-sub-flow")]
    public ActionResult<IEnumerable<GetInfoAboutSubFlowOutputDto>> GetInfoAboutSubFlow(int subFlowId)
    {
        // The response is a list even for a single subflow. It is empty when the contract returns
        // no rows.
        var result = _routeItemsSystem.GetInfoAboutSubFlow(subFlowId)
            .ReadToEnumerable<GetInfoAboutSubFlowOutputDto>()
            .Select(x =>
            {
                // Task arrives as RTF and is replaced with its plain-text form before
                // serialization.
                x.Task = RtfToTextConverter.Convert(x.Task);
                return x;
            })
            .ToList();

        return Ok(result);
    }

    /// <summary>
    /// Метод возвращает информацию о мультиталке
    /// </summary>
    /// <param name="multiTaskId"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-multi-task")]
    public ActionResult<IEnumerable<GetInfoAboutMultiTaskOutputDto>> GetInfoAboutMultiTask(int multiTaskId)
    {
        // Same shape as GetInfoAboutSubFlow: the rows are materialized with ToList after
        // converting each Task from RTF.
        var result = _routeItemsSystem.GetInfoAboutMultiTask(multiTaskId)
            .ReadToEnumerable<GetInfoAboutMultiTaskOutputDto>()
            .Select(x =>
            {
                x.Task = RtfToTextConverter.Convert(x.Task);
                return x;
            })
            .ToList();

        return Ok(result);
    }

    /// <summary>
    /// Метод возвращает информацию об этапе
    /// </summary>
    /// <param name="stageId"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-stage")]
    public ActionResult<IEnumerable<GetInfoAboutStageOutputDto>> GetInfoAboutStage(int stageId)
    {
        // Same as the other info endpoints: each returned stage row has its Task converted to
        // plain text.
        var result = _routeItemsSystem.GetInfoAboutStage(stageId)
            .ReadToEnumerable<GetInfoAboutStageOutputDto>()
            .Select(x =>
            {
                x.Task = RtfToTextConverter.Convert(x.Task);
                return x;
            })
            .ToList();

        return Ok(result);
    }

    /// <summary>
    /// Maps true to 1 and false to 0, and keeps null as null, so update calls can tell an omitted
    /// flag apart from false.
    /// </summary>
    private int? ToNullableInt(bool? value)
    {
        if (value.HasValue)
        {
            return value.Value ? 1 : 0;
        }

        return null;
    }
}
