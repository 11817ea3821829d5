/*
 * Implements the workflow business-logic contract as a thin front over injected collaborators.
 * Calls that change process, item or task state, start stages or roll them back become command
 * objects sent through the workflow mediator. Document attachment, route creation and deletion,
 * stage editing, multitask worker changes, auto operations, notifications, monitoring and auditing
 * go straight to their own services with arguments passed through. Only SetItemState reads data
 * first, to check the item type and supply its current state, type and route id to the command.
 */
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Services;
using AppServer.Contracts.Enums.Workflow;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL;

/// <summary>
/// Adds no mutable state of its own beyond the ten readonly dependencies set once in the
/// constructor.
/// </summary>
public sealed class WorkflowService : global::AppServer.Contracts.WorkFlow.WFBL.IWorkflowBusinessLogic
{
    /// <summary>
    /// Read only by SetItemState, to load the item's type, state and route id.
    /// </summary>
    private readonly Contracts.WorkFlow.IRouteItemsContract _routeItemsContract;
    /// <summary>
    /// Receives every command built below; the task returned from SendAsync is what callers await.
    /// </summary>
    private readonly Handlers.WorkflowMediator _workflowMediator;
    private readonly UpdateRouteStagesService _updateRouteStagesService;
    private readonly WorkflowAttachObjectsService _workflowAttachObjectsService;
    private readonly CreateOrDeleteRoutesService _createOrDeleteRoutesService;
    private readonly UpdateMultiTaskWorkersService _updateMultiTaskWorkersService;
    private readonly AutoOperationExecutorService _autoOperationExecutorService;
    private readonly WorkflowNotificationService _workflowNotificationService;
    private readonly MonitoringTaskWaitService _monitoringTaskWaitService;
    private readonly WorkflowAuditingTaskService _workflowAuditingTaskService;

        /// <summary>
        /// All ten dependencies are mandatory; a null argument throws ArgumentNullException naming
        /// that parameter.
        /// </summary>
        public WorkflowService(
            Contracts.WorkFlow.IRouteItemsContract routeItemsContract,
            Handlers.WorkflowMediator workflowMediator,
            UpdateRouteStagesService updateRouteStagesService,
            WorkflowAttachObjectsService workflowAttachObjectsService,
            CreateOrDeleteRoutesService createOrDeleteRoutesService,
            UpdateMultiTaskWorkersService updateMultiTaskWorkersService,
            AutoOperationExecutorService autoOperationExecutorService,
            WorkflowNotificationService workflowNotificationService,
            MonitoringTaskWaitService monitoringTaskWaitService,
            WorkflowAuditingTaskService workflowAuditingTaskService)
        {
            _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
            _workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
            _updateRouteStagesService = updateRouteStagesService ?? throw new ArgumentNullException(nameof(updateRouteStagesService));
            _workflowAttachObjectsService = workflowAttachObjectsService ?? throw new ArgumentNullException(nameof(workflowAttachObjectsService));
            _createOrDeleteRoutesService = createOrDeleteRoutesService ?? throw new ArgumentNullException(nameof(createOrDeleteRoutesService));
            _updateMultiTaskWorkersService = updateMultiTaskWorkersService ?? throw new ArgumentNullException(nameof(updateMultiTaskWorkersService));
            _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
            _workflowNotificationService = workflowNotificationService ?? throw new ArgumentNullException(nameof(workflowNotificationService));
            _monitoringTaskWaitService = monitoringTaskWaitService ?? throw new ArgumentNullException(nameof(monitoringTaskWaitService));
            _workflowAuditingTaskService = workflowAuditingTaskService ?? throw new ArgumentNullException(nameof(workflowAuditingTaskService));
        }

        #region IWorkflowBusinessLogic implementation
        /// <summary>
        /// The int state is cast to ProcessStates with no range check; C# enum casts accept
        /// undefined numbers, so such a value reaches the command unchanged.
        /// </summary>
        public Task SetStateOfProcess(int routeId, int state, CancellationToken ct = default)
        {
            var cmd = new SetStateOfProcessCommand(routeId, (ProcessStates)state);
            return _workflowMediator.SendAsync(cmd, ct);
        }

