/*
 * Reads workflow route items (stages, subflows, multitasks, containers and auto-operations)
 * through the injected contracts and maps each returned row set into DTOs with ReadToEnumerable.
 * Single-item lookups return a Result that carries a failure message when no row comes back, and
 * list queries return read-only collections. GetRouteStageById, GetRouteSubFlowById and
 * GetRouteItemTaskText call GetRouteItemInfoById first, to confirm the item exists and has the
 * right type before they query type-specific data. GetProcessTree builds a flat list ordered by
 * number and sends each row to a private builder chosen by element type. Many methods pass task
 * text through RtfToTextConverter, but GetRouteItemTaskText returns it unconverted.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Tools;
using CSharpFunctionalExtensions;
using System.Collections.ObjectModel;

namespace Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;

/// <summary>
/// Holds no state besides the three contracts and caches nothing, so every call queries the
/// contracts again.
/// </summary>
public sealed class RouteItemRepository
{
    private readonly IRouteItemsContract _routeItemsSystem;
    private readonly ITaskAttributeMetaDataContract _taskAttributeMetaDataSystem;
    /// <summary>
    /// Used only by GetRouteSubFlowById, to read the state of a subflow's child process.
    /// </summary>
    private readonly AppServer.Contracts.WorkFlow.IBPContract _bPContract;

    public RouteItemRepository(
        IRouteItemsContract routeItemsSystem,
        ITaskAttributeMetaDataContract taskAttributeMetaDataSystem,
        AppServer.Contracts.WorkFlow.IBPContract bPContract)
    {
        // Null dependencies are rejected here, so the other methods can dereference the fields
        // without checks.
        _routeItemsSystem = routeItemsSystem ?? throw new ArgumentNullException(nameof(routeItemsSystem));
        _taskAttributeMetaDataSystem = taskAttributeMetaDataSystem ?? throw new ArgumentNullException(nameof(taskAttributeMetaDataSystem));
        _bPContract = bPContract ?? throw new ArgumentNullException(nameof(bPContract));
    }

    [Obsolete("Используй GetRouteItemInfoById")]
    public Result<GetInfoAboutItemOutputDto> GetById(int id)
    {
        var routeItem = _routeItemsSystem.GetInfoAboutItem(id).ReadToEnumerable<GetInfoAboutItemOutputDto>().FirstOrDefault();
        if (routeItem == null)
        {
            return Result.Failure<GetInfoAboutItemOutputDto>($"Стадия (мультизадание, подпроцесс) с идентификатором \"{id}\" не существует.");
        }

        // The requested id is written into RouteItemId and replaces whatever the row mapped there.
        routeItem!.RouteItemId = id;

        return Result.Success(routeItem);
    }

    public Result<V4_GetInfoAboutItemOutputDto> GetRouteItemInfoById(int routeItemId)
    {
        // The first call checks that the item exists and gives its type. The switch below runs a
        // second, type-specific query to derive IsActive.
        var routeItem = _routeItemsSystem.GetInfoAboutItem(routeItemId).ReadToEnumerable<V4_GetInfoAboutItemOutputDto>().FirstOrDefault();
        if (routeItem == null)
        {
            return Result.Failure<V4_GetInfoAboutItemOutputDto>($"Элемент маршрута с идентификатором \"{routeItemId}\" не существует.");
        }

        // The result is 1 or 0. Stage uses the stage's IsActive flag, while SubFlow and MultiTask
        // use Actuated. A false or null flag gives 0, and any other item type counts as active
        // (1). For example, a SubFlow whose Actuated is false gets 0, and an auto-operation gets
        // 1. First() throws InvalidOperationException if the type-specific query returns no row.
        routeItem.IsActive = routeItem.RouteItemType switch
        {
            RouteItemTypes.Stage => _routeItemsSystem.GetInfoAboutStage(routeItemId)
                .ReadToEnumerable<V4_GetInfoAboutStageOutputDto>()
                .Select(x => x.IsActive).First() is true,
            RouteItemTypes.SubFlow => _routeItemsSystem.GetInfoAboutSubFlow(routeItemId)
                .ReadToEnumerable<V4_GetInfoAboutSubFlowOutputDto>()
                .Select(x => x.Actuated).First() is true,
            RouteItemTypes.MultiTask => _routeItemsSystem.GetInfoAboutMultiTask(routeItemId)
                .ReadToEnumerable<GetInfoAboutMultiTaskOutputDto>()
                .Select(x => x.Actuated).First() is true,
            _ => true
        } ? 1 : 0;

        // The id is copied onto the DTO so that callers such as GetRouteItemVariableByName can
        // read it back from RouteItemId.
        routeItem.RouteItemId = routeItemId;

        return Result.Success(routeItem);
    }

    public Result<GetRouteItemVariablesOutputDto> GetRouteItemVariableByName(V4_GetInfoAboutItemOutputDto routeItem, string variableName)
    {
        // A blank name is rejected before any query runs. The routeItem argument is dereferenced
        // below, so it must not be null.
        if (string.IsNullOrWhiteSpace(variableName))
        {
            return Result.Failure<GetRouteItemVariablesOutputDto>("Имя переменной не может быть пустым");
        }
        // Names are compared case-insensitively using invariant culture. If several variables
        // share a name, the first row returned wins.
        var routeItemVariable = _routeItemsSystem.GetRouteItemVariables(routeItem.RouteItemId).ReadToEnumerable<GetRouteItemVariablesOutputDto>()
            .FirstOrDefault(v => v.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase));
        if (routeItemVariable == null)
        {
            return Result.Failure<GetRouteItemVariablesOutputDto>($"Переменная с именем \"{variableName}\" не найдена для элемента маршрута с идентификатором \"{routeItem.RouteItemId}\".");
        }

        return Result.Success(routeItemVariable);
    }

    public Result<GetTaskPlanAttributesOutputDto> GetRouteTaskAttributeByName(string attributeName)
    {
        if (string.IsNullOrWhiteSpace(attributeName))
        {
            return Result.Failure<GetTaskPlanAttributesOutputDto>("Имя атрибута не может быть пустым");
        }
        // Loads the task-plan attribute list with the fixed argument 4 and matches the name
        // case-insensitively, taking the first match.
        var routeItemVariable = _taskAttributeMetaDataSystem.suGetTaskPlanAttributes(4).ReadToEnumerable<GetTaskPlanAttributesOutputDto>()
            .FirstOrDefault(a => a.Name.Equals(attributeName, StringComparison.InvariantCultureIgnoreCase));
        if (routeItemVariable == null)
        {
            return Result.Failure<GetTaskPlanAttributesOutputDto>($"Атрибут для стадии, мультизадания или подпроцесса бизнес-процесса с именем \"{attributeName}\" не существует.");
        }

        return Result.Success(routeItemVariable);
    }

    public ReadOnlyCollection<GetProcessTreeOutputDto> GetProcessTree(int id, bool allElements = true)
    {
        // allElements true passes 0 to both contract queries and false passes 1. Rows are sorted
        // by Number, so the result follows that order rather than the contract's.
        var items = _routeItemsSystem.GetRouteTree(id, allElements ? 0 : 1).ReadToEnumerable<GetProcessTreeContractOutput>()
            .OrderBy(x => x.Number).ToList();

        // Container task texts are keyed by id. ToDictionary throws ArgumentException if the
        // contract returns two containers with the same id.
        var containers = _routeItemsSystem.GetInfoAboutContainers(id, allElements ? 0 : 1)
            .ReadToEnumerable<GetInfoAboutContainersContractOutput>().ToDictionary(x => x.Id);

        // Each stage, subflow, multitask or auto-operation row triggers one more contract query in
        // its builder, so a tree of N such elements costs N extra calls. Containers use the
        // dictionary above instead. A container missing from the dictionary, or an unknown element
        // type, aborts the whole call with PdmException 70108.
        var result = items.Select(item =>
        {
            return item.Type switch
            {
                RouteElementTypes.Stage => GetProcessTreeElementFromStage(item),
                RouteElementTypes.SubFlow => GetProcessTreeElementFromSubFlow(item),
                RouteElementTypes.Multitask => GetProcessTreeElementFromMultitask(item),
                RouteElementTypes.Container => !containers.ContainsKey(item.Id)
                    ? throw new PdmException(70108, $"Бизнес-процесс с id \"{id}\" не содержит контейнер с id \"{item.Id}\"")
                    : GetProcessTreeElementFromContainer(item, containers[item.Id].Task),
                RouteElementTypes.AutoOperationCondition => GetProcessTreeElementFromAutoOperation(item),
                RouteElementTypes.AutoOperation => GetProcessTreeElementFromAutoOperation(item),
                RouteElementTypes.AutoOperationWait => GetProcessTreeElementFromAutoOperation(item),
                _ => throw new PdmException(70108, $"Тип \"{item.Type}\" элемента с id \"{item.Id}\" бизнес-процесса c id \"{id}\" не представлен в типах элементов бизнес-процесса."),
            };
        }).Select(item => { item.Name = RtfToTextConverter.Convert(item.Name); return item; })
          .ToList();

        return result.AsReadOnly();
    }

    public ReadOnlyCollection<V4_GetRouteTasksOutputDto> GetRouteTasks(int id)
    {
        // Collects the PrevItemId of every Reverse sequence in the process. These are the items
        // from which a return path starts.
        var reverseSequenceInitiators = _routeItemsSystem.GetItemSequenceOnBP(id)
            .ReadToEnumerable<RouteItemsSequence>()
            .Where(s => s.SequenceType == RouteItemSequenceTypes.Reverse)
            .Select(s => s.PrevItemId)
            .ToHashSet();

        // HasReturnSequence is true when a task's OperationId is in that set. For example, a
        // Reverse sequence with PrevItemId 12 marks the task whose OperationId is 12.
        var result = _routeItemsSystem.GetRouteTasks(id, 0).ReadToEnumerable<V4_GetRouteTasksOutputDto>()
            .Select(x =>
            {
                x.Task = RtfToTextConverter.Convert(x.Task);
                x.HasReturnSequence = reverseSequenceInitiators.Contains(x.OperationId);
                return x;
            })
            .ToList();

        return result.AsReadOnly();
    }

    public Result<V4_GetInfoAboutStageOutputDto> GetRouteStageById(int id)
    {
        // Missing items pass on the error text from GetRouteItemInfoById unchanged. Wrong types
        // fail with their own message.
        var routeItemResult = GetRouteItemInfoById(id);
        if (routeItemResult.IsFailure)
        {
            return Result.Failure<V4_GetInfoAboutStageOutputDto>(routeItemResult.Error);
        }

        if (routeItemResult.Value.RouteItemType != RouteItemTypes.Stage)
        {
            return Result.Failure<V4_GetInfoAboutStageOutputDto>($"Элемент с id \"{id}\" не является заданием.");
        }

        // The stage info is queried again here even though GetRouteItemInfoById already read it to
        // set IsActive. First() is reached only after the type check has passed.
        var routeTask = _routeItemsSystem.GetInfoAboutStage(id).ReadToEnumerable<V4_GetInfoAboutStageOutputDto>().First();
        routeTask.Task = RtfToTextConverter.Convert(routeTask.Task);

        return Result.Success(routeTask);
    }

    public Result<V4_GetInfoAboutSubFlowOutputDto> GetRouteSubFlowById(int id)
    {
        var routeItemResult = GetRouteItemInfoById(id);
        if (routeItemResult.IsFailure)
        {
            return Result.Failure<V4_GetInfoAboutSubFlowOutputDto>(routeItemResult.Error);
        }

        if (routeItemResult.Value.RouteItemType != RouteItemTypes.SubFlow)
        {
            return Result.Failure<V4_GetInfoAboutSubFlowOutputDto>($"Элемент с id \"{id}\" не является подпроцессом.");
        }

        var subFlow = _routeItemsSystem.GetInfoAboutSubFlow(id).ReadToEnumerable<V4_GetInfoAboutSubFlowOutputDto>().First();
        subFlow.Task = RtfToTextConverter.Convert(subFlow.Task);
        // The child state is read only for a positive child process id. Otherwise ChildRouteState
        // keeps the DTO's default. The integer from the contract is cast to ProcessStates without
        // a range check.
        if (subFlow.ChildProcessId.HasValue && subFlow.ChildProcessId.Value > 0)
        {
            subFlow.ChildRouteState =
                (ProcessStates)_bPContract.GetStateOfProcess(subFlow.ChildProcessId.Value);
        }

        return Result.Success(subFlow);
    }

    public IReadOnlyList<V4_GetTaskListForActorOutputDto> GetTaskListForActor(int actorId,
        GetTaskListForActorModeTypes mode)
    {
        // The mode enum is passed to the contract as its integer value. Both the task and the
        // route task texts are converted from RTF.
        var result = _routeItemsSystem.GetTaskListForActor(actorId, (int)mode).ReadToEnumerable<V4_GetTaskListForActorOutputDto>()
            .Select(x =>
            {
                x.Task = RtfToTextConverter.Convert(x.Task);
                x.RouteTask = RtfToTextConverter.Convert(x.RouteTask);
                return x;
            })
            .ToList();

        return result.AsReadOnly();
    }

    public IReadOnlyList<GetTaskListForUserOutputDto> GetTaskListForUser(
        int userId,
        WorkflowUserEngagementTypes[]? roles,
        global::AppServer.Contracts.Enums.Workflow.ProcessStates[]? processStates,
        WorkflowTaskStateOfActivityMode stageStatesMode)
    {
        // The role flags are combined with bitwise OR into one mask. A null or empty roles array
        // means every role value is included. The result is narrowed to sbyte for the contract
        // call.
        sbyte roleMask = (sbyte)(roles is { Length: > 0 } ? roles : Enum.GetValues<WorkflowUserEngagementTypes>()).Aggregate((a, b) => a | b);
        // Each process state is mapped to a bit (New 1, Active 2, Suspended 4, Completed 8) and
        // the bits are ORed together. For example, New and Completed give 1|8 = 9. With null or
        // empty input, every enum value is mapped, so any value outside these four throws
        // PdmException 70108.
        sbyte processStateMask = (sbyte)(processStates is { Length: > 0 } ? processStates : Enum.GetValues<global::AppServer.Contracts.Enums.Workflow.ProcessStates>()).Select(x =>
            x switch
            {
                global::AppServer.Contracts.Enums.Workflow.ProcessStates.New => 1,
                global::AppServer.Contracts.Enums.Workflow.ProcessStates.Active => 2,
                global::AppServer.Contracts.Enums.Workflow.ProcessStates.Suspended => 4,
                global::AppServer.Contracts.Enums.Workflow.ProcessStates.Completed => 8,
                _ => throw new PdmException(70108, $"Переданное состояние бизнес-процесса {x} выходит за пределы допустимых значений")
            }).Aggregate((a, b) => a | b);

        // The stage-states mode is passed as its integer value. Only the Task text is converted
        // from RTF.
        var result = _routeItemsSystem.GetTaskListForUser(userId, roleMask, processStateMask, (int)stageStatesMode).ReadToEnumerable<GetTaskListForUserOutputDto>()
            .Select(x =>
            {
                x.Task = RtfToTextConverter.Convert(x.Task);
                return x;
            })
            .ToList();

        return result.AsReadOnly();
    }

    public ReadOnlyCollection<GetNextItemsDto> GetNextItems(int routeItemId)
    {
        // Rows are returned in the order the contract yields them, with no filtering or
        // conversion. GetPrevItems below works the same way for predecessors.
        var result = _routeItemsSystem.GetNextItems(routeItemId).ReadToEnumerable<GetNextItemsDto>().ToList();

        return result.AsReadOnly();
    }

    public ReadOnlyCollection<GetPrevItemsDto> GetPrevItems(int routeItemId)
    {
        var result = _routeItemsSystem.GetPrevItems(routeItemId).ReadToEnumerable<GetPrevItemsDto>().ToList();

        return result.AsReadOnly();
    }

    public Result<GetInfoAboutChildProcessDto> GetInfoAboutChildProcess(int subFlowId)
    {
        // Only the first row is used. An empty result becomes a failure rather than an exception.
        var dto = _routeItemsSystem.GetInfoAboutChildProcess(subFlowId).ReadToEnumerable<GetInfoAboutChildProcessDto>().FirstOrDefault();
        if (dto == null)
        {
            return Result.Failure<GetInfoAboutChildProcessDto>($"Не найден дочерний процесс для подпроцесса с идентификатором \"{subFlowId}\"");
        }

        return Result.Success(dto);
    }

    public string GetRouteItemTaskText(int routeItemId)
    {
        // Returns an empty string, not an error, when the item does not exist or its type carries
        // no task text. The text is returned as stored, without RTF conversion.
        var routeItemResult = GetRouteItemInfoById(routeItemId);
        if (routeItemResult.IsFailure)
        {
            return string.Empty;
        }

        return routeItemResult.Value.RouteItemType switch
        {
            RouteItemTypes.Stage => _routeItemsSystem.GetInfoAboutStage(routeItemId)
                .ReadToEnumerable<V4_GetInfoAboutStageOutputDto>()
                .Select(x => x.Task).First(),
            RouteItemTypes.SubFlow => _routeItemsSystem.GetInfoAboutSubFlow(routeItemId)
                .ReadToEnumerable<V4_GetInfoAboutSubFlowOutputDto>()
                .Select(x => x.Task).First(),
            RouteItemTypes.MultiTask => _routeItemsSystem.GetInfoAboutMultiTask(routeItemId)
                .ReadToEnumerable<GetInfoAboutMultiTaskOutputDto>()
                .Select(x => x.Task).First(),
            _ => string.Empty
        };
    }

    public ReadOnlyCollection<GetStagesOfBPOutputDto> GetStagesOfBP(int routeId)
    {
        // Passes the rows straight through as a read-only list.
        var result = _routeItemsSystem.GetStagesOfBP(routeId).ReadToEnumerable<GetStagesOfBPOutputDto>().ToList();

        return result.AsReadOnly();
    }

    public Result<GetInfoAboutOperationOutputDto> GetInfoAboutOperation(int autoOperationId)
    {
        var autoOperation = _routeItemsSystem.GetInfoAboutOperation(autoOperationId).ReadToEnumerable<GetInfoAboutOperationOutputDto>().FirstOrDefault();
        if (autoOperation == null)
        {
            return Result.Failure<GetInfoAboutOperationOutputDto>($"Автооперация с идентификатором \"{autoOperationId}\" не найдена");
        }

        // The requested id overwrites the mapped Id on the DTO.
        autoOperation.Id = autoOperationId;

        // Variables are parsed from the XML text only when it is non-blank. Otherwise the DTO's
        // Variables property keeps its default.
        if (!string.IsNullOrWhiteSpace(autoOperation.VariablesText))
        {
            autoOperation.Variables = AutoOperationVariablesParseHelper.ParseFromXmlString(autoOperation.VariablesText);
        }

        return Result.Success(autoOperation);
    }

    public Result<GetInfoAboutMultiTaskWorkerOutputDto> GetInfoAboutMultiTaskWorker(int workerId)
    {
        var multiTaskWorker =
            _routeItemsSystem.GetInfoAboutMultiTaskWorker(workerId).ReadToEnumerable<GetInfoAboutMultiTaskWorkerOutputDto>().FirstOrDefault();
        if (multiTaskWorker == null)
        {
            return Result.Failure<GetInfoAboutMultiTaskWorkerOutputDto>(
                $"Исполнитель мультизадания с идентификатором \"{workerId}\" не найден");
        }

        // The requested worker id overwrites the mapped Id, as in GetInfoAboutOperation.
        multiTaskWorker.Id = workerId;

        return Result.Success(multiTaskWorker);
    }

    private GetProcessTreeOutputDto GetProcessTreeElementFromStage(GetProcessTreeContractOutput item)
    {
        // First() throws if the stage query returns no row, and that exception aborts the
        // GetProcessTree call that invoked it.
        var stage = _routeItemsSystem.GetInfoAboutStage(item.Id).ReadToEnumerable<V4_GetInfoAboutStageOutputDto>()
            .First();

        // A blank task falls back to "Нет задания". The stage and subflow builders map the full
        // assignment set (post, group, sign role, user and owner flag), while the multitask,
        // auto-operation and container builders fill only id, parent, name and type.
        var result = new GetProcessTreeOutputDto
        {
            Id = item.Id,
            ParentContainerId = item.ParentContainerId,
            Name = !string.IsNullOrWhiteSpace(stage.Task) ? stage.Task : "Нет задания",
            Type = item.Type,
            PostId = stage.RoleId,
            PostName = stage.RoleName,
            UserGroupId = stage.GroupId,
            UserGroupName = stage.GroupName,
            SignRoleId = stage.SingRoleId,
            SignRoleName = stage.SignRoleName,
            UserId = stage.UserId,
            UserLogin = stage.UserName,
            UserFullName = stage.UserFullName,
            AssignToOwner = stage.AssignOwner
        };

        return result;
    }

    private GetProcessTreeOutputDto GetProcessTreeElementFromSubFlow(GetProcessTreeContractOutput item)
    {
        // Same shape as the stage builder, but it reads SignRoleId from the subflow DTO, where the
        // stage DTO's field is named SingRoleId.
        var subFlow = _routeItemsSystem.GetInfoAboutSubFlow(item.Id).ReadToEnumerable<V4_GetInfoAboutSubFlowOutputDto>()
            .First();

        var result = new GetProcessTreeOutputDto
        {
            Id = item.Id,
            ParentContainerId = item.ParentContainerId,
            Name = !string.IsNullOrWhiteSpace(subFlow.Task) ? subFlow.Task : "Нет задания",
            Type = item.Type,
            PostId = subFlow.RoleId,
            PostName = subFlow.RoleName,
            UserGroupId = subFlow.GroupId,
            UserGroupName = subFlow.GroupName,
            SignRoleId = subFlow.SignRoleId,
            SignRoleName = subFlow.SignRoleName,
            UserId = subFlow.UserId,
            UserLogin = subFlow.UserName,
            UserFullName = subFlow.UserFullName,
            AssignToOwner = subFlow.AssignOwner
        };

        return result;
    }

    private GetProcessTreeOutputDto GetProcessTreeElementFromMultitask(GetProcessTreeContractOutput item)
    {
        // Only the task text is taken from the multitask row, with the same "Нет задания"
        // fallback.
        var multitask = _routeItemsSystem.GetInfoAboutMultiTask(item.Id).ReadToEnumerable<GetInfoAboutMultiTaskOutputDto>()
            .First();

        var result = new GetProcessTreeOutputDto
        {
            Id = item.Id,
            ParentContainerId = item.ParentContainerId,
            Name = !string.IsNullOrWhiteSpace(multitask.Task) ? multitask.Task : "Нет задания",
            Type = item.Type,
        };

        return result;
    }

    private GetProcessTreeOutputDto GetProcessTreeElementFromAutoOperation(GetProcessTreeContractOutput item)
    {
        // Serves all three auto-operation element types. A blank operation name falls back to "Без
        // названия" instead of the task fallback.
        var autoOperation = _routeItemsSystem.GetInfoAboutOperation(item.Id).ReadToEnumerable<GetInfoAboutOperationOutputDto>()
            .First();

        var result = new GetProcessTreeOutputDto
        {
            Id = item.Id,
            ParentContainerId = item.ParentContainerId,
            Name = !string.IsNullOrWhiteSpace(autoOperation.Name) ? autoOperation.Name : "Без названия",
            Type = item.Type,
        };

        return result;
    }

    /// <summary>
    /// The task text comes from the container dictionary built in GetProcessTree, so no query runs
    /// here.
    /// </summary>
    private GetProcessTreeOutputDto GetProcessTreeElementFromContainer(GetProcessTreeContractOutput item, string task)
    {
        var result = new GetProcessTreeOutputDto
        {
            Id = item.Id,
            ParentContainerId = item.ParentContainerId,
            Name = !string.IsNullOrWhiteSpace(task) ? task : "Нет задания",
            Type = item.Type,
        };

        return result;
    }
}
