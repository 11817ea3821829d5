using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services
{
    /// <summary>
    /// Сервис создания и удаления бизнес-процессов
    /// </summary>
    public sealed class CreateOrDeleteRoutesService
    {
        private readonly AutoOperationExecutorService _autoOperationExecutorService;
        private readonly IBPContract _bPContract;
        private readonly IConnectionContract _connectionContract;


        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="autoOperationExecutorService"></param>
        /// <param name="bPContract"></param>
        /// <param name="connectionContract"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public CreateOrDeleteRoutesService(AutoOperationExecutorService autoOperationExecutorService,
            IBPContract bPContract,
            IConnectionContract connectionContract)
        {
            _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
            _bPContract =  bPContract ?? throw new ArgumentNullException(nameof(bPContract));
            _connectionContract = connectionContract ?? throw new ArgumentNullException(nameof(connectionContract));
        }


        /// <summary>
        /// Создать процесс
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="objectId"></param>
        /// <param name="routeName"></param>
        /// <param name="typicalRouteId"></param>
        /// <param name="ct"></param>
        /// <exception cref="PdmException"></exception>
        public async Task<int> CreateNewProcessBy(string? dbName, int objectId, string routeName, int typicalRouteId, CancellationToken ct = default)
        {
            // The same argument object goes to both the Before and the After handlers. A blank or
            // whitespace dbName is replaced here by the current database, and objectId 0 reaches
            // the handlers as null.
            var createArgs = new CreateRouteEventParameter
            {
                RouteEventCode = WorkflowRouteHandlerCodes.Create,
                BaseName = !string.IsNullOrWhiteSpace(dbName) ? dbName : _connectionContract.CurrentDataBase,
                ObjectId = objectId == 0 ? null : objectId,
                RouteName = routeName,
                TypicalRouteId = typicalRouteId
            };

            // Before handlers are looked up by the typical route id because the process does not
            // exist yet; with no typical route (0) there are none. A false result stops creation
            // before anything is written.
            var prepareRes = typicalRouteId == 0 || await _autoOperationExecutorService.RepeatedExecBPHandlers(typicalRouteId, WorkflowRouteHandlerCodes.Create, WorkflowHandlerTypes.Before, createArgs, ct);

            if (!prepareRes)
            {
                throw new PdmException(70107, "Обработчики \"До\" \"Создание бизнес-процесса\" завершились с ошибкой");
            }

            // The contract receives dbName and objectId exactly as given, not the resolved values
            // held in createArgs.
            var routeId = (int)_bPContract.CreateNewProcessBy(dbName, objectId, routeName, typicalRouteId);

            // A result of zero or less skips the After handlers and is returned to the caller
            // unchanged.
            if (routeId > 0)
            {
                // After handlers run against the new process id, not the typical route id.
                var finishRes = await _autoOperationExecutorService.RepeatedExecBPHandlers(routeId, WorkflowRouteHandlerCodes.Create, WorkflowHandlerTypes.After, createArgs, ct);

                if (!finishRes)
                {
                    throw new PdmException(70107, "Обработчики \"После\" \"Создание бизнес-процесса\" завершились с ошибкой");
                }
            }

            return routeId;
        }


        /// <summary>
        /// Для обратной совместимости
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="objectId"></param>
        /// <param name="routeName"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public Task<int> CreateNewProcess(string? dbName, int objectId, string routeName, CancellationToken ct = default) 
            => CreateNewProcessBy(dbName, objectId, routeName, 0, ct);



        /// <summary>
        /// Удаление процесса
        /// </summary>
        /// <param name="routeId"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        /// <exception cref="PdmException"></exception>
        public async Task DeleteProcess(int routeId, CancellationToken ct = default)
        {
            // Deletion has only Before handlers, and they get no event arguments. If they fail,
            // the process is left in place.
            var prepareRes = await _autoOperationExecutorService.RepeatedExecBPHandlers(routeId, WorkflowRouteHandlerCodes.Delete, WorkflowHandlerTypes.Before, null, ct);

            if (!prepareRes)
            {
                throw new PdmException(70107, "Обработчики \"До\" \"Удаление бизнес-процесса\" завершились с ошибкой");
            }

            _bPContract.DeleteProcess(routeId);
        }

    }
} 
