/*
 * Publishes the ISuprContract operations as versioned HTTP endpoints under api/v{version}/Supr.
 * Each action takes its query values or JSON body DTO and passes them, in a fixed order, to an
 * su-prefixed method on the shared _suprSystem field. It then returns nothing, returns the
 * contract's scalar, or turns the contract's result into typed DTO rows with ReadToEnumerable.
 * Many reads exist as a pair of fixed-mode actions plus a dispatcher that reads a mode, calls the
 * matching pair member and wraps its rows in Ok, answering 400 for any other mode. The actions
 * mapped to API version 2.0 change many tasks at once; they collect the contract's rows into a
 * list and send a non-empty list as a 400 body. The only state the actions share is the contract,
 * set once in the constructor.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Supr
{
    /// <summary>
    /// The {version:apiVersion} route segment is read by Asp.Versioning. The class declares version
    /// 1.0, while the batch actions near the end opt into 2.0 through MapToApiVersion.
    /// [ApiController] turns any failed model validation, such as a missing [Required] value or an
    /// unparsable number, into an automatic 400 before the action body runs. It also binds complex
    /// parameters from the JSON body even where [FromBody] is absent, as on the DELETE actions
    /// below.
    /// </summary>
    [Route("api/v{version:apiVersion}/Supr")]
    [ApiController]
    [ApiVersion("1.0")]
    public class SuprControllerV1 : ApiController
    {
        /// <summary>
        /// The one contract instance that every action calls. It is readonly, so it is fixed after
        /// construction, and protected, so a derived controller overriding the virtual 2.0 actions
        /// can reach it.
        /// </summary>
        protected readonly ISuprContract _suprSystem;

        /// <summary>
        /// Receives the contract through constructor injection and stores it as is. A null argument
        /// would only surface when the first action dereferences the field.
        /// </summary>
        public SuprControllerV1(ISuprContract suprSystem) =>
            _suprSystem = suprSystem;

        /// <summary>
        /// Both values come from the query string. withSubtasks is a plain int handed straight to
        /// the contract, so the values it accepts are decided there rather than checked here.
        /// </summary>
        [HttpGet("get-task-history")]
        public IEnumerable<GetTaskHistoryOutputDto> GetTaskHistory(
                [Required] int taskId,
                [Required] int withSubtasks)
        {
            // The contract's result is turned into GetTaskHistoryOutputDto rows by
            // ReadToEnumerable. That sequence is the action's return value, which MVC serializes
            // as a 200 JSON array.
            return _suprSystem.suGetTaskHistory(
                    taskId,
                    withSubtasks)
                .ReadToEnumerable<GetTaskHistoryOutputDto>();
        }

        /// <summary>
        /// Write actions returning void produce an empty 200 when the contract call returns
        /// normally. There is no try/catch in this controller, so any exception from the contract
        /// propagates to the ASP.NET Core pipeline instead of becoming a handled status code.
        /// </summary>
        [HttpPost("change-task-kind")]
        public void ChangeTaskKind(
                [Required][FromBody] ChangeTaskKindInputDto objectParams)
        {
            // TaskKind is forwarded without checks; which kinds are valid for which task is left
            // to the contract.
            _suprSystem.suChangeTaskKind(
                    objectParams.TaskId,
                    objectParams.TaskKind);
        }

        /// <summary>
        /// Read-only query keyed by a single task id from the query string. Each conflict row the
        /// contract yields becomes one CheckResourceConflictOutputDto in the response array.
        /// </summary>
        [HttpGet("check-resource-conflict")]
        public IEnumerable<CheckResourceConflictOutputDto> CheckResourceConflict(
                [Required] int taskId)
        {
            // An empty contract result gives an empty JSON array with status 200, not a 404.
            return _suprSystem.suCheckResourceConflict(
                    taskId)
                .ReadToEnumerable<CheckResourceConflictOutputDto>();
        }

        /// <summary>
        /// Returns IActionResult rather than a typed sequence because the row shape depends on
        /// changedSubj. Different change codes need different output DTO types, and unknown codes
        /// must be able to produce a 400 instead.
        /// </summary>
        [HttpGet("get-task-history-content")]
        public IActionResult GetTaskHistoryContent(
                [Required] int taskHistoryId,
                [Required] int changedSubj)
        {
            // The change code selects the DTO type and is also passed to the contract unchanged.
            // Codes 1 and 3 share the Mode1 shape; 4, 5, 6 and 8 share the Mode4 shape; 2, 7 and
            // 10 each have their own. For example, changedSubj 5 calls the helper with
            // GetTaskHistoryContentMode4OutputDto and 5. Code 9, zero, negatives and every other
            // value fall to the default arm, giving a bare 400 without any contract call.
            var operation = changedSubj switch
            {
                1 => GetTaskHistoryContent<GetTaskHistoryContentMode1OutputDto>(taskHistoryId, changedSubj),
                2 => GetTaskHistoryContent<GetTaskHistoryContentMode2OutputDto>(taskHistoryId, changedSubj),
                3 => GetTaskHistoryContent<GetTaskHistoryContentMode1OutputDto>(taskHistoryId, changedSubj),
                4 => GetTaskHistoryContent<GetTaskHistoryContentMode4OutputDto>(taskHistoryId, changedSubj),
                5 => GetTaskHistoryContent<GetTaskHistoryContentMode4OutputDto>(taskHistoryId, changedSubj),
                6 => GetTaskHistoryContent<GetTaskHistoryContentMode4OutputDto>(taskHistoryId, changedSubj),
                7 => GetTaskHistoryContent<GetTaskHistoryContentMode7OutputDto>(taskHistoryId, changedSubj),
                8 => GetTaskHistoryContent<GetTaskHistoryContentMode4OutputDto>(taskHistoryId, changedSubj),
                10 => GetTaskHistoryContent<GetTaskHistoryContentMode10OutputDto>(taskHistoryId, changedSubj),
                _ => BadRequest(),
            };

            // Either the Ok result built by the private helper or the BadRequest from the default
            // arm.
            return operation;
        }

        /// <summary>
        /// Writes a flag on one task; SetResourceConflict below has the same body shape but calls a
        /// different contract method.
        /// </summary>
        [HttpPost("set-time-conflict")]
        public void SetTimeConflict(
                [Required][FromBody] SetTimeConflictInputDto objectParams)
        {
            // Flag is forwarded as the DTO declares it, with no range or default applied here.
            _suprSystem.suSetTimeConflict(
                    objectParams.TaskId,
                    objectParams.Flag);
        }

        /// <summary>
        /// Mirror of SetTimeConflict for the resource conflict flag, again with only TaskId and
        /// Flag forwarded.
        /// </summary>
        [HttpPost("set-resource-conflict")]
        public void SetResourceConflict(
                [Required][FromBody] SetResourceConflictInputDto objectParams)
        {
            _suprSystem.suSetResourceConflict(
                    objectParams.TaskId,
                    objectParams.Flag);
        }

        /// <summary>
        /// Creates a milestone under ParentId at position ChildPos. The int the contract returns is
        /// sent as the 200 response body, and callers use it as they would the results of NewPlan
        /// and NewTask.
        /// </summary>
        [HttpPost("new-milestone")]
        public int NewMilestone(
                [Required][FromBody] NewMilestoneInputDto objectParams)
        {
            // Arguments are positional and several share a date type (PlanStartDate, Deadline,
            // StartDate). Reordering them would still compile but would send values into the wrong
            // contract parameters, so the order must follow the contract's signature.
            return _suprSystem.suNewMilestone(
                    objectParams.ParentId,
                    objectParams.ChildPos,
                    objectParams.Topic,
                    objectParams.Description,
                    objectParams.AuthorId,
                    objectParams.PlanStartDate,
                    objectParams.Deadline,
                    objectParams.StartDate,
                    objectParams.Priority,
                    objectParams.TaskState,
                    objectParams.CalcDirection,
                    objectParams.BeginRestriction);
        }

        /// <summary>
        /// Edits an existing milestone by TaskId. Unlike NewMilestone it forwards no ParentId,
        /// ChildPos, StartDate or TaskState; SetStateMilestone is the action here that forwards a
        /// TaskState for an existing milestone.
        /// </summary>
        [HttpPost("update-milestone")]
        public void UpdateMilestone(
                [Required][FromBody] UpdateMilestoneInputDto objectParams)
        {
            // Same positional rule as NewMilestone: Topic and Description are both text and the
            // two dates share a type, so swapping them would go unnoticed by the compiler.
            _suprSystem.suUpdateMilestone(
                    objectParams.TaskId,
                    objectParams.Topic,
                    objectParams.Description,
                    objectParams.AuthorId,
                    objectParams.PlanStartDate,
                    objectParams.Deadline,
                    objectParams.Priority,
                    objectParams.CalcDirection,
                    objectParams.BeginRestriction);
        }

        /// <summary>
        /// Plan creation carries the richest input in this controller: planned and actual start,
        /// finish and duration, a deadline, restrictions at both ends, completion and state. The
        /// contract's int result is returned as the body.
        /// </summary>
        [HttpPost("new-plan")]
        public int NewPlan(
                [Required][FromBody] NewPlanInputDto objectParams)
        {
            // Eighteen values are passed in the contract's order. The name travels as PlanName and
            // the state as State, where NewTask uses Topic and TaskState for the same slots. Keep
            // the three planned values, the deadline and the three actual values in this exact
            // sequence.
            return _suprSystem.suNewPlan(
                    objectParams.ParentId,
                    objectParams.ChildPos,
                    objectParams.PlanName,
                    objectParams.Description,
                    objectParams.AuthorId,
                    objectParams.PlanDuration,
                    objectParams.PlanStartDate,
                    objectParams.PlanFinishDate,
                    objectParams.Deadline,
                    objectParams.Duration,
                    objectParams.StartDate,
                    objectParams.FinishDate,
                    objectParams.Priority,
                    objectParams.Completion,
                    objectParams.State,
                    objectParams.CalcDirection,
                    objectParams.BeginRestriction,
                    objectParams.EndRestriction);
        }

        /// <summary>
        /// The DTO names its key IdTask rather than TaskId, so clients must send that property for
        /// this action. Comment and TaskReference are forwarded together with the new state.
        /// </summary>
        [HttpPost("set-state-milestone")]
        public void SetStateMilestone(
                [Required][FromBody] SetStateMilestoneInputDto objectParams)
        {
            // Unlike SetState further down, no Duration is passed for a milestone state change.
            _suprSystem.suSetStateMilestone(
                    objectParams.IdTask,
                    objectParams.TaskState,
                    objectParams.Comment,
                    objectParams.TaskReference);
        }

        /// <summary>
        /// Takes no parameters at all, so the rows returned are chosen entirely by the contract.
        /// </summary>
        [HttpGet("get-deleted-tasks")]
        public IEnumerable<GetDeletedTasksOutputDto> GetDeletedTasks()
        {
            // Each row becomes a GetDeletedTasksOutputDto; an empty result is an empty array.
            return _suprSystem.suGetDeletedTasks()
                .ReadToEnumerable<GetDeletedTasksOutputDto>();
        }

        /// <summary>
        /// Sets actual start, finish and duration together in one contract call for a task.
        /// </summary>
        [HttpPost("set-actual-dates")]
        public void SetActualDates(
                [Required][FromBody] SetActualDatesInputDto objectParams)
        {
            // Start, Finish and Duration are forwarded as given; whether the three must agree with
            // each other is left to the contract.
            _suprSystem.suSetActualDates(
                    objectParams.TaskId,
                    objectParams.Start,
                    objectParams.Finish,
                    objectParams.Duration);
        }

        /// <summary>
        /// Milestone variant of SetActualDates that sends only a start value, with no finish or
        /// duration.
        /// </summary>
        [HttpPost("set-actual-dates-milestone")]
        public void SetActualDatesMilestone(
                [Required][FromBody] SetActualDatesMilestoneInputDto objectParams)
        {
            // Only TaskId and Start reach the contract.
            _suprSystem.suSetActualDatesMilestone(
                    objectParams.TaskId,
                    objectParams.Start);
        }

        /// <summary>
        /// Выполнение хранимой процедуры <see cref="ISuprContract.suGetTasksByObjectID(int, int)"/> в
        /// соответствии с режимом выполнения
        /// </summary>
        [HttpGet("get-tasks-by-object-id")]
        public IActionResult GetTasksByObjectId(
            [Required] int objectId,
            [Required] int mode)
        {
            // Here the modes are 0 and 1, unlike the 1 and 2 used by the body-based dispatchers.
            // Only the chosen arm runs, so mode 1 calls GetTasksByObjectIdMode1 once, while mode 2
            // returns 400 with no contract call. The sibling is invoked as a plain C# method, so
            // its own route and attributes play no part.
            IActionResult operation = mode switch
            {
                0 => Ok(GetTasksByObjectIdMode0(objectId)),
                1 => Ok(GetTasksByObjectIdMode1(objectId)),
                _ => BadRequest(),
            };

            // Holds either an Ok wrapping the rows or a bare BadRequest.
            return operation;
        }

        /// <summary>
        /// Also reachable directly by its own route; it always passes mode 0 and types the rows as
        /// Mode0 DTOs.
        /// </summary>
        [HttpGet("get-tasks-by-object-id-mode-0")]
        public IEnumerable<GetTasksByObjectIdMode0OutputDto> GetTasksByObjectIdMode0(
            [Required] int objectId)
        {
            // The literal 0 is the mode value; it must match the DTO type named in
            // ReadToEnumerable.
            return _suprSystem.suGetTasksByObjectID(
                    objectId,
                    0)
                .ReadToEnumerable<GetTasksByObjectIdMode0OutputDto>();
        }

        /// <summary>
        /// Direct route for mode 1, returning Mode1 DTO rows.
        /// </summary>
        [HttpGet("get-tasks-by-object-id-mode-1")]
        public IEnumerable<GetTasksByObjectIdMode1OutputDto> GetTasksByObjectIdMode1(
            [Required] int objectId)
        {
            // Passing 1 here while reading Mode0 DTOs, or the reverse, would give a mismatched row
            // shape, so mode literal and DTO type change together.
            return _suprSystem.suGetTasksByObjectID(
                    objectId,
                    1)
                .ReadToEnumerable<GetTasksByObjectIdMode1OutputDto>();
        }

        /// <summary>
        /// A read served over POST, so the task id list, period bounds and worker and author
        /// filters travel in a JSON body rather than the query string.
        /// </summary>
        [HttpPost("tasks-plans-by-period")]
        public IEnumerable<TasksPlansByPeriodOutputDto> TasksPlansByPeriod(
                [Required][FromBody] TasksPlansByPeriodInputDto objectParams)
        {
            // Five values in contract order: TaskIdList, Begin, End, Workers, Authors.
            // OverdueTasks forwards the same five in the same order.
            return _suprSystem.suTasksPlansByPeriod(
                    objectParams.TaskIdList,
                    objectParams.Begin,
                    objectParams.End,
                    objectParams.Workers,
                    objectParams.Authors)
                .ReadToEnumerable<TasksPlansByPeriodOutputDto>();
        }

        /// <summary>
        /// Same filter set as TasksPlansByPeriod but without period bounds, so only TaskIdList,
        /// Workers and Authors are sent.
        /// </summary>
        [HttpPost("not-started-tasks")]
        public IEnumerable<NotStartedTasksOutputDto> NotStartedTasks(
                [Required][FromBody] NotStartedTasksInputDto objectParams)
        {
            // Rows are returned as NotStartedTasksOutputDto; no period restriction is applied
            // here.
            return _suprSystem.suNotStartedTasks(
                    objectParams.TaskIdList,
                    objectParams.Workers,
                    objectParams.Authors)
                .ReadToEnumerable<NotStartedTasksOutputDto>();
        }

        /// <summary>
        /// Shares its input shape and argument order with TasksPlansByPeriod and differs only in
        /// the contract method and output DTO.
        /// </summary>
        [HttpPost("overdue-tasks")]
        public IEnumerable<OverdueTasksOutputDto> OverdueTasks(
                [Required][FromBody] OverdueTasksInputDto objectParams)
        {
            // Begin and End are passed as received; any rule that Begin precede End belongs to the
            // contract.
            return _suprSystem.suOverdueTasks(
                    objectParams.TaskIdList,
                    objectParams.Begin,
                    objectParams.End,
                    objectParams.Workers,
                    objectParams.Authors)
                .ReadToEnumerable<OverdueTasksOutputDto>();
        }

        /// <summary>
        /// Workload report with ten inputs, covering the same id, period and people filters as the
        /// other reports plus state, workload and output switches.
        /// </summary>
        [HttpPost("get-user-work-load")]
        public IEnumerable<GetUserWorkLoadOutputDto> GetUserWorkLoad(
                [Required][FromBody] GetUserWorkLoadInputDto objectParams)
        {
            // Order matters among the flags: UseWorkload, MinWorkLoad, RetSummary and RetMilestone
            // sit after Authors. Swapping two values of the same type would compile but change the
            // report.
            return _suprSystem.suGetUserWorkLoad(
                    objectParams.TaskIdList,
                    objectParams.Begin,
                    objectParams.End,
                    objectParams.States,
                    objectParams.Workers,
                    objectParams.Authors,
                    objectParams.UseWorkload,
                    objectParams.MinWorkLoad,
                    objectParams.RetSummary,
                    objectParams.RetMilestone)
                .ReadToEnumerable<GetUserWorkLoadOutputDto>();
        }

        /// <summary>
        /// All three values come from the query string. fetchSubscr is an sbyte, so a value outside
        /// -128 to 127 or a non-number fails binding, and [ApiController] answers 400 before the
        /// contract is called.
        /// </summary>
        [HttpGet("get-projects")]
        public IEnumerable<GetProjectsOutputDto> GetProjects(
                [Required] int userId,
                [Required] string states,
                [Required] sbyte fetchSubscr)
        {
            // states is passed as one raw string; any list format inside it is parsed by the
            // contract, not here.
            return _suprSystem.suGetProjects(
                    userId,
                    states,
                    fetchSubscr)
                .ReadToEnumerable<GetProjectsOutputDto>();
        }

        /// <summary>
        /// Links a task to the process given by BPID; the DTO property keeps that uppercase name.
        /// </summary>
        [HttpPost("bind-wf-process")]
        public void BindWfProcess(
                [Required][FromBody] BindWfProcessInputDto objectParams)
        {
            // Nothing is returned, so success is only visible as an empty 200.
            _suprSystem.suBindWFProcess(objectParams.TaskId, objectParams.BPID);
        }

        /// <summary>
        /// Takes only a task id and, unlike BindWfProcess, returns the contract's int as the body.
        /// </summary>
        [HttpPost("unbind-wf-process")]
        public int UnbindWfProcess(
                [Required][FromBody] UnbindWfProcessInputDto objectParams)
        {
            // The int is passed through unchanged, with no mapping to a status code.
            return _suprSystem.suUnbindWFProcess(objectParams.TaskId);
        }

        /// <summary>
        /// Sets the start parameters of the process bound to a task in one call.
        /// </summary>
        [HttpPost("set-wf-process-params")]
        public void SetWfProcessParams(
                [Required][FromBody] SetWfProcessParamsInputDto objectParams)
        {
            // Five values: TaskId, StartMode, TbpId, PdmObjectId, StartPoint. The three id-like
            // values are easy to swap unnoticed, so keep this order.
            _suprSystem.suSetWFProcessParams(
                    objectParams.TaskId,
                    objectParams.StartMode,
                    objectParams.TbpId,
                    objectParams.PdmObjectId,
                    objectParams.StartPoint);
        }

        /// <summary>
        /// Reverse lookup from a process id to a task, read from the query string.
        /// </summary>
        [HttpGet("get-related-task")]
        public int GetRelatedTask([Required] int bpId)
        {
            // The contract's value is converted with an explicit int cast before being returned as
            // the body.
            return (int)_suprSystem.suGetRelatedTask(bpId);
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения новых задач в 1 или 2 режиме.
        /// </summary>
        [HttpPost("get-new-tasks")]
        public IActionResult GetNewTasks(
                [Required][FromBody] GetNewTasksWithModeInputDto objectParams)
        {
            // Body-based dispatcher: objectParams is a GetNewTasksWithModeInputDto yet is passed
            // to siblings expecting GetNewTasksInputDto, so the with-mode type must convert
            // implicitly to the plain one. Mode 1 or 2 selects the sibling; for example, Mode 3
            // returns a bare 400 and no contract call is made.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetNewTasksMode1(objectParams)),
                2 => Ok(GetNewTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            // Either Ok with the chosen mode's rows or BadRequest.
            return operation;
        }

        /// <summary>
        /// Fixed mode 1 route; the Mode property of any with-mode DTO is not consulted here.
        /// </summary>
        [HttpPost("get-new-tasks-mode-1")]
        public IEnumerable<GetNewTasksMode1OutputDto> GetNewTasksMode1(
                [Required][FromBody] GetNewTasksInputDto objectParams)
        {
            // Mode is the middle argument, between UserId and AttrList.
            return _suprSystem.suGetNewTasks(
                    objectParams.UserId,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetNewTasksMode1OutputDto>();
        }

        /// <summary>
        /// Fixed mode 2 route with the same inputs as mode 1 but Mode2 DTO rows.
        /// </summary>
        [HttpPost("get-new-tasks-mode-2")]
        public IEnumerable<GetNewTasksMode2OutputDto> GetNewTasksMode2(
                [Required][FromBody] GetNewTasksInputDto objectParams)
        {
            // The literal 2 pairs with GetNewTasksMode2OutputDto; change both together.
            return _suprSystem.suGetNewTasks(
                    objectParams.UserId,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetNewTasksMode2OutputDto>();
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения выполненных задач
        /// в 1 или 2 режиме
        /// </summary>
        [HttpPost("get-completed-tasks")]
        public IActionResult GetCompletedTasks(
                [Required][FromBody] GetCompletedTasksWithModeInputDto objectParams)
        {
            // Same dispatch pattern as GetNewTasks: only Mode 1 and Mode 2 are accepted, and any
            // other value yields a 400 before the contract is reached.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetCompletedTasksMode1(objectParams)),
                2 => Ok(GetCompletedTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Mode 1 form of the completed-tasks read.
        /// </summary>
        [HttpPost("get-completed-tasks-mode-1")]
        public IEnumerable<GetCompletedTasksMode1OutputDto> GetCompletedTasksMode1(
                [Required][FromBody] GetCompletedTasksInputDto objectParams)
        {
            // UserId, then the mode literal, then AttrList, matching the argument order of
            // suGetNewTasks.
            return _suprSystem.suGetCompletedTasks(
                    objectParams.UserId,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetCompletedTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 form, returning Mode2 DTO rows.
        /// </summary>
        [HttpPost("get-completed-tasks-mode-2")]
        public IEnumerable<GetCompletedTasksMode2OutputDto> GetCompletedTasksMode2(
                [Required][FromBody] GetCompletedTasksInputDto objectParams)
        {
            // Only the mode literal and the output DTO differ from the mode 1 action.
            return _suprSystem.suGetCompletedTasks(
                    objectParams.UserId,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetCompletedTasksMode2OutputDto>();
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения простого поиска задач в 1 или 2 режиме
        /// </summary>
        [HttpPost("find-tasks-simple")]
        public IActionResult FindTasksSimple(
                [Required][FromBody] FindTasksSimpleWithModeInputDto objectParams)
        {
            // Modes 1 and 2 map to the two simple-search actions; any other Mode gives a bare 400.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(FindTasksSimpleMode1(objectParams)),
                2 => Ok(FindTasksSimpleMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Search filters arrive in the body; all seven, from Pattern through Context, are
        /// forwarded before the mode.
        /// </summary>
        [HttpPost("find-tasks-simple-mode-1")]
        public IEnumerable<FindTasksSimpleMode1OutputDto> FindTasksSimpleMode1(
                [Required][FromBody] FindTasksSimpleInputDto objectParams)
        {
            // The search values are positional and several are text (Pattern, Topic, Description,
            // WorkerName, AuthorName). A swap here would silently search the wrong field.
            return _suprSystem.suFindTasksSimple(
                    objectParams.Pattern,
                    objectParams.Topic,
                    objectParams.Description,
                    objectParams.WorkerName,
                    objectParams.AuthorName,
                    objectParams.Attachments,
                    objectParams.Context,
                    1,  //Mode
                    objectParams.AttrList)
                .ReadToEnumerable<FindTasksSimpleMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 search with identical filters, typed as Mode2 rows.
        /// </summary>
        [HttpPost("find-tasks-simple-mode-2")]
        public IEnumerable<FindTasksSimpleMode2OutputDto> FindTasksSimpleMode2(
                [Required][FromBody] FindTasksSimpleInputDto objectParams)
        {
            // Mirrors the mode 1 call except for the literal 2 and the DTO type.
            return _suprSystem.suFindTasksSimple(
                    objectParams.Pattern,
                    objectParams.Topic,
                    objectParams.Description,
                    objectParams.WorkerName,
                    objectParams.AuthorName,
                    objectParams.Attachments,
                    objectParams.Context,
                    2,  //Mode
                    objectParams.AttrList)
                .ReadToEnumerable<FindTasksSimpleMode2OutputDto>();
        }

        /// <summary>
        /// Adds UserId as checker of TaskId; FireChecker takes the same pair to undo it.
        /// </summary>
        [HttpPost("set-checker")]
        public void SetChecker([Required][FromBody] SetCheckerInputDto objectParams)
        {
            // Both ids are forwarded unchecked.
            _suprSystem.suSetChecker(objectParams.TaskId, objectParams.UserId);
        }

        /// <summary>
        /// Counterpart of SetChecker with the same TaskId and UserId inputs.
        /// </summary>
        [HttpPost("fire-checker")]
        public void FireChecker([Required][FromBody] FireCheckerInputDto objectParams)
        {
            // Whether removing a user who is not a checker is an error is decided by the contract.
            _suprSystem.suFireChecker(objectParams.TaskId, objectParams.UserId);
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения задач, где userId является контролирующим
        /// в 1 и 2 режиме
        /// </summary>
        [HttpPost("get-checking-tasks")]
        public IActionResult GetCheckingTasks(
                [Required][FromBody] GetCheckingTasksWithModeInputDto objectParams)
        {
            // Same two-mode dispatch; the with-mode DTO must convert to GetCheckingTasksInputDto
            // for the sibling calls to compile.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetCheckingTasksMode1(objectParams)),
                2 => Ok(GetCheckingTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Mode 1 read of tasks for UserId filtered by StateList.
        /// </summary>
        [HttpPost("get-checking-tasks-mode-1")]
        public IEnumerable<GetCheckingTasksMode1OutputDto> GetCheckingTasksMode1(
                [Required][FromBody] GetCheckingTasksInputDto objectParams)
        {
            // Here the mode comes third, after StateList, unlike the new and completed task reads
            // where it follows UserId directly.
            return _suprSystem.suGetCheckingTasks(
                    objectParams.UserId,
                    objectParams.StateList,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetCheckingTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 variant returning Mode2 DTO rows.
        /// </summary>
        [HttpPost("get-checking-tasks-mode-2")]
        public IEnumerable<GetCheckingTasksMode2OutputDto> GetCheckingTasksMode2(
                [Required][FromBody] GetCheckingTasksInputDto objectParams)
        {
            // Same argument order as mode 1 with the literal 2.
            return _suprSystem.suGetCheckingTasks(
                    objectParams.UserId,
                    objectParams.StateList,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetCheckingTasksMode2OutputDto>();
        }

        /// <summary>
        /// Creates a task under ParentId at ChildPos and returns the contract's int as the body.
        /// </summary>
        [HttpPost("new-task")]
        public int NewTask([Required][FromBody] NewTaskInputDto objectParams)
        {
            // Eighteen positional values in the same slot order as NewPlan, with Topic and
            // TaskState in the name and state slots. The planned, deadline and actual dates must
            // stay in sequence.
            return _suprSystem.suNewTask(
                    objectParams.ParentId,
                    objectParams.ChildPos,
                    objectParams.Topic,
                    objectParams.Description,
                    objectParams.AuthorId,
                    objectParams.PlanDuration,
                    objectParams.PlanStartDate,
                    objectParams.PlanFinishDate,
                    objectParams.Deadline,
                    objectParams.Duration,
                    objectParams.StartDate,
                    objectParams.FinishDate,
                    objectParams.Priority,
                    objectParams.Completion,
                    objectParams.TaskState,
                    objectParams.CalcDirection,
                    objectParams.BeginRestriction,
                    objectParams.EndRestriction);
        }

        /// <summary>
        /// Edits an existing task. Compared with NewTask it drops ParentId, ChildPos, the actual
        /// Duration, StartDate and FinishDate, and TaskState, and it keeps Completion.
        /// </summary>
        [HttpPost("update-task")]
        public void UpdateTask([Required][FromBody] UpdateTaskInputDto objectParams)
        {
            // Thirteen values starting with TaskId. UpdateTaskProps below sends a smaller set that
            // leaves out the plan dates, duration and completion.
            _suprSystem.suUpdateTask(
                    objectParams.TaskId,
                    objectParams.Topic,
                    objectParams.Description,
                    objectParams.AuthorId,
                    objectParams.PlanDuration,
                    objectParams.PlanStartDate,
                    objectParams.PlanFinishDate,
                    objectParams.Deadline,
                    objectParams.Priority,
                    objectParams.Completion,
                    objectParams.CalcDirection,
                    objectParams.BeginRestriction,
                    objectParams.EndRestriction);
        }

        /// <summary>
        /// An HTTP DELETE whose DTO has no [FromBody]. [ApiController] still binds it from the
        /// request body, so clients must send JSON with the request. The rows the contract yields
        /// are returned.
        /// </summary>
        [HttpDelete("delete-task")]
        public IEnumerable<DeleteTaskOutputDto> DeleteTask([Required] DeleteTaskInputDto objectParams)
        {
            // WithSubTasks is forwarded to the contract, which decides whether child tasks are
            // removed as well; the returned rows become DeleteTaskOutputDto items.
            return _suprSystem.suDeleteTask(objectParams.TaskId, objectParams.WithSubTasks)
                .ReadToEnumerable<DeleteTaskOutputDto>();
        }

        /// <summary>
        /// Creates a dependency from PriorTaskId to SuccTaskId and returns the contract's int.
        /// </summary>
        [HttpPost("new-link")]
        public int NewLink([Required][FromBody] SuprNewLinkInputDto objectParams)
        {
            // Both Lag and DateLag are sent; how the two combine is up to the contract.
            return _suprSystem.suNewLink(
                    objectParams.PriorTaskId,
                    objectParams.SuccTaskId,
                    objectParams.LinkType,
                    objectParams.Lag,
                    objectParams.DateLag);
        }

        /// <summary>
        /// Changes type and lags of a link by LinkId; the task pair cannot be changed here.
        /// </summary>
        [HttpPost("update-link")]
        public void UpdateLink([Required][FromBody] UpdateLinkInputDto objectParams)
        {
            // Same trailing order as NewLink: LinkType, Lag, DateLag.
            _suprSystem.suUpdateLink(
                    objectParams.LinkId,
                    objectParams.LinkType,
                    objectParams.Lag,
                    objectParams.DateLag);
        }

        /// <summary>
        /// Removes a link through POST, while DeleteTask and other removals in this controller use
        /// DELETE.
        /// </summary>
        [HttpPost("delete-link")]
        public void DeleteLink([Required][FromBody] DeleteLinkInputDto objectParams)
        {
            // Only the link id is sent.
            _suprSystem.suDeleteLink(objectParams.LinkId);
        }

        /// <summary>
        /// Assigns WorkerId to TaskId together with trust and workload settings in one call.
        /// </summary>
        [HttpPost("set-worker")]
        public void SetWorker([Required][FromBody] SetWorkerInputDto objectParams)
        {
            // Argument order is TaskId, WorkerId, IsTrusted, WorkLoad, UseWorkLoad. The trust flag
            // can also be changed later through SetTrust.
            _suprSystem.suSetWorker(
                    objectParams.TaskId, 
                    objectParams.WorkerId, 
                    objectParams.IsTrusted, 
                    objectParams.WorkLoad, 
                    objectParams.UseWorkLoad);
        }

        /// <summary>
        /// Counterpart of SetWorker that takes just the task and worker ids.
        /// </summary>
        [HttpPost("fire-worker")]
        public void FireWorker([Required][FromBody] FireWorkerInputDto objectParams)
        {
            // Removing a worker who is not assigned is handled, or rejected, by the contract.
            _suprSystem.suFireWorker(objectParams.TaskId, objectParams.WorkerId);
        }

        /// <summary>
        /// Workers of one task, with the task id taken from the query string.
        /// </summary>
        [HttpGet("get-workers")]
        public IEnumerable<GetWorkersOutputDto> GetWorkers([Required] int taskId)
        {
            // Rows are typed as GetWorkersOutputDto.
            return _suprSystem.suGetWorkers(taskId)
                .ReadToEnumerable<GetWorkersOutputDto>();
        }

        /// <summary>
        /// DELETE with a body-bound DTO, as with DeleteTask; only AttrId is used.
        /// </summary>
        [HttpDelete("delete-attribute")]
        public void DeleteAttribute([Required] DeleteAttributeInputDto objectParams)
        {
            // Passes the attribute id alone to the contract.
            _suprSystem.suDeleteAttribute(objectParams.AttrId);
        }

        /// <summary>
        /// Addresses the value by TaskId, AttrId and AttrValueId and also sends AttrName, Value and
        /// ValueType. UpdateTaskAttrValue, by contrast, works by name only.
        /// </summary>
        [HttpPost("update-attribute-value")]
        public void UpdateAttributeValue([Required][FromBody] UpdateAttributeValueInputDto objectParams)
        {
            // Six values in contract order; AttrId and AttrValueId are both ids and must not be
            // swapped.
            _suprSystem.suUpdateAttributeValue(
                    objectParams.TaskId,
                    objectParams.AttrId,
                    objectParams.AttrValueId,
                    objectParams.AttrName,
                    objectParams.Value,
                    objectParams.ValueType);
        }

        /// <summary>
        /// DELETE keyed only by the value id, read from the body.
        /// </summary>
        [HttpDelete("delete-attribute-value")]
        public void DeleteAttributeValue([Required] DeleteAttributeValueInputDto objectParams)
        {
            // No task id is sent; the value id alone identifies the row.
            _suprSystem.suDeleteAttributeValue(objectParams.AttrValueId);
        }

        /// <summary>
        /// Adds an attachment to TaskId and returns the contract's int.
        /// </summary>
        [HttpPost("new-task-attachment")]
        public int NewTaskAttachment([Required][FromBody] NewTaskAttachmentInputDto objectParams)
        {
            // Url and AttachmentName are both text and sit next to each other, so keep their
            // order. IdObjects and AttachmentTypeId follow Type.
            return _suprSystem.suNewTaskAttachment(
                    objectParams.TaskId,
                    objectParams.Url,
                    objectParams.AttachmentName,
                    objectParams.Type,
                    objectParams.IdObjects,
                    objectParams.AttachmentTypeId);
        }

        /// <summary>
        /// Only the display name of an attachment can be changed here.
        /// </summary>
        [HttpPost("update-task-attachment")]
        public void UpdateTaskAttachment([Required][FromBody] UpdateTaskAttachmentInputDto objectParams)
        {
            // Keyed by TaskAttachmentId, not by task.
            _suprSystem.suUpdateTaskAttachment(
                    objectParams.TaskAttachmentId,
                    objectParams.AttachmentName);
        }

        /// <summary>
        /// DELETE with a body DTO carrying the attachment id.
        /// </summary>
        [HttpDelete("delete-task-attachment")]
        public void DeleteTaskAttachment([Required] DeleteTaskAttachmentInputDto objectParams)
        {
            // Single-id contract call.
            _suprSystem.suDeleteTaskAttachment(objectParams.TaskAttachmentId);
        }

        /// <summary>
        /// Attachment list for one task taken from the query string.
        /// </summary>
        [HttpGet("get-task-attachments")]
        public IEnumerable<GetTaskAttachmentsOutputDto> GetTaskAttachments([Required] int taskId)
        {
            // Rows are typed as GetTaskAttachmentsOutputDto.
            return _suprSystem.suGetTaskAttachments(taskId)
                .ReadToEnumerable<GetTaskAttachmentsOutputDto>();
        }

        [HttpPost("get-task")]
        public IActionResult GetTask([Required][FromBody] GetTaskWithModeInputDto objectParams)
        {
            // Reads one task in mode 1 or 2 chosen by the body's Mode; any other value returns
            // 400.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetTaskMode1(objectParams)),
                2 => Ok(GetTaskMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Mode 1 shape for a single task.
        /// </summary>
        [HttpPost("get-task-mode-1")]
        public IEnumerable<GetTaskMode1OutputDto> GetTaskMode1(
                [Required][FromBody] GetTaskInputDto objectParams)
        {
            // TaskId, the mode literal, then AttrList.
            return _suprSystem.suGetTask(
                    objectParams.TaskId,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetTaskMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 shape for the same task.
        /// </summary>
        [HttpPost("get-task-mode-2")]
        public IEnumerable<GetTaskMode2OutputDto> GetTaskMode2(
                [Required][FromBody] GetTaskInputDto objectParams)
        {
            // Differs from the mode 1 call only in the literal and the DTO type.
            return _suprSystem.suGetTask(
                    objectParams.TaskId,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetTaskMode2OutputDto>();
        }

        /// <summary>
        /// Places ChildId under ParentId at ChildPos in the task tree.
        /// </summary>
        [HttpPost("update-wbs")]
        public void UpdateWbs([Required][FromBody] UpdateWbsInputDto objectParams)
        {
            // The three ids are all positional; swapping ParentId and ChildId would compile.
            _suprSystem.suUpdateWBS(objectParams.ParentId, objectParams.ChildId, objectParams.ChildPos);
        }

        /// <summary>
        /// Changes only the trust flag of an already assigned worker.
        /// </summary>
        [HttpPost("set-trust")]
        public void SetTrust([Required][FromBody] SetTrustInputDto objectParams)
        {
            // TaskId, WorkerId, IsTrusted, in that order.
            _suprSystem.suSetTrust(objectParams.TaskId, objectParams.WorkerId, objectParams.IsTrusted);
        }

        /// <summary>
        /// Replaces the author; SubscribeAuthor is forwarded as a third value for the contract to
        /// act on.
        /// </summary>
        [HttpPost("set-author")]
        public void SetAuthor([Required][FromBody] SetAuthorInputDto objectParams)
        {
            // No result is returned, so callers get an empty 200 on success.
            _suprSystem.suSetAuthor(objectParams.TaskId, objectParams.AuthorId, objectParams.SubscribeAuthor);
        }

        /// <summary>
        /// Adds SubscriberId to TaskId with a trust flag, in the same shape as SetWorker's first
        /// three values.
        /// </summary>
        [HttpPost("set-subscriber")]
        public void SetSubscriber([Required][FromBody] SetSubscriberInputDto objectParams)
        {
            // Both ids and the flag are forwarded unchecked.
            _suprSystem.suSetSubscriber(objectParams.TaskId, objectParams.SubscriberId, objectParams.IsTrusted);
        }

        /// <summary>
        /// Counterpart of SetSubscriber; it takes no trust flag.
        /// </summary>
        [HttpPost("kick-subscriber")]
        public void KickSubscriber([Required][FromBody] KickSubscriberInputDto objectParams)
        {
            // Only the task and subscriber ids are sent.
            _suprSystem.suKickSubscriber(objectParams.TaskId, objectParams.SubscriberId);
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения задач в 1 и 2 режиме
        /// </summary>
        [HttpPost("get-tasks")]
        public IActionResult GetTasks([Required][FromBody] GetTasksWithModeInputDto objectParams)
        {
            // Modes 1 and 2 select the list reads below; any other value gives 400.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetTasksMode1(objectParams)),
                2 => Ok(GetTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Reads many tasks by the ids in TaskIdList.
        /// </summary>
        [HttpPost("get-tasks-mode-1")]
        public IEnumerable<GetTasksMode1OutputDto> GetTasksMode1(
                [Required][FromBody] GetTasksInputDto objectParams)
        {
            // The id list goes first, then the mode, then AttrList.
            return _suprSystem.suGetTasks(
                    objectParams.TaskIdList,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 typed rows for the same id list.
        /// </summary>
        [HttpPost("get-tasks-mode-2")]
        public IEnumerable<GetTasksMode2OutputDto> GetTasksMode2(
                [Required][FromBody] GetTasksInputDto objectParams)
        {
            // Same call with the literal 2.
            return _suprSystem.suGetTasks(
                    objectParams.TaskIdList,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetTasksMode2OutputDto>();
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения дерева WBS в 1 и 2 режиме
        /// </summary>
        [HttpPost("get-wbs")]
        public IActionResult GetWbs([Required][FromBody] GetWbsWithModeInputDto objectParams)
        {
            // Dispatches the tree read to mode 1 or 2; any other value gives 400.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetWbsMode1(objectParams)),
                2 => Ok(GetWbsMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Tree read starting from TaskId, with Direction and Full controlling the walk in the
        /// contract.
        /// </summary>
        [HttpPost("get-wbs-mode-1")]
        public IEnumerable<GetWbsMode1OutputDto> GetWbsMode1(
                [Required][FromBody] GetWbsInputDto objectParams)
        {
            // Here the mode is fourth, after Full and before AttrList.
            return _suprSystem.suGetWBS(
                    objectParams.TaskId,
                    objectParams.Direction,
                    objectParams.Full,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetWbsMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 tree read returning Mode2 DTO rows.
        /// </summary>
        [HttpPost("get-wbs-mode-2")]
        public IEnumerable<GetWbsMode2OutputDto> GetWbsMode2(
                [Required][FromBody] GetWbsInputDto objectParams)
        {
            // Identical to mode 1 apart from the literal and the DTO type.
            return _suprSystem.suGetWBS(
                    objectParams.TaskId,
                    objectParams.Direction,
                    objectParams.Full,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetWbsMode2OutputDto>();
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения связей в 1 и 2 режиме
        /// </summary>
        [HttpPost("get-links")]
        public IActionResult GetLinks([Required][FromBody] GetLinksWithModeInputDto objectParams)
        {
            // Same two-mode dispatch as GetWbs over the link reads.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetLinksMode1(objectParams)),
                2 => Ok(GetLinksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Link read for one task; its inputs mirror GetWbsMode1.
        /// </summary>
        [HttpPost("get-links-mode-1")]
        public IEnumerable<GetLinksMode1OutputDto> GetLinksMode1(
                [Required][FromBody] GetLinksInputDto objectParams)
        {
            // TaskId, Direction, Full, mode, AttrList: the same argument order as suGetWBS.
            return _suprSystem.suGetLinks(
                    objectParams.TaskId,
                    objectParams.Direction,
                    objectParams.Full,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetLinksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 link rows for one task.
        /// </summary>
        [HttpPost("get-links-mode-2")]
        public IEnumerable<GetLinksMode2OutputDto> GetLinksMode2(
                [Required][FromBody] GetLinksInputDto objectParams)
        {
            // Only the literal and the DTO type differ from mode 1.
            return _suprSystem.suGetLinks(
                    objectParams.TaskId,
                    objectParams.Direction,
                    objectParams.Full,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetLinksMode2OutputDto>();
        }

        /// <summary>
        /// Subscribers of one task from the query string.
        /// </summary>
        [HttpGet("get-subscribers")]
        public IEnumerable<GetSubscribersOutputDto> GetSubscribers([Required] int taskId)
        {
            // Rows are typed as GetSubscribersOutputDto.
            return _suprSystem.suGetSubscribers(taskId)
                .ReadToEnumerable<GetSubscribersOutputDto>();
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения входящих задач в 1 и 2 режиме
        /// </summary>
        [HttpPost("get-incoming-tasks")]
        public IActionResult GetIncomingTasks(
                [Required][FromBody] GetIncomingTasksWithModeInputDto objectParams)
        {
            // Modes 1 and 2 select the incoming-task reads; any other value gives 400.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetIncomingTasksMode1(objectParams)),
                2 => Ok(GetIncomingTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Incoming tasks for UserId filtered by StateList.
        /// </summary>
        [HttpPost("get-incoming-tasks-mode-1")]
        public IEnumerable<GetIncomingTasksMode1OutputDto> GetIncomingTasksMode1(
                [Required][FromBody] GetIncomingTasksInputDto objectParams)
        {
            // The mode follows StateList, matching the checking-task reads.
            return _suprSystem.suGetIncomingTasks(
                    objectParams.UserId,
                    objectParams.StateList,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetIncomingTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 form of the incoming read.
        /// </summary>
        [HttpPost("get-incoming-tasks-mode-2")]
        public IEnumerable<GetIncomingTasksMode2OutputDto> GetIncomingTasksMode2(
                [Required][FromBody] GetIncomingTasksInputDto objectParams)
        {
            // Same arguments with the literal 2.
            return _suprSystem.suGetIncomingTasks(
                    objectParams.UserId,
                    objectParams.StateList,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetIncomingTasksMode2OutputDto>();
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения исходящих задач в 1 или 2 режиме
        /// </summary>
        [HttpPost("get-outcoming-tasks")]
        public IActionResult GetOutcomingTasks(
                [Required][FromBody] GetOutcomingTasksWithModeInputDto objectParams)
        {
            // Dispatch for the outcoming reads; the route keeps the spelling outcoming.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetOutcomingTasksMode1(objectParams)),
                2 => Ok(GetOutcomingTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Outcoming tasks for UserId filtered by StateList, mode 1.
        /// </summary>
        [HttpPost("get-outcoming-tasks-mode-1")]
        public IEnumerable<GetOutcomingTasksMode1OutputDto> GetOutcomingTasksMode1(
                [Required][FromBody] GetOutcomingTasksInputDto objectParams)
        {
            // Argument order matches the incoming read.
            return _suprSystem.suGetOutcomingTasks(
                    objectParams.UserId,
                    objectParams.StateList,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetOutcomingTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 rows for the outcoming read.
        /// </summary>
        [HttpPost("get-outcoming-tasks-mode-2")]
        public IEnumerable<GetOutcomingTasksMode2OutputDto> GetOutcomingTasksMode2(
                [Required][FromBody] GetOutcomingTasksInputDto objectParams)
        {
            // Literal 2 and the Mode2 DTO.
            return _suprSystem.suGetOutcomingTasks(
                    objectParams.UserId,
                    objectParams.StateList,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetOutcomingTasksMode2OutputDto>();
        }

        /// <summary>
        /// Two-mode dispatch for subscribed tasks; any other value gives 400.
        /// </summary>
        [HttpPost("get-subscribed-tasks")]
        public IActionResult GetSubscribedTasks(
                [Required][FromBody] GetSubscribedTasksWithModeInputDto objectParams)
        {
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetSubscribedTasksMode1(objectParams)),
                2 => Ok(GetSubscribedTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Subscribed tasks for UserId filtered by StateList, mode 1.
        /// </summary>
        [HttpPost("get-subscribed-tasks-mode-1")]
        public IEnumerable<GetSubscribedTasksMode1OutputDto> GetSubscribedTasksMode1(
                [Required][FromBody] GetSubscribedTasksInputDto objectParams)
        {
            // Same UserId, StateList, mode, AttrList order as the incoming and outcoming reads.
            return _suprSystem.suGetSubscribedTasks(
                    objectParams.UserId,
                    objectParams.StateList,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetSubscribedTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 form of the subscribed read.
        /// </summary>
        [HttpPost("get-subscribed-tasks-mode-2")]
        public IEnumerable<GetSubscribedTasksMode2OutputDto> GetSubscribedTasksMode2(
                [Required][FromBody] GetSubscribedTasksInputDto objectParams)
        {
            // Identical call with the literal 2.
            return _suprSystem.suGetSubscribedTasks(
                    objectParams.UserId,
                    objectParams.StateList,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetSubscribedTasksMode2OutputDto>();
        }

        /// <summary>
        /// Возвращает архивные задачи.
        /// </summary>
        [HttpPost("get-archived-tasks")]
        public IActionResult GetArchivedTasks(
                [Required][FromBody] GetArchivedTasksWithModeInputDto objectParams)
        {
            // Modes 1 and 2 only; Year travels inside the DTO rather than in the route.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetArchivedTasksMode1(objectParams)),
                2 => Ok(GetArchivedTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Archived tasks of UserId for the given Year.
        /// </summary>
        [HttpPost("get-archived-tasks-mode-1")]
        public IEnumerable<GetArchivedTasksMode1OutputDto> GetArchivedTasksMode1(
                [Required][FromBody] GetArchivedTasksInputDto objectParams)
        {
            // Year sits between UserId and the mode; it is forwarded without range checks.
            return _suprSystem.suGetArchivedTasks(
                    objectParams.UserId,
                    objectParams.Year,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetArchivedTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 archived rows.
        /// </summary>
        [HttpPost("get-archived-tasks-mode-2")]
        public IEnumerable<GetArchivedTasksMode2OutputDto> GetArchivedTasksMode2(
                [Required][FromBody] GetArchivedTasksInputDto objectParams)
        {
            // Same call with the literal 2.
            return _suprSystem.suGetArchivedTasks(
                    objectParams.UserId,
                    objectParams.Year,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetArchivedTasksMode2OutputDto>();
        }

        /// <summary>
        /// Two-mode dispatch for cancelled tasks, built like GetArchivedTasks.
        /// </summary>
        [HttpPost("get-cancelled-tasks")]
        public IActionResult GetCancelledTasks(
                [Required][FromBody] GetCancelledTasksWithModeInputDto objectParams)
        {
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetCancelledTasksMode1(objectParams)),
                2 => Ok(GetCancelledTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Cancelled tasks of UserId for Year, mode 1.
        /// </summary>
        [HttpPost("get-cancelled-tasks-mode-1")]
        public IEnumerable<GetCancelledTasksMode1OutputDto> GetCancelledTasksMode1(
                [Required][FromBody] GetCancelledTasksInputDto objectParams)
        {
            // Argument order matches the archived read.
            return _suprSystem.suGetCancelledTasks(
                    objectParams.UserId,
                    objectParams.Year,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetCancelledTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 cancelled rows.
        /// </summary>
        [HttpPost("get-cancelled-tasks-mode-2")]
        public IEnumerable<GetCancelledTasksMode2OutputDto> GetCancelledTasksMode2(
                [Required][FromBody] GetCancelledTasksInputDto objectParams)
        {
            // Same call with the literal 2.
            return _suprSystem.suGetCancelledTasks(
                    objectParams.UserId,
                    objectParams.Year,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetCancelledTasksMode2OutputDto>();
        }

        /// <summary>
        /// Dispatch for the extended task read, accepting modes 1 and 2 only.
        /// </summary>
        [HttpPost("get-tasks-ex")]
        public IActionResult GetTasksEx([Required][FromBody] GetTasksExWithModeInputDto objectParams)
        {
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetTasksExMode1(objectParams)),
                2 => Ok(GetTasksExMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Extended read that filters by user aspect, states and a range on a chosen parameter.
        /// </summary>
        [HttpPost("get-tasks-ex-mode-1")]
        public IEnumerable<GetTasksExMode1OutputDto> GetTasksExMode1(
                [Required][FromBody] GetTasksExInputDto objectParams)
        {
            // Eight values, with the mode seventh just before AttrList. RangeStart and RangeEnd
            // follow RangeParam and are passed as given.
            return _suprSystem.suGetTasksEx(
                    objectParams.UserId,
                    objectParams.UserAspect,
                    objectParams.StateList,
                    objectParams.RangeParam,
                    objectParams.RangeStart,
                    objectParams.RangeEnd,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetTasksExMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 form with the same filters.
        /// </summary>
        [HttpPost("get-tasks-ex-mode-2")]
        public IEnumerable<GetTasksExMode2OutputDto> GetTasksExMode2(
                [Required][FromBody] GetTasksExInputDto objectParams)
        {
            // Differs only by the literal 2 and the Mode2 DTO.
            return _suprSystem.suGetTasksEx(
                    objectParams.UserId,
                    objectParams.UserAspect,
                    objectParams.StateList,
                    objectParams.RangeParam,
                    objectParams.RangeStart,
                    objectParams.RangeEnd,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetTasksExMode2OutputDto>();
        }

        /// <summary>
        /// General state change for a task. Unlike SetStateMilestone it also forwards a Duration,
        /// and the key property is TaskId.
        /// </summary>
        [HttpPost("set-state")]
        public void SetState([Required][FromBody] SetStateInputDto objectParams)
        {
            // TaskId, State, Duration, Comment, TaskReference, in that order.
            _suprSystem.suSetState(
                    objectParams.TaskId,
                    objectParams.State,
                    objectParams.Duration,
                    objectParams.Comment,
                    objectParams.TaskReference);
        }

        /// <summary>
        /// The only body-based dispatcher with three modes, 0, 1 and 2. For example, Mode 0 calls
        /// GetLinksAllMode0, while Mode 3 returns a bare 400.
        /// </summary>
        [HttpPost("get-links-all")]
        public IActionResult GetLinksAll(
                [Required][FromBody] GetLinksAllWithModeInputDto objectParams)
        {
            IActionResult operation = objectParams.Mode switch
            {
                0 => Ok(GetLinksAllMode0(objectParams)),
                1 => Ok(GetLinksAllMode1(objectParams)),
                2 => Ok(GetLinksAllMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Links for a list of tasks; it takes TaskIdList where GetLinks takes a single TaskId.
        /// </summary>
        [HttpPost("get-links-all-mode-0")]
        public IEnumerable<GetLinksAllMode0OutputDto> GetLinksAllMode0(
                [Required][FromBody] GetLinksAllInputDto objectParams)
        {
            // TaskIdList, Direction, Full, mode, AttrList: the same order as suGetLinks with a
            // list in the first slot.
            return _suprSystem.suGetLinksAll(
                    objectParams.TaskIdList,
                    objectParams.Direction,
                    objectParams.Full,
                    0,
                    objectParams.AttrList)
                .ReadToEnumerable<GetLinksAllMode0OutputDto>();
        }

        /// <summary>
        /// Mode 1 rows for the task list.
        /// </summary>
        [HttpPost("get-links-all-mode-1")]
        public IEnumerable<GetLinksAllMode1OutputDto> GetLinksAllMode1(
                [Required][FromBody] GetLinksAllInputDto objectParams)
        {
            // Literal 1 and the Mode1 DTO.
            return _suprSystem.suGetLinksAll(
                    objectParams.TaskIdList,
                    objectParams.Direction,
                    objectParams.Full,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetLinksAllMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 rows for the task list.
        /// </summary>
        [HttpPost("get-links-all-mode-2")]
        public IEnumerable<GetLinksAllMode2OutputDto> GetLinksAllMode2(
                [Required][FromBody] GetLinksAllInputDto objectParams)
        {
            // Literal 2 and the Mode2 DTO.
            return _suprSystem.suGetLinksAll(
                    objectParams.TaskIdList,
                    objectParams.Direction,
                    objectParams.Full,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetLinksAllMode2OutputDto>();
        }

        /// <summary>
        /// Query-string check over a prior and succeeding task pair; the contract's int is returned
        /// unchanged.
        /// </summary>
        [HttpGet("get-exist-parent")]
        public int GetExistParent([Required] int idTaskPrior, [Required] int idTaskSucc)
        {
            // Argument order is prior first, then succ.
            return _suprSystem.suGetExistParent(idTaskPrior, idTaskSucc);
        }

        /// <summary>
        /// Same inputs as GetExistParent, answered by a different contract method.
        /// </summary>
        [HttpGet("get-exist-prior")]
        public int GetExistPrior([Required] int idTaskPrior, [Required] int idTaskSucc)
        {
            // The int result is passed through as the body.
            return _suprSystem.suGetExistPrior(idTaskPrior, idTaskSucc);
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения избранных задач в 1 или 2 режиме.
        /// </summary>
        [HttpPost("get-fav-tasks")]
        public IActionResult GetFavTasks([Required][FromBody] GetFavTasksWithModeInputDto objectParams)
        {
            // Modes 1 and 2 select the favourite reads; any other value gives 400.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetFavTasksMode1(objectParams)),
                2 => Ok(GetFavTasksMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Favourite tasks of UserId, mode 1.
        /// </summary>
        [HttpPost("get-fav-tasks-mode-1")]
        public IEnumerable<GetFavTasksMode1OutputDto> GetFavTasksMode1(
                [Required][FromBody] GetFavTasksInputDto objectParams)
        {
            // UserId, mode, AttrList.
            return _suprSystem.suGetFavTasks(
                    objectParams.UserId,
                    1,
                    objectParams.AttrList)
                .ReadToEnumerable<GetFavTasksMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 favourite rows.
        /// </summary>
        [HttpPost("get-fav-tasks-mode-2")]
        public IEnumerable<GetFavTasksMode2OutputDto> GetFavTasksMode2(
                [Required][FromBody] GetFavTasksInputDto objectParams)
        {
            // Same call with the literal 2.
            return _suprSystem.suGetFavTasks(
                    objectParams.UserId,
                    2,
                    objectParams.AttrList)
                .ReadToEnumerable<GetFavTasksMode2OutputDto>();
        }

        /// <summary>
        /// Marks TaskId as a favourite of UserId; DelFavTask undoes it with the same pair.
        /// </summary>
        [HttpPost("new-fav-task")]
        public void NewFavTask([Required][FromBody] NewFavTaskInputDto objectParams)
        {
            // Task first, then user, which is the reverse of the order in the request DTO names
            // elsewhere, so keep it as is.
            _suprSystem.suNewFavTask(objectParams.TaskId, objectParams.UserId);
        }

        /// <summary>
        /// DELETE with a body-bound DTO holding the same two ids as NewFavTask.
        /// </summary>
        [HttpDelete("del-fav-task")]
        public void DelFavTask([Required] DelFavTaskInputDto objectParams)
        {
            // Task first, then user.
            _suprSystem.suDelFavTask(objectParams.TaskId, objectParams.UserId);
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения задач в 1 или 2 режиме по полю Object
        /// </summary>
        [HttpGet("get-tasks-by-objects")]
        public IActionResult GetTasksByObjects(
                [Required] string objectList,
                [Required] int mode)
        {
            // Query-string dispatcher using modes 0 and 1, like GetTasksByObjectId, but taking a
            // raw objectList string instead of one id.
            IActionResult operation = mode switch
            {
                0 => Ok(GetTasksByObjectsMode0(objectList)),
                1 => Ok(GetTasksByObjectsMode1(objectList)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Direct mode 0 route; objectList is passed unparsed.
        /// </summary>
        [HttpGet("get-tasks-by-objects-mode-0")]
        public IEnumerable<GetTasksByObjectsMode0OutputDto> GetTasksByObjectsMode0(
                [Required] string objectList)
        {
            // Any list format inside objectList is interpreted by the contract.
            return _suprSystem.suGetTasksByObjects(
                    objectList,
                    0)
                .ReadToEnumerable<GetTasksByObjectsMode0OutputDto>();
        }

        /// <summary>
        /// Direct mode 1 route with the same input.
        /// </summary>
        [HttpGet("get-tasks-by-objects-mode-1")]
        public IEnumerable<GetTasksByObjectsMode1OutputDto> GetTasksByObjectsMode1(
                [Required] string objectList)
        {
            // Literal 1 paired with the Mode1 DTO.
            return _suprSystem.suGetTasksByObjects(
                    objectList,
                    1)
                .ReadToEnumerable<GetTasksByObjectsMode1OutputDto>();
        }

        /// <summary>
        /// Records work on TaskId for a Date and returns the contract's int.
        /// </summary>
        [HttpPost("new-task-work")]
        public int NewTaskWork([Required][FromBody] NewTaskWorkInputDto objectParams)
        {
            // TaskId, Date, Work, Comment.
            return _suprSystem.suNewTaskWork(
                    objectParams.TaskId,
                    objectParams.Date,
                    objectParams.Work,
                    objectParams.Comment);
        }

        /// <summary>
        /// Edits a work record by its own Id, not by task.
        /// </summary>
        [HttpPost("update-task-work")]
        public void UpdateTaskWork([Required][FromBody] UpdateTaskWorkInputDto objectParams)
        {
            // Same trailing order as NewTaskWork: Date, Work, Comment.
            _suprSystem.suUpdateTaskWork(
                    objectParams.Id,
                    objectParams.Date,
                    objectParams.Work,
                    objectParams.Comment);
        }

        /// <summary>
        /// DELETE of a work record by Id, read from the body.
        /// </summary>
        [HttpDelete("delete-task-work")]
        public void DeleteTaskWork([Required] DeleteTaskWorkInputDto objectParams)
        {
            // Only the record id is sent.
            _suprSystem.suDeleteTaskWork(objectParams.Id);
        }

        /// <summary>
        /// Work records of one task from the query string.
        /// </summary>
        [HttpGet("get-task-work-list")]
        public IEnumerable<GetTaskWorkListOutputDto> GetTaskWorkList([Required] int taskId)
        {
            // Rows are typed as GetTaskWorkListOutputDto.
            return _suprSystem.suGetTaskWorkList(taskId)
                .ReadToEnumerable<GetTaskWorkListOutputDto>();
        }

        /// <summary>
        /// Sets the planned start, finish and duration in one call.
        /// </summary>
        [HttpPost("set-plan-dates")]
        public void SetPlanDates([Required][FromBody] SetPlanDatesInputDto objectParams)
        {
            // All three planned values are forwarded; keeping them consistent is left to the
            // contract.
            _suprSystem.suSetPlanDates(
                    objectParams.TaskId,
                    objectParams.PlanStartDate,
                    objectParams.PlanFinishDate,
                    objectParams.PlanDuration);
        }

        /// <summary>
        /// Sets planned work for a task.
        /// </summary>
        [HttpPost("set-plan-work")]
        public void SetPlanWork([Required][FromBody] SetPlanWorkInputDto objectParams)
        {
            // TaskId and PlanWork only.
            _suprSystem.suSetPlanWork(objectParams.TaskId, objectParams.PlanWork);
        }

        /// <summary>
        /// Sets actual work for one task; SetActualWorkToTasks is the batch form.
        /// </summary>
        [HttpPost("set-actual-work")]
        public void SetActualWork([Required][FromBody] SetActualWorkInputDto objectParams)
        {
            // TaskId and Work only.
            _suprSystem.suSetActualWork(objectParams.TaskId, objectParams.Work);
        }

        /// <summary>
        /// Sets the completion value of one task.
        /// </summary>
        [HttpPost("set-task-completion")]
        public void SetTaskCompletion([Required][FromBody] SetTaskCompletionInputDto objectParams)
        {
            // Completion is forwarded without range checks here.
            _suprSystem.suSetTaskCompletion(objectParams.TaskId, objectParams.Completion);
        }

        /// <summary>
        /// Property edit that leaves plan dates, durations and completion untouched, unlike
        /// UpdateTask.
        /// </summary>
        [HttpPost("update-task-props")]
        public void UpdateTaskProps([Required][FromBody] UpdateTaskPropsInputDto objectParams)
        {
            // Nine values starting with TaskId; Deadline sits between AuthorId and Priority.
            _suprSystem.suUpdateTaskProps(
                    objectParams.TaskId,
                    objectParams.Topic,
                    objectParams.Description,
                    objectParams.AuthorId,
                    objectParams.Deadline,
                    objectParams.Priority,
                    objectParams.CalcDirection,
                    objectParams.BeginRestriction,
                    objectParams.EndRestriction);
        }

        /// <summary>
        /// Sets the value FixedProperty on a task.
        /// </summary>
        [HttpPost("set-task-fixed-property")]
        public void SetTaskFixedProperty([Required][FromBody] SetTaskFixedPropertyInputDto objectParams)
        {
            // Forwarded as received.
            _suprSystem.suSetTaskFixedProperty(objectParams.TaskId, objectParams.FixedProperty);
        }

        /// <summary>
        /// Sets an attribute value by AttrName, with no ids needed beyond TaskId.
        /// </summary>
        [HttpPost("update-task-attr-value")]
        public void UpdateTaskAttrValue([Required][FromBody] UpdateTaskAttrValueInputDto objectParams)
        {
            // TaskId, AttrName, Value.
            _suprSystem.suUpdateTaskAttrValue(
                    objectParams.TaskId,
                    objectParams.AttrName,
                    objectParams.Value);
        }

        /// <summary>
        /// DELETE by task and attribute name, read from the body.
        /// </summary>
        [HttpDelete("delete-task-attr-value")]
        public void DeleteTaskAttrValue([Required] DeleteTaskAttrValueInputDto objectParams)
        {
            // TaskId and AttrName are the only inputs.
            _suprSystem.suDeleteTaskAttrValue(
                    objectParams.TaskId,
                    objectParams.AttrName);
        }

        /// <summary>
        /// All attribute values of one task.
        /// </summary>
        [HttpGet("get-task-attr-values")]
        public IEnumerable<GetTaskAttrValuesOutputDto> GetTaskAttrValues([Required] int taskId)
        {
            // Rows are typed as GetTaskAttrValuesOutputDto.
            return _suprSystem.suGetTaskAttrValues(taskId)
                .ReadToEnumerable<GetTaskAttrValuesOutputDto>();
        }

        /// <summary>
        /// Attribute values for many tasks, limited to the given attribute ids.
        /// </summary>
        [HttpPost("get-tasks-attr-values")]
        public IEnumerable<GetTasksAttrValuesOutputDto> GetTasksAttrValues(
                [Required][FromBody] GetTasksAttrValuesInputDto objectParams)
        {
            // Ids first, then AttrIds; both are lists and must not be swapped.
            return _suprSystem.suGetTasksAttrValues(
                    objectParams.Ids,
                    objectParams.AttrIds)
                .ReadToEnumerable<GetTasksAttrValuesOutputDto>();
        }

        /// <summary>
        /// Parameterless read of template information.
        /// </summary>
        [HttpGet("get-task-templates-info")]
        public IEnumerable<GetTaskTemplatesInfoOutputDto> GetTaskTemplatesInfo()
        {
            // Rows are typed as GetTaskTemplatesInfoOutputDto.
            return _suprSystem.suGetTaskTemplatesInfo()
                .ReadToEnumerable<GetTaskTemplatesInfoOutputDto>();
        }

        /// <summary>
        /// Parameterless read of template content; SetTaskTemplatesContent writes it.
        /// </summary>
        [HttpGet("get-task-templates-content")]
        public IEnumerable<GetTaskTemplatesContentOutputDto> GetTaskTemplatesContent()
        {
            // Rows are typed as GetTaskTemplatesContentOutputDto.
            return _suprSystem.suGetTaskTemplatesContent()
                .ReadToEnumerable<GetTaskTemplatesContentOutputDto>();
        }

        /// <summary>
        /// Sends the whole Content value in one call.
        /// </summary>
        [HttpPost("set-task-templates-content")]
        public void SetTaskTemplatesContent([Required][FromBody] SetTaskTemplatesContentInputDto objectParams)
        {
            // Content is forwarded as received.
            _suprSystem.suSetTaskTemplatesContent(objectParams.Content);
        }

        /// <summary>
        /// Выполняет операции создания, вывода и чтения проектов и планов в 1 или 2 режиме
        /// </summary>
        [HttpPost("get-plan-list")]
        public IActionResult GetPlanList(
                [Required][FromBody] GetPlanListWithModeInputDto objectParams)
        {
            // Modes 1 and 2 select the plan list reads; any other value gives 400.
            IActionResult operation = objectParams.Mode switch
            {
                1 => Ok(GetPlanListMode1(objectParams)),
                2 => Ok(GetPlanListMode2(objectParams)),
                _ => BadRequest(),
            };

            return operation;
        }

        /// <summary>
        /// Plan list for UserId filtered by role flags, states and an archive switch.
        /// </summary>
        [HttpPost("get-plan-list-mode-1")]
        public IEnumerable<GetPlanListMode1OutputDto> GetPlanListMode1(
                [Required][FromBody] GetPlanListInputDto objectParams)
        {
            // Here the mode is the last argument, after ShowArchive, and no AttrList is sent.
            return _suprSystem.suGetPlanList(
                    objectParams.UserId,
                    objectParams.InitiatorRole,
                    objectParams.ExecutorRole,
                    objectParams.SubscriberRole,
                    objectParams.StateList,
                    objectParams.ShowArchive,
                    1)
                .ReadToEnumerable<GetPlanListMode1OutputDto>();
        }

        /// <summary>
        /// Mode 2 plan list rows.
        /// </summary>
        [HttpPost("get-plan-list-mode-2")]
        public IEnumerable<GetPlanListMode2OutputDto> GetPlanListMode2(
                [Required][FromBody] GetPlanListInputDto objectParams)
        {
            // Same call with the literal 2.
            return _suprSystem.suGetPlanList(
                    objectParams.UserId,
                    objectParams.InitiatorRole,
                    objectParams.ExecutorRole,
                    objectParams.SubscriberRole,
                    objectParams.StateList,
                    objectParams.ShowArchive,
                    2)
                .ReadToEnumerable<GetPlanListMode2OutputDto>();
        }

        /// <summary>
        /// Sends TaskId and an Extract value; whether it archives or restores depends on the
        /// contract.
        /// </summary>
        [HttpPost("set-plan-archive")]
        public void SetPlanArchive([Required][FromBody] SetPlanArchiveInputDto objectParams)
        {
            _suprSystem.suSetPlanArchive(objectParams.TaskId, objectParams.Extract);
        }

        /// <summary>
        /// Batch action mapped to API version 2.0. It is virtual so a subclass can override it.
        /// ProducesResponseType documents that a 400 carries a list of SetTasksStatesOutputDto. An
        /// empty contract result means success, answered with a bodyless 200.
        /// </summary>
        [MapToApiVersion("2.0")]
        [HttpPost("set-tasks-states")]
        [ProducesResponseType(typeof(IEnumerable<SetTasksStatesOutputDto>), StatusCodes.Status400BadRequest)]
        public virtual IActionResult SetTasksStates([Required][FromBody] SetTasksStatesInputDto objectParams)
        {
            // ToList reads the contract's rows once, so Count is available and the same list can
            // be sent as the error body without reading the result again.
            List<SetTasksStatesOutputDto> result = _suprSystem.suSetTasksStates(objectParams.TaskAndStates)
                .ReadToEnumerable<SetTasksStatesOutputDto>()
                .ToList();

            // Any row means the batch reported problems. For example, three tasks sent with one
            // row returned gives a 400 whose body is that one-row list.
            if (result.Count != 0)
                return BadRequest(result);

            return Ok();
        }

        /// <summary>
        /// Version 2.0 batch for plan parameters, following the SetTasksStates pattern of empty
        /// result to 200 and rows to 400.
        /// </summary>
        [MapToApiVersion("2.0")]
        [HttpPost("set-task-plan-parameters")]
        [ProducesResponseType(typeof(IEnumerable<SetTaskPlanParametersOutputDto>), StatusCodes.Status400BadRequest)]
        public virtual IActionResult SetTaskPlanParameters([Required][FromBody] SetTaskPlanParametersInputDto objectParams)
        {
            // The whole PlanParameters collection goes to the contract in one call; ToList
            // materializes the rows for the check below.
            List<SetTaskPlanParametersOutputDto> result = _suprSystem.suSetTaskPlanParameters(objectParams.PlanParameters)
                .ReadToEnumerable<SetTaskPlanParametersOutputDto>()
                .ToList();

            // A non-empty list is returned as the 400 body.
            if (result.Count != 0)
                return BadRequest(result);

            return Ok();
        }

        /// <summary>
        /// Version 2.0 batch that assigns ActorId as worker to every id in TaskIds.
        /// </summary>
        [MapToApiVersion("2.0")]
        [HttpPost("set-worker-to-tasks")]
        [ProducesResponseType(typeof(IEnumerable<SetWorkerToTasksOutputDto>), StatusCodes.Status400BadRequest)]
        public virtual IActionResult SetWorkerToTasks([Required][FromBody] SetWorkerToTasksInputDto objectParams)
        {
            // TaskIds, ActorId, IsTrusted, UserWorkLoad, IsTakeWorkLoadUser, the batch counterpart
            // of SetWorker's arguments.
            List<SetWorkerToTasksOutputDto> result = _suprSystem.suSetWorkerToTasks(
                    objectParams.TaskIds,
                    objectParams.ActorId,
                    objectParams.IsTrusted,
                    objectParams.UserWorkLoad,
                    objectParams.IsTakeWorkLoadUser)
                .ReadToEnumerable<SetWorkerToTasksOutputDto>()
                .ToList();

            // Rows returned by the contract turn the response into a 400 carrying them.
            if (result.Count != 0)
                return BadRequest(result);

            return Ok();
        }

        /// <summary>
        /// Version 2.0 batch that assigns ActorId as checker to all TaskIds.
        /// </summary>
        [MapToApiVersion("2.0")]
        [HttpPost("set-checker-to-tasks")]
        [ProducesResponseType(typeof(IEnumerable<SetCheckerToTasksOutputDto>), StatusCodes.Status400BadRequest)]
        public virtual IActionResult SetCheckerToTasks([Required][FromBody] SetCheckerToTasksInputDto objectParams)
        {
            // Only the id list and the actor are sent.
            List<SetCheckerToTasksOutputDto> result = _suprSystem.suSetCheckerToTasks(
                    objectParams.TaskIds,
                    objectParams.ActorId)
                .ReadToEnumerable<SetCheckerToTasksOutputDto>()
                .ToList();

            // Empty result gives a bodyless 200; otherwise the rows are sent back with a 400.
            if (result.Count != 0)
                return BadRequest(result);

            return Ok();
        }

        /// <summary>
        /// Version 2.0 batch that sets one Work value on many tasks.
        /// </summary>
        [MapToApiVersion("2.0")]
        [HttpPost("set-actual-work-to-tasks")]
        [ProducesResponseType(typeof(IEnumerable<SetActualWorkToTasksOutputDto>), StatusCodes.Status400BadRequest)]
        public virtual IActionResult SetActualWorkToTasks([Required][FromBody] SetActualWorkToTasksInputDto objectParams)
        {
            // The same Work value is sent with the whole TaskIds list.
            List<SetActualWorkToTasksOutputDto> result = _suprSystem.suSetActualWorkToTasks(
                    objectParams.TaskIds,
                    objectParams.Work)
                .ReadToEnumerable<SetActualWorkToTasksOutputDto>()
                .ToList();

            // Any returned row yields a 400 with the full list.
            if (result.Count != 0)
                return BadRequest(result);

            return Ok();
        }

        /// <summary>
        /// Version 2.0 batch mapped to PUT rather than POST. It applies one set of properties to
        /// every task in TaskIds.
        /// </summary>
        [MapToApiVersion("2.0")]
        [HttpPut("update-props-to-tasks")]
        [ProducesResponseType(typeof(IEnumerable<UpdatePropsToTasksOutputDto>), StatusCodes.Status400BadRequest)]
        public virtual IActionResult UpdatePropsToTasks([Required][FromBody] UpdatePropsToTasksInputDto objectParams)
        {
            // Eight values; unlike UpdateTaskProps it sends no Deadline, so deadlines are not part
            // of this batch.
            List<UpdatePropsToTasksOutputDto> result = _suprSystem.suUpdatePropsToTasks(
                    objectParams.TaskIds,
                    objectParams.Topic,
                    objectParams.Description,
                    objectParams.AuthorId,
                    objectParams.Priority,
                    objectParams.CalcDirection,
                    objectParams.BeginRestriction,
                    objectParams.EndRestriction)
                .ReadToEnumerable<UpdatePropsToTasksOutputDto>()
                .ToList();

            // Rows in the result are returned as the 400 body.
            if (result.Count != 0)
                return BadRequest(result);

            return Ok();
        }

        /// <summary>
        /// Version 2.0 PUT that writes one attribute value, by name, to many tasks.
        /// </summary>
        [MapToApiVersion("2.0")]
        [HttpPut("update-attr-value-to-tasks")]
        [ProducesResponseType(typeof(IEnumerable<UpdateAttrValueToTasksOutputDto>), StatusCodes.Status400BadRequest)]
        public virtual IActionResult UpdateAttrValueToTasks([Required][FromBody] UpdateAttrValueToTasksInputDto objectParams)
        {
            // TaskIds, AttrName, Value, the batch form of UpdateTaskAttrValue.
            List<UpdateAttrValueToTasksOutputDto> result = _suprSystem.suUpdateAttrValueToTasks(
                    objectParams.TaskIds,
                    objectParams.AttrName,
                    objectParams.Value)
                .ReadToEnumerable<UpdateAttrValueToTasksOutputDto>()
                .ToList();

            // A non-empty result is answered with 400 and the rows.
            if (result.Count != 0)
                return BadRequest(result);

            return Ok();
        }

        /// <summary>
        /// Version 2.0 batch that adds the Subscribers collection to all TaskIds.
        /// </summary>
        [MapToApiVersion("2.0")]
        [HttpPost("set-subscribers-to-tasks")]
        [ProducesResponseType(typeof(IEnumerable<SetSubscribersToTasksOutputDto>), StatusCodes.Status400BadRequest)]
        public virtual IActionResult SetSubscribersToTasks([Required][FromBody] SetSubscribersToTasksInputDto objectParams)
        {
            // Both lists go to the contract in one call.
            List<SetSubscribersToTasksOutputDto> result = _suprSystem.suSetSubscribersToTasks(
                    objectParams.TaskIds,
                    objectParams.Subscribers)
                .ReadToEnumerable<SetSubscribersToTasksOutputDto>()
                .ToList();

            // As in the other batch actions, rows mean 400 and an empty list means 200.
            if (result.Count != 0)
                return BadRequest(result);

            return Ok();
        }


        #region Private methods

        /// <summary>
        /// Shared by the task-history-content dispatcher so each change code can choose its output
        /// DTO type while the contract call stays the same. The class constraint on T applies to
        /// the DTO types used.
        /// </summary>
        private IActionResult GetTaskHistoryContent<T>(int taskHistoryId, int changedSubj)
            where T : class
        {
            // changedSubj is passed on to the contract, so the code that chose T also selects what
            // the contract returns.
            IEnumerable<T> operation = _suprSystem.suGetTaskHistoryContent(taskHistoryId, changedSubj)
                .ReadToEnumerable<T>();

            // Wraps the typed rows in a 200 result; this helper has no error path of its own.
            return Ok(operation);
        }

        #endregion
    }
}
