/*
 * Runs workflow automatic operations (stage handlers, route handlers and single route items) as
 * scripts in GSS and turns each outcome into a boolean. Every public path ends in
 * RunAutoOperationInGss. That method loads the operation's data, serializes a context from
 * WorkflowAutoOperationContextService to camel-case JSON, resolves the script from the handler
 * GUID, starts the script interactively and polls its batch once per second. Handler lists run in
 * ascending order and stop at the first false result. An Error result or a failed GSS call throws
 * PdmException 70107. The batch methods repeat a whole handler chain once per attached object,
 * each time with an event parameter for that object.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Configuration.Https;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using Welletec.Plm.Common.Log;
using AppServer.Configuration;
using System.Text.Json;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

public sealed class AutoOperationExecutorService
{
    #region Fields


    /// <summary>
    /// Camel-case naming is applied to the context JSON that is sent to the script as UserData.
    /// </summary>
    private static readonly JsonSerializerOptions jsonSerializerOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
    };

    private readonly IMainSystemConnectionContract _mainSystemConnectionContract;
    private readonly global::AppServer.Configuration.LoodsmanCommonConfiguration _loodsmanCommonConfiguration;
    private readonly HttpsOptions _httpsOptions;
    private readonly AutoOperationRepository _autoOperationRepository;
    private readonly GSSClient _gssClient;
    private readonly WorkflowAutoOperationContextService _workflowAutoOperationContextService;
    private readonly AutoOperationResultExtractService _autoOperationResultExtractService;

    #endregion

    #region Ctor

    public AutoOperationExecutorService(IMainSystemConnectionContract mainSystemConnectionContract,
        global::AppServer.Configuration.LoodsmanCommonConfiguration loodsmanCommonConfiguration,
        HttpsOptions httpsOptions,
        AutoOperationRepository autoOperationRepository,
        GSSClient gssClient,
        WorkflowAutoOperationContextService workflowAutoOperationContextService,
        AutoOperationResultExtractService autoOperationResultExtractService)
    {
        _mainSystemConnectionContract = mainSystemConnectionContract ?? throw new ArgumentNullException(nameof(mainSystemConnectionContract));
        _loodsmanCommonConfiguration = loodsmanCommonConfiguration ?? throw new ArgumentNullException(nameof(loodsmanCommonConfiguration));
        _httpsOptions = httpsOptions ?? throw new ArgumentNullException(nameof(httpsOptions));
        _autoOperationRepository = autoOperationRepository ?? throw new ArgumentNullException(nameof(autoOperationRepository));
        _gssClient = gssClient ?? throw new ArgumentNullException(nameof(gssClient));
        _workflowAutoOperationContextService = workflowAutoOperationContextService ?? throw new ArgumentNullException(nameof(workflowAutoOperationContextService));
        _autoOperationResultExtractService = autoOperationResultExtractService ?? throw new ArgumentNullException(nameof(autoOperationResultExtractService));
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Runs the stage's handlers for this event code and before/after kind, sorted by OrderNumber,
    /// each in GSS with a stage context. Returns true when there are no handlers or every handler
    /// returned Yes. Returns false at the first handler that did not return Yes, and the remaining
    /// handlers do not run.
    /// </summary>
    public async Task<bool> ExecuteStageHandler(int stageId, WorkflowStageHandlerCodes type, WorkflowHandlerTypes order, int idRoute, BaseStageEventParameter eventParameter = null, CancellationToken ct = default)
    {
        var result = true;
        
        // A negative event code returns true at once, without reading any handlers from the
        // repository.
        if (type < 0)
            return result;
        
        var stageHandlers = _autoOperationRepository.GetStageHandlers(stageId, type, order);

        var accessOperations = stageHandlers
            .OrderBy(x => x.OrderNumber)
            .ToList();

        foreach (var item in accessOperations)
        {
            // Handlers with an Id of zero or less are skipped and leave result unchanged. For
            // example, with Ids 0 and 5 only handler 5 runs.
            if (item.Id > 0)
            {
                var parameters = _workflowAutoOperationContextService.CreateContextForStage(item.Id, idRoute, stageId, type, eventParameter);
                result = await RunAutoOperationInGss(item.Id, parameters, ct);

                if (!result)
                {
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The route item id doubles as the operation id for the repository lookup in
    /// RunAutoOperationInGss.
    /// </summary>
    public Task<bool> ExecuteAutoOperationInternal(int routeId, int routeItemId, CancellationToken ct = default)
    {
        var parameters = _workflowAutoOperationContextService.CreateContextForAutoOperation(routeItemId, routeId);
        return RunAutoOperationInGss(routeItemId, parameters, ct);
    }

    /// <summary>
    /// Uses the same steps as ExecuteAutoOperationInternal. The condition outcome is the Yes/No
    /// result reduced to a boolean.
    /// </summary>
    public Task<bool> ExecuteConditionInternal(int routeId, int routeItemId, CancellationToken ct = default)
    {
        var parameters = _workflowAutoOperationContextService.CreateContextForAutoOperation(routeItemId, routeId);
        return RunAutoOperationInGss(routeItemId, parameters, ct);
    }

    /// <summary>
    /// The first stage's RefusedAndReturned "before" handlers run with both stage ids in the event
    /// parameter. Only if they all pass do the second stage's Consider "before" handlers run, and
    /// those get no event parameter.
    /// </summary>
    public async Task<bool> ExecuteAutoOperationOnReturnLine(int routeId, int firstStageId, int secondStageId, CancellationToken ct = default)
    {
        var parameters = new RejectAndRollbackStageEventParameter
        {
            StageEvenCode = WorkflowStageHandlerCodes.RefusedAndReturned,
            StageRejectId = firstStageId,
            StageRollBackId = secondStageId,
        };
        
        var result = await ExecuteStageHandler(firstStageId, WorkflowStageHandlerCodes.RefusedAndReturned, WorkflowHandlerTypes.Before, routeId,
            parameters,
            ct);

        if (result)
            result = await ExecuteStageHandler(secondStageId, WorkflowStageHandlerCodes.Consider, WorkflowHandlerTypes.Before, routeId, null, ct);

        return result;
    }

    /// <summary>
    /// This is the route-level counterpart of ExecuteStageHandler. Handlers are sorted by Order and
    /// each is run with a route context. There is no negative-code guard and no Id filter. An empty
    /// handler list returns true.
    /// </summary>
    public async Task<bool> RepeatedExecBPHandlers(int routeId, WorkflowRouteHandlerCodes typeOrCodeEvent, WorkflowHandlerTypes beforeOfAfter,
        BaseRouteEventParameter eventParameter = null, CancellationToken ct = default)
    {
        var result = true;

        var routeHandlers = _autoOperationRepository.GetRouteHandlers(routeId, typeOrCodeEvent, beforeOfAfter);

        var orderedHandlers = routeHandlers
            .OrderBy(x => x.Order)
            .ToList();

        foreach (var routeHandler in orderedHandlers)
        {
            result = await ExecuteBPHandler(routeId, routeHandler.Id, typeOrCodeEvent, beforeOfAfter, eventParameter, ct);
            if (!result)
            {
                return false;
            }
        }

        return result;
    }
    
    /// <summary>
    /// Runs the whole route handler chain once per (object id, parent id or null) pair and stops at
    /// the first object whose chain fails.
    /// </summary>
    public async Task<bool> ExecuteBPHandlerBatchAttachObjects(
        int routeId, 
        WorkflowRouteHandlerCodes typeOrCodeEvent, 
        WorkflowHandlerTypes beforeOfAfter, 
        (int Item1, int? Item2)[] attachedObjects, CancellationToken ct = default)
    {
        // Because result starts as false, an empty attachedObjects array returns false, while a
        // chain with no handlers returns true.
        var result = false;
        foreach (var attachedObject in attachedObjects)
        {
            // RouteEventCode is always AttachObject, whatever typeOrCodeEvent was used to select
            // the handlers.
            var eventParameter = new AttachDocumentRouteEventParameter
            {
                RouteEventCode = WorkflowRouteHandlerCodes.AttachObject,
                ObjectId = attachedObject.Item1,
                ParentObjectId = attachedObject.Item2
            };
            
            result = await RepeatedExecBPHandlers(routeId, typeOrCodeEvent, beforeOfAfter, eventParameter, ct);
            if (!result)
            {
                return result;
            }
        }

        return result;
    }
    
    /// <summary>
    /// This is the stage counterpart of ExecuteBPHandlerBatchAttachObjects. It runs
    /// ExecuteStageHandler once per attached object, and an empty array returns false.
    /// </summary>
    public async Task<bool> ExecuteStageHandlerBatchAttachObjects(
        int stageId, 
        WorkflowStageHandlerCodes type, 
        WorkflowHandlerTypes order, 
        int idRoute,
        (int arg, int? parent)[] attachedObjects, 
        CancellationToken ct = default)
    {
        var result = false;

        foreach (var attachedObject in attachedObjects)
        {
            // StageEvenCode is always AddObj, whatever type was used to select the handlers.
            var eventParameter = new AttachDocumentSageEventParameter
            {
                StageEvenCode = WorkflowStageHandlerCodes.AddObj,
                ObjectId = attachedObject.arg,
                ParentObjectId = attachedObject.parent
            };
            
            result = await ExecuteStageHandler(stageId, type, order, idRoute, eventParameter, ct);
            
            if (!result)
            {
                return result;
            }
        }

        return result;
    }
    #endregion

    #region Private methods

    /// <summary>
    /// operationId is the route handler's Id, used both for the context and for the repository
    /// lookup.
    /// </summary>
    private Task<bool> ExecuteBPHandler(int routeId, int operationId, WorkflowRouteHandlerCodes typeOrCodeEvent, WorkflowHandlerTypes beforeOfAfter, BaseRouteEventParameter eventParameter,
        CancellationToken ct = default)
    {
        var parameters = _workflowAutoOperationContextService.CreateContextForRoute(operationId, routeId, typeOrCodeEvent, eventParameter);
        return RunAutoOperationInGss(operationId, parameters, ct);
    }
    
    private string GetServerUrl()
    {
        return _mainSystemConnectionContract.CurrentServerAddress;
    }

    /// <summary>
    /// Runs one auto operation in GSS and waits for it to finish. Returns true only for a Yes
    /// result. An Error result, a missing handler and any GSS failure all throw PdmException 70107.
    /// </summary>
    private async Task<bool> RunAutoOperationInGss(int operationId, AutoOperationContext autoOperationContext, CancellationToken ct = default)
    {
        var result = false;

        // HandlerId holds the GSS folder GUID that GetScriptId uses to find the script.
        var data = _autoOperationRepository.GetAutoOperationInfo(operationId);

        // An operation without a handler fails here, before any call to GSS.
        if (!data.HandlerId.HasValue)
        {
            throw new PdmException(70107, "У автооперации " + data.Name + " не указан обработчик в GSS");
        }

        var contextData = autoOperationContext;

        // Guid.Parse throws a FormatException if the current session string is not a GUID.
        var session = Guid.Parse(_mainSystemConnectionContract.CurrentSession);

        // userLogin is null when there is no current user.
        var userLogin = _mainSystemConnectionContract.CurrentUser?.ToString();
        var currentDatabase = _mainSystemConnectionContract.CurrentBase;

        var userData = JsonSerializer.Serialize(contextData, jsonSerializerOptions);

        var scriptId = await GetScriptId(data.HandlerId.Value, data.Name);
        // The same address serves as the script's server address and as the callback address.
        var serverUrl = GetServerUrl();

        var runDto = new RunScriptDto
        {
            ServerAddress = serverUrl,
            SessionGuid = session,
            UserData = userData,
            IsExclusiveRun = false,
            RunScriptTimeOut = (int)TimeSpan.FromHours(24).TotalSeconds
        };

        var inputRunInteractiveScriptDto = new RunInteractiveScriptDto()
        {
            UserLogin = userLogin,
            CallbackDatabaseName = currentDatabase,
            CallbackServerAddress = serverUrl,
            RunScriptData = runDto
        };

        var (_, runIteractiveScriptResult) = await _gssClient.RunScriptInteractiveAsync_V2(scriptId, inputRunInteractiveScriptDto);

        if (runIteractiveScriptResult.HasError)
        {
            throw new PdmException(70107,
                "Не удалось запустить автооперацию " + data.Name + " по причине: " + runIteractiveScriptResult.Error);
        }
        
        // The started run is identified by a batch GUID, which is then polled for status.
        var batchId = runIteractiveScriptResult.Result;

        var resultFromGss = await GetOrWaitFromGssBatch(batchId, data.Name);

        // The GSS message is written only to the log. The exception that is thrown carries only
        // the operation name.
        if (resultFromGss.OperationResult == AutoOperationResultTypes.Error)
        {
            Logger.LogText(Tags.Error, $"Ошибка выполнении автооперации {data.Name}", resultFromGss.Message);
            throw new PdmException(70107, $"Выполнение автооперации {data.Name} завершилось с ошибкой.");
        }

        // Yes maps to true, and any other non-Error result maps to false.
        result = resultFromGss.OperationResult == AutoOperationResultTypes.Yes;

        return result;
    }

    /// <summary>
    /// Fetches the script stored under the handler's folder GUID and returns its numeric Id. A GSS
    /// error or an empty result throws PdmException 70107.
    /// </summary>
    private async Task<int> GetScriptId(Guid gssGuid, string name, CancellationToken ct = default)
    {
        var (_, scriptEnvelope) = await _gssClient.GetScriptByFolderGuidAsync_V1(gssGuid);
        if (scriptEnvelope.HasError)
        {
            const int errorCode = 70107;
            throw new PdmException(errorCode, $"Не удалось получить скрипт c guid идентификатором {gssGuid} из GSS по причине: {scriptEnvelope.Error}");
        }

        var scriptDto = scriptEnvelope.Result;

        if (scriptDto == null)
        {
            const int errorCode = 70107;
            throw new PdmException(errorCode,
                $"Данные автооперации {(!string.IsNullOrWhiteSpace(name) ? name : "")} с guid идентификатором GSS \"{gssGuid}\" получены пустые из GSS");
        }

        return scriptDto.Id;
    }

    /// <summary>
    /// Polls the batch status once per second while the state is "Running". A failed status call
    /// increments retryCount, and a successful call resets it to 0. With maxRetry 5, six
    /// consecutive failures (retryCount reaching 6) end the loop. In that case jobStatus holds only
    /// the error text and has no State, so the default branch below returns Error.
    /// </summary>
    private async Task<AutoOperationResult> GetOrWaitFromGssBatch(Guid batchGuid, string operationName)
    {
        var retryCount = 0;
        const int maxRetry = 5;
        var batchStatus = "Running";
        JobStatusDto jobStatus = null;

        using var timer = new PeriodicTimer(TimeSpan.FromSeconds(1));

        while (batchStatus.Equals("Running", StringComparison.CurrentCultureIgnoreCase) &&
               retryCount <= maxRetry && await timer.WaitForNextTickAsync())
        {
            var (_, batchStatusResult) = await _gssClient.GetScriptBatchStatus_V1(batchGuid);
            if (batchStatusResult.HasError)
            {
                retryCount++;
                jobStatus = new JobStatusDto
                {
                    Result = batchStatusResult.Error
                };
            }
            else
            {
                // Only the first job item supplies the result text and state. The batch state
                // decides whether polling continues.
                jobStatus = batchStatusResult.Result.Items.First();
                batchStatus = batchStatusResult.Result.State;
                retryCount = 0;
            }
        }

        // "Success" parses the job's output text. "Canceled" is reported as an exceeded execution
        // time. Any other or missing state gives Error; its message is the embedded result's
        // message when one can be parsed, otherwise the raw job text or an empty string.
        return jobStatus?.State switch
        {
            string state when string.Equals("Success", state, StringComparison.InvariantCultureIgnoreCase) =>
                    _autoOperationResultExtractService.ExtractResult(jobStatus?.Result ?? @"результат null"),
            string state when string.Equals("Canceled", state, StringComparison.InvariantCultureIgnoreCase) =>
                throw new PdmException(70107, $@"Превышено время выполнения автоматической операции: {operationName}"),
            _ =>
                AutoOperationResult.Error(_autoOperationResultExtractService.TryExtractResult(jobStatus?.Result, out var operationResult) ?
                    operationResult.Message :
                    jobStatus?.Result ?? "")
        };
    }

    #endregion
}