        /// <summary>
        /// First() throws when the item info has no rows. A type other than Stage, SubFlow or
        /// MultiTask throws a plain Exception before any command is sent.
        /// </summary>
        public Task SetItemState(int itemId, int state, int flags, CancellationToken ct = default)
        {
            var itemData = _routeItemsContract.GetInfoAboutItem(itemId).ReadToEnumerable<WebApi.DTO.WorkFlow.RouteItems.V4_GetInfoAboutItemOutputDto>().First();
            if (itemData.RouteItemType != WebApi.Enums.Workflow.RouteItemTypes.Stage
                && itemData.RouteItemType != WebApi.Enums.Workflow.RouteItemTypes.SubFlow
                && itemData.RouteItemType != WebApi.Enums.Workflow.RouteItemTypes.MultiTask)
            {
                throw new Exception($"Элемент {itemId} процесса {itemData.RouteId} не является заданием или подпроцессом");
            }

            // The command carries both the requested state and the current state read above, plus
            // type and route id, so callers only supply the item id. The int flags are
            // reinterpreted bit for bit as WorkflowCheckFlags.
            var cmd = new SetItemStateInternalExCommand(
                itemId,
                (WebApi.Enums.Workflow.RouteItemStates)state,
                itemData.RouteItemState,
                itemData.RouteItemType,
                itemData.RouteId,
                (WorkflowCheckFlags)flags,
                ""
            );

            // The command's int result is not passed on: the Task<int> is returned as a plain
            // Task, so callers can only await completion.
            return _workflowMediator.SendAsync<int>(cmd, ct);
        }

        /// <summary>
        /// The state is cast to RouteItemStates unchecked; the caller's message and a fixed true
        /// are passed to the command.
        /// </summary>
        public Task SetTaskState(int routeId, int taskId, int state, string message, CancellationToken ct = default)
        {
            var cmd = new SetTaskStateInternalCommand(
                routeId,
                taskId,
                (WebApi.Enums.Workflow.RouteItemStates)state,
                message,
                true
            );

            return _workflowMediator.SendAsync(cmd, ct);
        }

        /// <summary>
        /// transitionType is cast to StagesTransitionTypes without checking that the value is
        /// defined.
        /// </summary>
        public Task StartNextStage(int routeId, int itemId, int transitionType, CancellationToken ct = default)
        {
            var cmd = new StartNextStageInternalCommand(
                routeId,
                itemId,
                (StagesTransitionTypes)transitionType
            );

            return _workflowMediator.SendAsync(cmd, ct);
        }

        /// <summary>
        /// Only the item id goes into the command; no item data is read here first.
        /// </summary>
        public Task StartStage(int itemId, CancellationToken ct = default)
        {
            var cmd = new DoStartStageShortCommand(itemId);
            return _workflowMediator.SendAsync(cmd, ct);
        }

        /// <summary>
        /// stagesOnPath is handed over as the raw string the caller supplied, with no parsing or
        /// checking here.
        /// </summary>
        public Task RollBackStages(int routeId, int firstItemId, int secondItemId, string stagesOnPath, string comment, CancellationToken ct = default)
        {
            var cmd = new RollBackStagesCommand(routeId, firstItemId, secondItemId, stagesOnPath, comment);
            return _workflowMediator.SendAsync(cmd, ct);
        }

        /// <summary>
        /// From here on, each method returns the service's task without awaiting it, so no extra
        /// state machine is added and completion, faults and cancellation come straight from the
        /// service call.
        /// </summary>
        public Task SetStageActuated(int stageId, int isActuated, WorkflowCheckFlags flags, CancellationToken ct = default)
        {
            return _updateRouteStagesService.SetStageActuated(stageId, isActuated, flags, ct);
        }

        /// <summary>
        /// User, post and group ids pass through unchanged, including nulls; no check is made here
        /// on which of them are set.
        /// </summary>
        public Task SetStageExecutor(int stageId, int? userId, int? postId, int? groupId, WorkflowCheckFlags flags, CancellationToken ct = default)
        {
            return _updateRouteStagesService.SetStageExecutor(stageId, userId, postId, groupId, flags, ct);
        }

