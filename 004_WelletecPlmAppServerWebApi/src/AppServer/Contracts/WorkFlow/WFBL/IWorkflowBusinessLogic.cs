/*
 * Declares the workflow operations on processes (routes), stages, subprocesses, documents and
 * multitask workers, each asynchronous with an optional cancellation token. The stage operations
 * that take WorkflowCheckFlags receive a bit set choosing which checks and handlers run alongside
 * the change. States and decisions pass as plain int codes, so callers convert their enums to
 * numbers before calling.
 */
using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.Contracts;

namespace AppServer.Contracts.WorkFlow.WFBL;

/// <summary>
/// The workflow business logic the process, stage and task endpoints call (implemented by
/// WorkflowService).
/// </summary>
public interface IWorkflowBusinessLogic
{
    /// <summary>
    /// The state is an int code, not a ProcessStates value.
    /// </summary>
    Task SetStateOfProcess(int routeId, int state, CancellationToken ct = default);

    Task SetTaskState(int routeId, int taskId, int state, string message, CancellationToken ct = default);

    /// <summary>
    /// The stages on the path arrive as one string, not as a list.
    /// </summary>
    Task RollBackStages(int routeId, int firstItemId, int secondItemId, string stagesOnPath, string comment, CancellationToken ct = default);

    /// <summary>
    /// userId, postId and groupId are each optional; the signature does not say which combination
    /// must be set.
    /// </summary>
    Task SetStageExecutor(int stageId, int? userId, int? postId, int? groupId, WorkflowCheckFlags flags, CancellationToken ct = default);

    /// <summary>
    /// Each document is a pair of an id and an optional second int, and the result comes back as a
    /// TableResult.
    /// </summary>
    Task<TableResult> AddBPDocuments(int routeId, (int, int?)[] docs, CancellationToken ct = default);

    Task<TableResult> AddStageDocuments(int stageId, (int, int?)[] objs, WorkflowCheckFlags flags, CancellationToken ct = default);

    Task<int> CreateNewProcess(string dbName, int objectId, string routeName, CancellationToken ct = default);

    /// <summary>
    /// Same as CreateNewProcess plus typicalRouteId; each returns an int from the implementation.
    /// </summary>
    Task<int> CreateNewProcessBy(string dbName, int objectId, string routeName, int typicalRouteId, CancellationToken ct = default);

    Task DelBPDocument(int routeId, int docId, CancellationToken ct = default);

    Task DelStageDocument(int stageId, int objectId, WorkflowCheckFlags flags, CancellationToken ct = default);

    Task DeleteProcess(int routeId, CancellationToken ct = default);

    /// <summary>
    /// Creates (stageId null) or updates a stage of the process parentRouteId; returns the stage id.
    /// </summary>
    Task<int?> InsUpdStageIntoBP(string task, int? criticalTerm, DateTime? datePlan, bool? canControl, bool? isActive,
        int? postInstanceId, int? userId, int? parentRouteId, bool? canTransform, int? stageId = null, int? timeConstraint = null,
        LimitPointTypes? fromBpStart = null, int? roleId = null, CancellationToken ct = default);

    Task AttachBProcIntoStage(int stageId, int routeId, CancellationToken ct = default);

    Task DetachBProcFromStage(int stageId, int routeId, CancellationToken ct = default);

    Task TransformStageToSubProcess(int stageId, int? typicalRouteId, CancellationToken ct = default);

    Task TransformSubProcessToStage(int subFlowId, CancellationToken ct = default);

    /// <summary>
    /// decision takes the number of an UpdateMultitaskDecisionTypes value, e.g. 2 for Rejected;
    /// comment defaults to an empty string.
    /// </summary>
    Task SetMultiTaskWorkerDecision(int workerId, int decision, string comment = "", CancellationToken ct = default);
}
