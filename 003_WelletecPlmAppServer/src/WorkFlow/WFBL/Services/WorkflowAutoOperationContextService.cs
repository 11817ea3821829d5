using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using Welletec.Plm.Common.Protect;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

/// <summary>
/// Сервис для создания контекста автооперации.
/// </summary>
public sealed class WorkflowAutoOperationContextService
{
    private readonly AutoOperationRepository _autoOperationRepository;
    private readonly RouteRepository _routeRepository;
    
    public WorkflowAutoOperationContextService(AutoOperationRepository autoOperationRepository,
                                               RouteRepository routeRepository)
    {
        _autoOperationRepository = autoOperationRepository ?? throw new ArgumentNullException(nameof(autoOperationRepository));
        _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
    }
    
#region Создание контекста автооперации

    /// <summary>
    /// Создает контекст автооперации для вызова из процесса БП или задачи на выполнение.
    /// </summary>
    /// <param name="operationId"> ID автооперации. </param>
    /// <param name="routeId"> ID бизнес-процесса. </param>
    /// <param name="stageId"> ID задачи. </param>
    /// <param name="eventCode"> Код события задачи. </param>
    /// <param name="eventParameter"> Параметры события задачи. </param>
    /// <returns> Контекст автооперации. </returns>
    public AutoOperationContext CreateContextForStage(int operationId,
                                                      int routeId,
                                                      int stageId,
                                                      WorkflowStageHandlerCodes eventCode,
                                                      BaseStageEventParameter eventParameter)
    {
        // Each context reads the operation variables and the route again. A failed route lookup
        // throws PdmException, so no context is built for a route that cannot be read.
        var autoOperationContext = new AutoOperationContext
        {
            RouteId = routeId,
            AutoOperationId = operationId,
            StageId = stageId,
            Variables = GetAutoOperationVariables(operationId),
            MainObject = GetMainObject(routeId),
            ScriptUseCase = WorkflowAutoOperationUseCases.StageEvent,
            StageEventCode = eventCode,
            StageEventParameter = eventParameter
        };

        return autoOperationContext;
    }

    /// <summary>
    /// Создает контекст автооперации для вызова из процесса самого БП.
    /// </summary>
    /// <param name="operationId"> ID автооперации. </param>
    /// <param name="routeId"> ID бизнес-процесса. </param>
    /// <param name="eventCode"> Код события бизнес-процесса. </param>
    /// <param name="eventParameter"> Параметры события бизнес-процесса. </param>
    /// <returns> Контекст автооперации. </returns>
    public AutoOperationContext CreateContextForRoute(int operationId, 
                                                      int routeId, 
                                                      WorkflowRouteHandlerCodes eventCode,
                                                      BaseRouteEventParameter eventParameter)
    {
        // Unlike the stage context, StageId and the stage event fields stay unset here; only the
        // route event code and parameter are filled.
        var autoOperationContext = new AutoOperationContext
        {
            RouteId = routeId,
            AutoOperationId = operationId,
            Variables = GetAutoOperationVariables(operationId),
            MainObject = GetMainObject(routeId),
            ScriptUseCase = WorkflowAutoOperationUseCases.RouteEvent,
            RouteEventCode = eventCode,
            RouteEventParameter = eventParameter
        };

        return autoOperationContext;
    }

    /// <summary>
    /// Создает контекст автооперации для вызова из бизнес-процесса при его запуске или завершении.
    /// </summary>
    /// <param name="operationId"> ID автооперации. </param>
    /// <param name="routeId"> ID бизнес-процесса. </param>
    /// <returns> Контекст автооперации. </returns>
    public AutoOperationContext CreateContextForAutoOperation(int operationId, int routeId)
    {
        // No event code or event parameter is set for this use case. Only the ids, the variables
        // and the main object are filled.
        var autoOperationContext = new AutoOperationContext
        {
            RouteId = routeId,
            AutoOperationId = operationId,
            StageId = operationId,
            Variables = GetAutoOperationVariables(operationId),
            MainObject = GetMainObject(routeId),
            ScriptUseCase = WorkflowAutoOperationUseCases.RouteElement
        };

        return autoOperationContext;
    }
#endregion

#region Вспомогательные методы

    /// <summary>
    /// Получает переменные автооперации.
    /// </summary>
    /// <param name="operationId"> ID автооперации. </param>
    /// <returns> Переменные автооперации. </returns>
    private List<AutoOperationVariable> GetAutoOperationVariables(int operationId)
    {
        // The operation info is fetched from the repository on every call, and only its Variables
        // list is returned.
        var variables = _autoOperationRepository.GetAutoOperationInfo(operationId).Variables;
        
        return variables;
    }
    
    /// <summary>
    /// Получает бизнес-объект БП для автооперации.
    /// </summary>
    /// <param name="routeId"> ID бизнес-процесса. </param>
    /// <returns> Основной бизнес-объект для автооперации. </returns>
    private WorkflowRouteMainObject? GetMainObject(int routeId)
    {
        // A failed lookup throws rather than returning null. A null result therefore always means
        // the route exists but has no main object.
        var routeInfoRes = _routeRepository.GetById(routeId);
        if (routeInfoRes.IsFailure)
        {
            throw new PdmException(70103, routeInfoRes.Error);
        }
        GetInfoAboutRouteOutputDto routeInfo = routeInfoRes.Value;
        // A missing, zero or negative ObjectId means there is no main business object. For
        // example, ObjectId 0 or -1 yields null rather than an object with that id.
        if (routeInfo.ObjectId == null || routeInfo.ObjectId <= 0)
        {
            return null;
        }
        
        // A null access level, lock flag or document flag becomes the default value of its type. A
        // null therefore cannot be told apart from an explicit default, e.g. a null ObjectLocked
        // gives the same LockLevel as an explicit default.
        var mainObject = new WorkflowRouteMainObject
        {
            Id = routeInfo.ObjectId.Value,
            Type = routeInfo.ObjectType,
            Name = routeInfo.ObjectName,
            Version = routeInfo.ObjectVersion,
            State = routeInfo.ObjectState,
            AccessLevel = routeInfo.ObjectAccessLevel.GetValueOrDefault(),
            LockLevel = routeInfo.ObjectLocked.GetValueOrDefault(),
            IsDocument = routeInfo.ObjectIsDocument.GetValueOrDefault()
        };

        return mainObject;
    }
    #endregion
}