        public Task AddBPDocument(int routeId, int docId, int parentDocId, CancellationToken ct = default)
        {
            return _workflowAttachObjectsService.AddBPDocument(routeId, docId, parentDocId, ct);
        }

        /// <summary>
        /// Each tuple pairs an object id with an optional parent id. The array is handed over as
        /// is, and the service's table result is returned to the caller.
        /// </summary>
        public Task<Contracts.TableResult> AddBPDocuments(int routeId, (int, int?)[] docs, CancellationToken ct = default)
        {
            return _workflowAttachObjectsService.AddBPDocuments(routeId, docs, ct);
        }

        /// <summary>
        /// The caller's flags are forwarded as given, with no bits cleared here.
        /// </summary>
        public Task AddStageDocument(int stageId, int objectId, int parentObjectId, WorkflowCheckFlags flags, CancellationToken ct = default)
        {
            return _workflowAttachObjectsService.AddStageDocument(stageId, objectId, parentObjectId, flags, ct);
        }

        public Task<Contracts.TableResult> AddStageDocuments(int stageId, (int, int?)[] objs, WorkflowCheckFlags flags, CancellationToken ct = default)
        {
            return _workflowAttachObjectsService.AddStageDocuments(stageId, objs, flags, ct);
        }
        
        /// <summary>
        /// The int produced by the service for the new process is returned unchanged.
        /// </summary>
        public Task<int> CreateNewProcess(string dbName, int objectId, string routeName, CancellationToken ct = default)
        {
            return _createOrDeleteRoutesService.CreateNewProcess(dbName, objectId, routeName, ct);
        }

        /// <summary>
        /// Same as CreateNewProcess, with the typical route id passed on as well.
        /// </summary>
        public Task<int> CreateNewProcessBy(string dbName, int objectId, string routeName, int typicalRouteId, CancellationToken ct = default)
        {
            return _createOrDeleteRoutesService.CreateNewProcessBy(dbName, objectId, routeName, typicalRouteId, ct);
        }

        public Task DelBPDocument(int routeId, int docId, CancellationToken ct = default)
        {
            return _workflowAttachObjectsService.DelBPDocument(routeId, docId, ct);
        }

        /// <summary>
        /// Removal mirrors AddStageDocument: stage id, object id and flags go to the same
        /// attach-objects service.
        /// </summary>
        public Task DelStageDocument(int stageId, int objectId, WorkflowCheckFlags flags, CancellationToken ct = default)
        {
            return _workflowAttachObjectsService.DelStageDocument(stageId, objectId, flags, ct);
        }

        public Task DeleteProcess(int routeId, CancellationToken ct = default)
        {
            return _createOrDeleteRoutesService.DeleteProcess(routeId, ct);
        }

        /// <summary>
        /// All thirteen values are passed positionally in the same order as the service takes them.
        /// Several neighbours share type int?, so a swapped pair would still compile, which makes
        /// the order worth checking on any edit.
        /// </summary>
        public Task<int?> InsUpdStageIntoBP(string taskText, int? criticalTerm, DateTime? datePlan, bool? canControl, bool? isActive, 
            int? postId, int? userId, int? routeId, bool? canTransform, int? stageId, int? timeConstraint, LimitPointTypes? fromBPStart, 
            int? userGroupId, CancellationToken ct = default)
        {
            return _updateRouteStagesService.InsUpdStageIntoBP(taskText, criticalTerm, datePlan, canControl,isActive, 
                postId, userId, routeId, canTransform, stageId, timeConstraint, fromBPStart, userGroupId, ct);
        }

        public Task AttachBProcIntoStage(int stageId, int routeId, CancellationToken ct = default)
        {
            return _workflowAttachObjectsService.AttachBProcIntoStage(stageId, routeId, ct);
        }

        public Task DetachBProcFromStage(int stageId, int routeId, CancellationToken ct = default)
        {
            return _workflowAttachObjectsService.DetachBProcFromStage(stageId, routeId, ct);
        }

        /// <summary>
        /// typicalRouteId may be null and is forwarded as is.
        /// </summary>
        public Task TransformStageToSubProcess(int stageId, int? typicalRouteId, CancellationToken ct = default)
        {
            return _updateRouteStagesService.TransformStageToSubProcess(stageId, typicalRouteId, ct);
        }

