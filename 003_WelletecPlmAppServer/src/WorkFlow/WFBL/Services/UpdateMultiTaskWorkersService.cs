/*
 * Wraps the route-items contract's operations on multitask workers (setting a decision, adding a
 * worker, changing a worker's user, post or group, deleting a worker) with workflow stage handlers
 * and extra checks. For every operation except deletion, the flow is: "Before" handlers run
 * through AutoOperationExecutorService, then the contract call, then "After" handlers. Either
 * handler run returning false raises PdmException 70107. Failed repository lookups, and targets
 * that are not multitasks, raise PdmException 70106. The decision and delete paths end by passing
 * the route id, multitask id and a comment to CheckMultiTaskService. The class keeps no mutable
 * state; its fields are dependencies assigned once in the constructor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services
{
    public sealed class UpdateMultiTaskWorkersService
    {
        /// <summary>
        /// Performs the actual data changes on workers; every public operation here calls exactly
        /// one of its mutating methods.
        /// </summary>
        private readonly IRouteItemsContract _routeItemsContract;
        /// <summary>
        /// Runs the Before and After stage handlers; its boolean result decides whether the
        /// operation continues or throws 70107.
        /// </summary>
        private readonly AutoOperationExecutorService _autoOperationExecutorService;
        /// <summary>
        /// Called after a decision or a deletion, with the route id, multitask id and comment.
        /// </summary>
        private readonly CheckMultiTaskService _checkMultiTaskService;
        /// <summary>
        /// Used only by the add-worker paths, to resolve a stage id into its route id and route
        /// item type.
        /// </summary>
        private readonly RouteItemRepository _routeItemRepository;
        /// <summary>
        /// Resolves a worker id into its multitask id, route id, assigned user and user full name,
        /// for every path that starts from a worker id.
        /// </summary>
        private readonly RouteItemUsersRepository _routeItemUsersRepository;
        
        public UpdateMultiTaskWorkersService(IRouteItemsContract routeItemsContract,
            AutoOperationExecutorService autoOperationExecutorService,
            CheckMultiTaskService checkMultiTaskService,
            RouteItemRepository routeItemRepository,
            RouteItemUsersRepository routeItemUsersRepository)
        {
            // Each null dependency throws ArgumentNullException here, so a misconfigured service
            // fails at construction and not at its first call.
            _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
            _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
            _checkMultiTaskService = checkMultiTaskService ?? throw new ArgumentNullException(nameof(checkMultiTaskService));
            _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
            _routeItemUsersRepository = routeItemUsersRepository ?? throw new ArgumentNullException(nameof(routeItemUsersRepository));
        }
        
        /// <summary>
        /// Вызывает метод сервиса задач SetMultiTaskWorkerDecisionEx
        /// с дополнительными действиями, которые требует мультизадание
        /// </summary>
        /// <param name="workerId"></param>
        /// <param name="decision"></param>
        /// <param name="comment"></param>
        public async Task SetMultiTaskWorkerDecision(int workerId,
            MultiTaskDecisions decision,
            string comment = "",
            CancellationToken ct = default(CancellationToken))
        {
            // The lookup result is unwrapped only after the failure check, so the repository error
            // text is what reaches the caller as exception 70106.
            var multiTaskWorkerResult = _routeItemUsersRepository.GetInfoAboutMultiTaskWorker(workerId);
            if (multiTaskWorkerResult.IsFailure)
                throw new PdmException(70106, multiTaskWorkerResult.Error);

            var workerInfo = multiTaskWorkerResult.Value;
            // A MultiTaskId of zero or less means the worker is not tied to a multitask. Control
            // then goes to the else branch and throws 70106 before any handler or contract call
            // runs.
            if (workerInfo.MultiTaskId > 0)
            {
                // The same parameter object goes to both the Before and the After handlers. Its
                // WorkerId is already known, so unlike the add paths it is not rebuilt between
                // them.
                var setMultiTaskDecisionEventParameter = new SetDecisionStageEventParameter()
                {
                    StageEvenCode = WorkflowStageHandlerCodes.SetDecision,
                    WorkerId = workerId,
                    Decision = decision
                };
                // Handlers are keyed by the multitask id, not the worker id. If the Before
                // handlers return false, the decision is never written and the exception stops the
                // method.
                if (!await _autoOperationExecutorService.ExecuteStageHandler(workerInfo.MultiTaskId,
                        WorkflowStageHandlerCodes.SetDecision,
                        WorkflowHandlerTypes.Before,
                        workerInfo.RouteId,
                        setMultiTaskDecisionEventParameter,
                        ct))
                    throw new PdmException(70107, "Обработчики \"До\" \"Принято решение исполнителем мультизадания\" завершились с ошибкой");
                
                //должно быть первым, так как нужно, чтобы в операциях в параметре Task
                //у свойства UpdateWS в списке Dictionary не было данных по сведениям для таблицы DocAttrChgLog
                comment = !string.IsNullOrWhiteSpace(comment) ? comment : string.Empty; //проверка необходима для совместимости со старыми данными в REST API.
                // The decision enum is passed as its int value. After the normalization above, a
                // null or whitespace-only comment such as "   " arrives here as an empty string.
                _routeItemsContract.SetMultiTaskWorkerDecision(workerId, (int)decision, comment);
                // The After handlers run once the decision is stored. If they fail, the exception
                // is raised but nothing in this method reverses the contract call, and
                // CheckMultiTask is skipped.
                if (!await _autoOperationExecutorService.ExecuteStageHandler(workerInfo.MultiTaskId,
                        WorkflowStageHandlerCodes.SetDecision,
                        WorkflowHandlerTypes.After,
                        workerInfo.RouteId,
                        setMultiTaskDecisionEventParameter,
                        ct))
                    throw new PdmException(70107,"Обработчики \"После\" \"Принято решение исполнителем мультизадания\" завершились с ошибкой");
                
                //Вызов метода контроллера завершения процесса по мультизаданию
                await _checkMultiTaskService.CheckMultiTask(workerInfo.RouteId, workerInfo.MultiTaskId, comment, ct);
            }
            else
                throw new PdmException(70106, "При вызове метода SetMultiTaskWorkerDecision отсутствует информация о том, для какого мультизадания он должен быть применен");
        }
        
        /// <summary>
        ///Вызывает метод сервиса задач AddMultiTaskWorkerEx
        /// с дополнительными действиями, которые требует мультизадание
        /// </summary>
        /// <param name="stageId"></param>
        /// <param name="userId"></param>
        /// <param name="postId"></param>
        /// <param name="signRoleId"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public Task<int> AddMultiTaskWorker(int stageId,
            int? userId,
            int? postId,
            int? signRoleId,
            CancellationToken ct = default(CancellationToken))
        {
            // Public entry point that forwards true for both checkAppointWorkers and checkSignRole
            // to the private implementation.
            return AddMultiTaskWorkerEx(stageId, userId, postId, signRoleId, true, true, ct);
        }
        
        
        /// <summary>
        /// Вызывает метод сервиса задач AddMultiTaskWorkerEx
        /// с дополнительными действиями, которые требует мультизадание
        /// </summary>
        /// <param name="stageId"></param>
        /// <param name="userId"></param>
        /// <param name="postId"></param>
        /// <param name="signRoleId"></param>
        /// <param name="checkAppointWorkers"></param>
        /// <param name="checkSignRole"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        private async Task<int> AddMultiTaskWorkerEx(int stageId,
            int? userId,
            int? postId,
            int? signRoleId,
            bool checkAppointWorkers,
            bool checkSignRole,
            CancellationToken ct = default(CancellationToken))
        {
            // For adding a worker, the stage id itself identifies the multitask, so the stage is
            // looked up directly rather than through a worker record.
            var stageResult = _routeItemRepository.GetRouteItemInfoById(stageId);
            if (stageResult.IsFailure)
                throw new PdmException(70106, stageResult.Error);

            var itemInfo = stageResult.Value;
            // Rejects stages of any other route item type before any handler runs. The error
            // message includes both the stage id and its route id.
            if (itemInfo.RouteItemType != RouteItemTypes.MultiTask)
                throw new PdmException(70106, $"Элемент \"{stageId}\" процесса \"{itemInfo.RouteId}\" не является мультизаданием");
            
            // No WorkerId is set yet, because the worker does not exist until the contract call
            // below returns its id.
            var setExecutorStageEventParameter = new SetExecutorStageEventParameter()
            {
                StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                UserId = userId,
                PostId = postId
            };

            // Before handlers get the stage id as the multitask id. A false result stops the
            // method before the worker is created.
            if (!await _autoOperationExecutorService.ExecuteStageHandler(stageId,
                    WorkflowStageHandlerCodes.SetUser,
                    WorkflowHandlerTypes.Before,
                    itemInfo.RouteId,
                    setExecutorStageEventParameter,
                    ct))
                throw new PdmException(70107, "Обработчики \"До\" \"Изменение исполнителя мультизадания\" завершились с ошибкой");
            
            // The returned id identifies the new worker and becomes this method's result.
            var workerId = _routeItemsContract.AddMultiTaskWorkerEx(stageId, userId, postId, signRoleId, checkAppointWorkers, checkSignRole);
            
            // The parameter object is rebuilt so that the After handlers also see the new
            // WorkerId.
            setExecutorStageEventParameter = new SetExecutorStageEventParameter()
            {
                StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                UserId = userId,
                PostId = postId,
                WorkerId = workerId
            };
            // If the After handlers fail, the worker already exists and the exception is thrown
            // without returning its id.
            if (!await _autoOperationExecutorService.ExecuteStageHandler(stageId,
                    WorkflowStageHandlerCodes.SetUser,
                    WorkflowHandlerTypes.After,
                    itemInfo.RouteId,
                    setExecutorStageEventParameter,
                    ct))
                throw new PdmException(70107,"Обработчики \"После\" \"Изменение исполнителя мультизадания\" завершились с ошибкой");
            
            // Returned only after both handler runs have succeeded.
            return workerId;
        }
        
        /// <summary>
        /// Follows the same lookup, type check, Before, contract, After sequence as the private
        /// AddMultiTaskWorkerEx. It also carries groupId into both handler parameters and the
        /// contract call, and lets the caller choose both check flags.
        /// </summary>
        public async Task<int> AddMultiTaskWorkerEx2(int stageId,
            int? userId,
            int? postId,
            int? signRoleId,
            bool checkAppointWorkers,
            bool checkSignRole,
            int? groupId,
            CancellationToken ct = default(CancellationToken))
        {
            var stageResult = _routeItemRepository.GetRouteItemInfoById(stageId);
            if (stageResult.IsFailure)
                throw new PdmException(70106, stageResult.Error);

            var itemInfo = stageResult.Value;
            if (itemInfo.RouteItemType != RouteItemTypes.MultiTask)
                throw new PdmException(70106, $"Элемент \"{stageId}\" процесса \"{itemInfo.RouteId}\" не является мультизаданием");
            
            // GroupId is included so the Before handlers see the group being assigned along with
            // the user and post.
            var setExecutorStageEventParameter = new SetExecutorStageEventParameter()
            {
                StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                UserId = userId,
                PostId = postId,
                GroupId = groupId
            };

            if (!await _autoOperationExecutorService.ExecuteStageHandler(stageId,
                    WorkflowStageHandlerCodes.SetUser,
                    WorkflowHandlerTypes.Before,
                    itemInfo.RouteId,
                    setExecutorStageEventParameter,
                    ct))
                throw new PdmException(70107, "Обработчики \"До\" \"Изменение исполнителя мультизадания\" завершились с ошибкой");
            
            // Unlike the private variant, this calls the contract's AddMultiTaskWorkerEx2, which
            // also receives groupId.
            var workerId = _routeItemsContract.AddMultiTaskWorkerEx2(stageId, userId, postId, signRoleId, checkAppointWorkers, checkSignRole, groupId);

            // Rebuilt with the new WorkerId and the same user, post and group values, for the
            // After handlers.
            setExecutorStageEventParameter = new SetExecutorStageEventParameter()
            {
                StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                UserId = userId,
                PostId = postId,
                GroupId = groupId,
                WorkerId = workerId
            };
            if (!await _autoOperationExecutorService.ExecuteStageHandler(stageId,
                    WorkflowStageHandlerCodes.SetUser,
                    WorkflowHandlerTypes.After,
                    itemInfo.RouteId,
                    setExecutorStageEventParameter,
                    ct))
                throw new PdmException(70107,"Обработчики \"После\" \"Изменение исполнителя мультизадания\" завершились с ошибкой");
            
            return workerId;
        }

        /// <summary>
        /// Вызывает метод сервиса задач SetMultiTaskWorkerUserPositionGroup
        /// с дополнительными действиями, которые требует мультизадание
        /// </summary>
        /// <param name="workerId"></param>
        /// <param name="userId"></param>
        /// <param name="postId"></param>
        /// <param name="ct"></param>
        public Task SetMultiTaskWorkerUserPosition(int workerId,
            int? userId,
            int? postId,
            CancellationToken ct = default(CancellationToken))
        {
            // Passes a null group, so only the user and post are sent on.
            return SetMultiTaskWorkerUserPositionGroup(workerId, userId, postId, null, ct);
        }
        
        /// <summary>
        /// Вызывает метод сервиса задач SetMultiTaskWorkerUserPositionGroup
        /// с дополнительными действиями, которые требует мультизадание
        /// </summary>
        /// <param name="workerId"></param>
        /// <param name="userId"></param>
        /// <param name="postId"></param>
        /// <param name="userGroupId"></param>
        /// <param name="ct"></param>
        public async Task SetMultiTaskWorkerUserPositionGroup(int workerId,
            int? userId,
            int? postId,
            int? userGroupId,
            CancellationToken ct = default(CancellationToken))
        {
            //Если задано участник, который назначается на исполнение задания, являющегося мультизаданием,
            //и в этом задании задано такое-же значение, то
            //изменение записи не нужно.
            //То есть для обработчиков создания, если назначенный участник не изменился, то событие не должно вызываться.
            bool boNoEvent = false;
            // The worker record supplies the multitask id used as the handler key, and the
            // currently assigned user, which is compared against the incoming one.
            var multiTaskWorkerResult = _routeItemUsersRepository.GetInfoAboutMultiTaskWorker(workerId);
            if (multiTaskWorkerResult.IsFailure)
                throw new PdmException(70106, multiTaskWorkerResult.Error);

            var workerInfo = multiTaskWorkerResult.Value;
            // Handlers are suppressed only when both the new and stored user ids are non-null and
            // equal. For example, new 5 with stored 5 suppresses them. New 5 with stored null, or
            // a null new user, still runs them.
            if(userId != null) 
                if(workerInfo.UserId != null)
                     if(userId == workerInfo.UserId)
                         boNoEvent = true;
            
            
            // The Before handlers are skipped when the user is unchanged, even if postId or
            // userGroupId differ from the stored values.
            if (!boNoEvent)
            {
                // The parameter has no WorkerId in the Before run; the After run adds it.
                var setExecutorStageEventParameter = new SetExecutorStageEventParameter()
                {
                    StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                    UserId = userId,
                    PostId = postId,
                    GroupId = userGroupId
                };
                // Keyed by the worker's multitask id and route id taken from the lookup above.
                if (!await _autoOperationExecutorService.ExecuteStageHandler(workerInfo.MultiTaskId,
                        WorkflowStageHandlerCodes.SetUser,
                        WorkflowHandlerTypes.Before,
                        workerInfo.RouteId,
                        setExecutorStageEventParameter,
                        ct))
                    throw new PdmException(70107, "Обработчики \"До\" \"Изменение исполнителя мультизадания\" завершились с ошибкой");
            }
            
            // The contract update runs whether or not events were suppressed, so a post or group
            // change is still saved when the user is the same.
            _routeItemsContract.SetMultiTaskWorkerUserPositionGroup(workerId, userId, postId, userGroupId);
            
            // Follows the same suppression flag as the Before block, so After handlers never run
            // without their Before counterpart.
            if (!boNoEvent)
            {
                var setExecutorStageEventParameter = new SetExecutorStageEventParameter()
                {
                    StageEvenCode = WorkflowStageHandlerCodes.SetUser,
                    UserId = userId,
                    PostId = postId,
                    GroupId = userGroupId,
                    WorkerId = workerId
                };
                // A false result here throws after the contract update has already been applied.
                if (!await _autoOperationExecutorService.ExecuteStageHandler(workerInfo.MultiTaskId,
                        WorkflowStageHandlerCodes.SetUser,
                        WorkflowHandlerTypes.After,
                        workerInfo.RouteId,
                        setExecutorStageEventParameter,
                        ct))
                    throw new PdmException(70107, "Обработчики \"После\" \"Изменение исполнителя мультизадания\" завершились с ошибкой");
            }
        }

        /// <summary>
        /// Вызывает метод сервиса задач DelMultiTaskWorker
        /// с дополнительными действиями, которые требует мультизадание
        /// </summary>
        /// <param name="workerId"></param>
        /// <param name="ct"></param>
        public async Task DelMultiTaskWorker(int workerId,
            CancellationToken ct = default(CancellationToken))
        {
            // The lookup must happen before deletion, because the multitask id, route id and user
            // full name are needed after the worker is removed.
            var multiTaskWorkerResult = _routeItemUsersRepository.GetInfoAboutMultiTaskWorker(workerId);
            if (multiTaskWorkerResult.IsFailure)
                throw new PdmException(70106, multiTaskWorkerResult.Error);
            
            var workerInfo = multiTaskWorkerResult.Value;
            // As in SetMultiTaskWorkerDecision, a non-positive multitask id throws 70106. No stage
            // handlers are run anywhere on this delete path.
            if (workerInfo.MultiTaskId > 0)
            {
                // Deletion happens first; the decision result is queried only afterwards.
                _routeItemsContract.DelMultiTaskWorker(workerId);
                
                // The int returned by the contract is cast to MultiTaskDecisions. Here its value
                // only selects the comment text passed to CheckMultiTask.
                var decision = (MultiTaskDecisions)_routeItemsContract.GetMultiTaskDecisionResult(workerInfo.MultiTaskId);
                // A name is appended with a leading space only when it has non-whitespace content.
                // A null, empty or blank full name adds nothing.
                var fullName = !string.IsNullOrWhiteSpace(workerInfo.UserFullName) ? " " + workerInfo.UserFullName : string.Empty;
                // Only Completed and Rejected produce a message. Any other decision yields an
                // empty comment, and CheckMultiTask is still called with it.
                var comment = decision switch
                {
                    MultiTaskDecisions.Completed => $"Мультизадание автоматически выполнено после удаления исполнителя" + fullName,
                    MultiTaskDecisions.Rejected => $"Мультизадание автоматически отклонено после удаления исполнителя" + fullName,
                    _ => string.Empty
                };
                
                //Вызов метода контроллера завершения процесса по мультизаданию
                await _checkMultiTaskService.CheckMultiTask(workerInfo.RouteId, workerInfo.MultiTaskId, comment, ct);
            }
            else
                throw new PdmException(70106, "При вызове метода DelMultiTaskWorker отсутствует информация о том, для какого мультизадания он должен быть применен");
        }
    }
}