        public Task TransformSubProcessToStage(int subFlowId, CancellationToken ct = default)
        {
            return _updateRouteStagesService.TransformSubProcessToStage(subFlowId, ct);
        }

        /// <summary>
        /// decision is cast to MultiTaskDecisions unchecked; comment defaults to an empty string
        /// when the caller omits it.
        /// </summary>
        public Task SetMultiTaskWorkerDecision(int workerId, int decision, string comment = "", CancellationToken ct = default)
        {
            return _updateMultiTaskWorkersService.SetMultiTaskWorkerDecision(workerId, (WebApi.Enums.Workflow.MultiTaskDecisions)decision, comment, ct);
        }

        public Task<int> AddMultiTaskWorker(int stageId, int? userId, int? postId, int? signRoleId, CancellationToken ct = default)
        {
            return _updateMultiTaskWorkersService.AddMultiTaskWorker(stageId, userId, postId, signRoleId, ct);
        }

        /// <summary>
        /// Maps to AddMultiTaskWorkerEx2, the variant that also takes the two check switches and a
        /// group id; the int result is returned unchanged.
        /// </summary>
        public Task<int> AddMultiTaskWorker2(int stageId, int? userId, int? postId, int? signRoleId, bool checkAppointWorkers, bool checkSignRole, int? groupId, CancellationToken ct = default)
        {
            return _updateMultiTaskWorkersService.AddMultiTaskWorkerEx2(stageId, userId, postId, signRoleId, checkAppointWorkers, checkSignRole, groupId, ct);
        }

        public Task SetMultiTaskWorkerUserPosition(int workerId, int? userId, int? postId, CancellationToken ct = default)
        {
            return _updateMultiTaskWorkersService.SetMultiTaskWorkerUserPosition(workerId, userId, postId, ct);
        }

        /// <summary>
        /// Same as SetMultiTaskWorkerUserPosition, with a user group id added.
        /// </summary>
        public Task SetMultiTaskWorkerUserPositionGroup(int workerId, int? userId, int? postId, int? userGroupId, CancellationToken ct = default)
        {
            return _updateMultiTaskWorkersService.SetMultiTaskWorkerUserPositionGroup(workerId, userId, postId, userGroupId, ct);
        }

        public Task DelMultiTaskWorker(int workerId, CancellationToken ct = default)
        {
            return _updateMultiTaskWorkersService.DelMultiTaskWorker(workerId, ct);
        }

        /// <summary>
        /// The three auto-operation entry points return the service's boolean unchanged.
        /// </summary>
        public Task<bool> ExecuteAutoOperation(int routeId, int operationId, CancellationToken ct = default)
        {
            return _autoOperationExecutorService.ExecuteAutoOperationInternal(routeId, operationId, ct);
        }

        public Task<bool> ExecuteCondition(int routeId, int operationId, CancellationToken ct = default)
        {
            return _autoOperationExecutorService.ExecuteConditionInternal(routeId, operationId, ct);
        }

        public Task<bool> ExecuteAutoOperationOnReturnLine(int routeId, int firstStageId, int secondStageId, CancellationToken ct = default)
        {
            return _autoOperationExecutorService.ExecuteAutoOperationOnReturnLine(routeId, firstStageId, secondStageId, ct);
        }

        /// <summary>
        /// The only synchronous member here: it returns nothing, takes no cancellation token and
        /// runs the notification call inline.
        /// </summary>
        public void SendStageAutoMessage(int stageId, WorkflowAutoMessageTypes type, string comment)
        {
            _workflowNotificationService.SendStageAutoMessage(stageId, type, comment);
        }

        /// <summary>
        /// Takes only a cancellation token, passed straight to the monitoring service.
        /// </summary>
        public Task MonitoringTaskWait(CancellationToken ct = default)
        {
            return _monitoringTaskWaitService.MonitoringTaskWait(ct);
        }

        /// <summary>
        /// Takes only a cancellation token, passed straight to the auditing service.
        /// </summary>
        public Task AuditingTask(CancellationToken ct = default)
        {
            return _workflowAuditingTaskService.AuditingTask(ct);
        }

        #endregion
}
